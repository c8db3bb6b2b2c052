using Newtonsoft.Json;
using System.Collections.Generic;

namespace SharedModel.Response
{
	/// <summary>
	/// Symptom content model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class SymptomContentModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the page content.
		/// </summary>
		/// <value>The page content.</value>
		[JsonProperty]
		public string PageContent { get; set;}

		/// <summary>
		/// Gets or sets the folder path.
		/// </summary>
		/// <value>The folder path.</value>
		[JsonProperty]
		public string FolderPath { get; set; } 

		/// <summary>
		/// Gets or sets the internal links identifier.
		/// </summary>
		/// <value>The internal links identifier.</value>
		[JsonProperty]
		public List<string> InternalLinksId{ get; set; }

		/// <summary>
		/// Gets or sets the internal links text.
		/// </summary>
		/// <value>The internal links text.</value>
		[JsonProperty]
		public List<string> InternalLinksText{ get; set; }
	}
}
