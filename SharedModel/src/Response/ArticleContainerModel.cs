using System.Collections.Generic;
using Newtonsoft.Json;

namespace SharedModel.Response
{
	/// <summary>
	/// Article container model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class ArticleContainerModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the article list.
		/// </summary>
		/// <value>The article list.</value>
		[JsonProperty]
		public List<ArticleModel> ArticleList { get; set; }

		/// <summary>
		/// Holds integer page IDs and not ArticleModel entries, so matching is done against
		/// ArticleModel.ID.
		/// </summary>
		[JsonProperty]
		public List<int> FavouriteList { get; set; }

		/// <summary>
		/// Sent as its own field; nothing here keeps it in step with FavouriteList.Count.
		/// </summary>
		[JsonProperty]
		public int FavCount { get; set;}
	}
}
