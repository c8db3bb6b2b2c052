using Newtonsoft.Json;

namespace SharedModel.Request
{
	/// <summary>
	/// Article request model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class ArticleRequestModel : BaseRequest
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		[JsonProperty]
		public string UniqueID
		{
			// String identifier, separate from the inherited integer Id; both are serialized.
			get;
			set;
		}
	}
}
