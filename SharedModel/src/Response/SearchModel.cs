using System;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace SharedModel.Response
{
	/// <summary>
	/// Search model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class SearchModel : BaseResponse
    {
		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		[JsonProperty]
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the sub title.
		/// </summary>
		/// <value>The sub title.</value>
		[JsonProperty]
		public string Content { get; set; }

		/// <summary>
		/// Gets or sets the sub title Html Text.
		/// </summary>
		/// <value>The sub title Html Text.</value>
		[JsonIgnore]
		public FormattedString ContentFormattedText{ get; set; }

		/// <summary>
		/// Gets or sets the publish date.
		/// </summary>
		/// <value>The publish date.</value>
		[JsonProperty]
		public DateTime? PublishDate { get; set; }


		/// <summary>
		/// Gets or sets the publish date formatted text.
		/// </summary>
		/// <value>The publish date formatted text.</value>
		[JsonIgnore]
		public string PublishDateFormattedText {
			// PublishDate is nullable here, unlike in the article and news models, so this getter
			// guards for a missing date.
			get
			{
				// A null date gives an empty string rather than throwing, so list cells bound to
				// this stay blank.
				if (PublishDate == null)
				{
					return string.Empty;
				}
				// Fixed day-month-year pattern, for example 2024-03-07 becomes "07-03-2024",
				// independent of culture order.
				return PublishDate.Value.ToString("dd-MM-yyyy");
			}
		}
			
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		[JsonProperty]
		public string UniqueID { get; set; }
    }
}
