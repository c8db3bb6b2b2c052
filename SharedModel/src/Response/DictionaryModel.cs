using Newtonsoft.Json;
using Xamarin.Forms;
namespace SharedModel.Response
{
	/// <summary>
	/// Dictionary model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class DictionaryModel
	{
		/// <summary>
		/// Gets or sets the title arabic. title property for all other lang also
		/// </summary>
		/// <value>The title arabic.</value>
		[JsonProperty]
		public string TitleArabic { get; set;}

		/// <summary>
		/// Filled for every term alongside the Arabic title, so a missing value shows up as null
		/// rather than falling back to the other language.
		/// </summary>
		[JsonProperty]
		public string TitleEnglish { get; set;}

		[JsonProperty]
		public string DescArabic { get; set;}

		[JsonProperty]
		public string DescEnglish { get; set;}

		/// <summary>
		/// Display state only; JsonIgnore keeps the Xamarin.Forms Color out of the payload, so it
		/// is never sent or received.
		/// </summary>
		[JsonIgnore]
		public Color SelectedColor {get; set;}
	}
}
