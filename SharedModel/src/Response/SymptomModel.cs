using Newtonsoft.Json;

namespace SharedModel.Response
{
	/// <summary>
	/// Symptom model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class SymptomModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the symptom identifier.
		/// </summary>
		/// <value>The symptom identifier.</value>
		[JsonProperty]
		public int SymptomID { get; set; }

		/// <summary>
		/// Gets or sets the name of the symptom.
		/// </summary>
		/// <value>The name of the symptom.</value>
		[JsonProperty]
		public string SymptomName { get; set; }

		/// <summary>
		/// Gets or sets the name of the symptom page.
		/// </summary>
		/// <value>The name of the symptom page.</value>
		[JsonProperty]
		public string SymptomPageName { get; set; }
	}
}
