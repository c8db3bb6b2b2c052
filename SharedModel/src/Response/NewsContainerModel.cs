using System.Collections.Generic;
using Newtonsoft.Json;

namespace SharedModel.Response
{
	/// <summary>
	/// News container model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class NewsContainerModel : BaseResponse
    {
		/// <summary>
		/// Gets or sets the news list.
		/// </summary>
		/// <value>The news list.</value>
		[JsonProperty]
		public List<NewsModel> NewsList { get; set; }

    }
}
