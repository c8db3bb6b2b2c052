using Newtonsoft.Json;
namespace SharedModel.Request
{
	/// <summary>
	/// Register user request model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class RegisterUserRequestModel : BaseRequest
	{
		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		[JsonProperty]
		public string Password{ get; set; }
	}
}
