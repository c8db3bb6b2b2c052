using Newtonsoft.Json;

namespace SharedModel.Response
{
	/// <summary>
	/// Article menu model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class ArticleMenuModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the menu text.
		/// </summary>
		/// <value>The menu text.</value>
		[JsonProperty]
		public string MenuText { get; set; }

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		[JsonProperty]
		public int ID { get; set; }

		/// <summary>
		/// Gets or sets the parent identifier.
		/// </summary>
		/// <value>The parent identifier.</value>
		[JsonProperty]
		public int ParentID { get; set; }
	}
}
