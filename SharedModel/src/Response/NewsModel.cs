using System;
using Newtonsoft.Json;

namespace SharedModel.Response
{
	/// <summary>
	/// News model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class NewsModel : BaseResponse
    {
		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		[JsonProperty]
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the content.
		/// </summary>
		/// <value>The content.</value>
		[JsonProperty]
		public string Content { get; set; }

		/// <summary>
		/// Gets or sets the posting date.
		/// </summary>
		/// <value>The posting date.</value>
		[JsonProperty]
		public string PostingDate { get; set; }

		/// <summary>
		/// Gets or sets the posting time.
		/// </summary>
		/// <value>The posting time.</value>
		[JsonProperty]
		public string PostingTime { get; set; }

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
			// PublishDate is non-nullable here, so a missing JSON value gives DateTime.MinValue,
			// shown as "01-01-0001".
			get {
				return PublishDate.ToString("dd-MM-yyyy");
			}
		}

		/// <summary>
		/// Gets or sets the sub content.
		/// </summary>
		/// <value>The sub content.</value>
		[JsonProperty]
		public string SubContent { get; set; }

		/// <summary>
		/// Gets or sets the publishing page image.
		/// </summary>
		/// <value>The publishing page image.</value>
		[JsonProperty]
		public string PublishingPageImage { get; set; }

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		[JsonProperty]
		public int ID { get; set; }


		/// <summary>
		/// Gets or sets the page I.
		/// </summary>
		/// <value>The page I.</value>
		[JsonProperty]
		public string PageID{ 
			// Derived from ID and getter-only. With OptIn it is written to JSON, but it cannot be
			// set during deserialization.
			get{
				return ID.ToString();
			}
		}
    }
}
