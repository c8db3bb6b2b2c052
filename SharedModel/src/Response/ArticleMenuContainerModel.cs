using Newtonsoft.Json;
using System.Collections.Generic;

namespace SharedModel.Response
{
	/// <summary>
	/// Article menu container model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class ArticleMenuContainerModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the menu list.
		/// </summary>
		/// <value>The menu list.</value>
		[JsonProperty]
		public List<ArticleMenuModel> ArticleMenuList { get; set;}
	}
}
