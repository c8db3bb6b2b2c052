using Newtonsoft.Json;

namespace SharedModel.Request
{
	/// <summary>
	/// Symptom request model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class SymptomRequestModel : BaseRequest
	{
		/// <summary>
		/// Gets or sets the gender identifier.
		/// </summary>
		/// <value>The gender identifier.</value>
		[JsonProperty]
		public int GenderID { get; set; }

		/// <summary>
		/// Gets or sets the category identifier.
		/// </summary>
		/// <value>The category identifier.</value>
		[JsonProperty]
		public int CategoryID { get; set; }
	}
}
