using Newtonsoft.Json;

namespace SharedModel.Request
{
	/// <summary>
	/// Article rating model.
	/// </summary>
	public class ArticleRatingModel : BaseRequest
	{
		/// <summary>
		/// Gets or sets the user rating.
		/// </summary>
		/// <value>The user rating.</value>
		[JsonProperty]
		public decimal UserRating{ get; set; }
	}
}
