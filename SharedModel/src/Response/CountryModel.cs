using Newtonsoft.Json;
namespace SharedModel.Response
{
	/// <summary>
	/// Country model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class CountryModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the country identifier.
		/// </summary>
		/// <value>The country identifier.</value>
		[JsonProperty]
		public int CountryID { get; set;}

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>The text.</value>
		[JsonProperty]
		public string Text { get; set;}
	}
}
