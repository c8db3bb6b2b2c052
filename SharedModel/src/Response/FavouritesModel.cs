using Newtonsoft.Json;
using System.Collections.Generic;

namespace SharedModel.Response
{
	/// <summary>
	/// Favourites model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class FavouritesModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the arabic favourite list.
		/// </summary>
		/// <value>The arabic favourite list.</value>
		[JsonProperty]
		public List<int> ArabicFavouriteList{ get; set; }
		/// <summary>
		/// Gets or sets the english favourite list.
		/// </summary>
		/// <value>The english favourite list.</value>
		[JsonProperty]
		public List<int> EnglishFavouriteList{ get; set; }
	}
}
