using Newtonsoft.Json;

namespace SharedModel.Request
{
	/// <summary>
	/// Base request.
	/// </summary>
	public class BaseRequest
	{
		/// <summary>
		/// Gets or sets the user identifier.
		/// </summary>
		/// <value>The user identifier.</value>
		[JsonProperty]
		public string UserID { get; set; }


		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		[JsonProperty]
		public int Id { get; set; }
	}
}
