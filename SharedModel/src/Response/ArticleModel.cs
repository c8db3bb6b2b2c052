using System;
using Newtonsoft.Json;

namespace SharedModel.Response
{
	/// <summary>
	/// Article model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class ArticleModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the content.
		/// </summary>
		/// <value>The content.</value>
		[JsonProperty]
		public string Content{ get; set; }

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		[JsonProperty]
		public string Title{ get; set; }

		/// <summary>
		/// Gets or sets the publish date.
		/// </summary>
		/// <value>The publish date.</value>
		[JsonProperty]
		public DateTime PublishDate{ get; set; }

		/// <summary>
		/// Gets or sets the publish date formatted text.
		/// </summary>
		/// <value>The publish date formatted text.</value>
		[JsonIgnore]
		public string PublishDateFormattedText {
			get {
				return PublishDate.ToString("dd-MM-yyyy");
			}
		}

		/// <summary>
		/// Gets or sets the sub content.
		/// </summary>
		/// <value>The sub content.</value>
		[JsonProperty]
		public string SubContent{ get; set; }

		/// <summary>
		/// Gets or sets the publishing page image.
		/// </summary>
		/// <value>The publishing page image.</value>
		[JsonProperty]
		public string PublishingPageImage{ get; set; }

		/// <summary>
		/// Gets or sets the publishing page image array.
		/// </summary>
		/// <value>The publishing page image array.</value>
		[JsonIgnore]
		public byte[] PublishingPageImageArray{ get; set; }

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		[JsonProperty]
		public int ID{ get; set; }


		/// <summary>
		/// Gets or sets the page I.
		/// </summary>
		/// <value>The page I.</value>
		[JsonProperty]
		public string PageID{ 
			// Derived from ID on every read, for example ID 42 gives "42". It is serialized out
			// but never read back in.
			get{
				return ID.ToString();
			}
		}

		/// <summary>
		/// Gets or sets the short UR.
		/// </summary>
		/// <value>The short UR.</value>
		[JsonProperty]
		public string ShortURL{ get; set;}

		/// <summary>
		/// Gets or sets the average rating.
		/// </summary>
		/// <value>The average rating.</value>
		[JsonProperty]
		public decimal AverageRating{ get; set;}

		/// <summary>
		/// Display text for the rating; it is not part of the payload.
		/// </summary>
		[JsonIgnore]
		public string AverageRatingFormattedText {
			get {
				// Zero is treated as "no ratings yet" and shows "NA", so a genuine 0 average
				// cannot be shown.
				if (AverageRating == decimal.Zero) {
					return "NA";
				}
				// Rounded to one decimal place with banker's rounding (Math.Round default), for
				// example 3.45 becomes 3.4 and 3.46 becomes 3.5. The text then uses the current
				// culture's decimal separator.
				return Math.Round (AverageRating, 1).ToString ();
			}
		}

		/// <summary>
		/// Gets or sets the user rating.
		/// </summary>
		/// <value>The user rating.</value>
		[JsonProperty]
		public decimal UserRating{ get; set; }

		/// <summary>
		/// Gets or sets the comments.
		/// </summary>
		/// <value>The comments.</value>
		[JsonProperty]
		public string Comments{ get; set;}

		/// <summary>
		/// Gets or sets the user identifier.
		/// Only For Comments
		/// </summary>
		/// <value>The user identifier.</value>
		[JsonProperty]
		public string UserID{ get; set;}

		/// <summary>
		/// Gets or sets a value indicating whether this
		/// <see cref="T:SharedModel.Response.ArticleModel"/> show disclaimer.
		/// </summary>
		/// <value><c>true</c> if show disclaimer; otherwise, <c>false</c>.</value>
		[JsonProperty]
		public bool ShowDisclaimer{ get; set; }

	}
}
