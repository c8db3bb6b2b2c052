using System.Collections.Generic;
using Newtonsoft.Json;

namespace SharedModel.Request
{
    /// <summary>
    /// Favourite request model.
    /// Id will be login id
    /// Page ID will be the page that is Already Added to
    /// Favourites.
    /// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class FavouriteRequestModel : BaseRequest
    {
		/// <summary>
		/// Gets or sets the request page I.
		/// </summary>
		/// <value>The request page I.</value>
		[JsonProperty]
		public List<int> RequestPageID { get; set; }
    }
}
