using Newtonsoft.Json;

namespace SharedModel.Request
{
	/// <summary>
	/// Symptom content request model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class SymptomContentRequestModel : BaseRequest
	{
		/// <summary>
		/// Gets or sets the folder path.
		/// </summary>
		/// <value>The folder path.</value>
		[JsonProperty]
		public string FolderPath { get; set; }

		/// <summary>
		/// Gets or sets the page identifier.
		/// </summary>
		/// <value>The page identifier.</value>
		[JsonProperty]
		public string PageID { get; set; }
	}
}
