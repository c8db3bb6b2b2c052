using Newtonsoft.Json;

namespace SharedModel.Request
{
	/// <summary>
	/// Article comments model.
	/// </summary>
	public class ArticleCommentsModel : BaseRequest
	{
		/// <summary>
		/// Gets or sets the comments.
		/// </summary>
		/// <value>The comments.</value>
		[JsonProperty]
		public string Comments{ get; set;}
	}
}
