using Newtonsoft.Json;

namespace SharedModel.Request
{
	/// <summary>
	/// Search request model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class SearchRequestModel : BaseRequest
	{
		/// <summary>
		/// Gets or sets the search text.
		/// </summary>
		/// <value>The search text.</value>
		[JsonProperty]
		public string SearchText{
			// Sent exactly as set; no trimming or empty check happens here.
			get;
			set;
		}
	}
}
