using Newtonsoft.Json;
using System.Collections.Generic;
namespace SharedModel.Response
{
	/// <summary>
	/// Country container model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class CountryContainerModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the country list.
		/// </summary>
		/// <value>The country list.</value>
		[JsonProperty]
		public List<CountryModel> CountryList { get; set; }
	}
}
