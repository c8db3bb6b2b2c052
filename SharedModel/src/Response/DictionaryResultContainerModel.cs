using Newtonsoft.Json;
using System.Collections.Generic;

namespace SharedModel.Response
{
	/// <summary>
	/// Dictionary result container model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class DictionaryResultContainerModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the search result list.
		/// </summary>
		/// <value>The search result list.</value>
		[JsonProperty]
		public List<DictionaryModel> SearchResultList { get; set; }
	}
}
