using System;
using Newtonsoft.Json;

namespace SharedModel.Response
{
	/// <summary>
	/// Event model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class EventModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the event identifier.
		/// </summary>
		/// <value>The event identifier.</value>
		[JsonProperty]
		public int EventID{ get; set; }

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		[JsonProperty]
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		[JsonProperty]
		public string Description{ get; set; }

		/// <summary>
		/// Gets or sets the start date.
		/// </summary>
		/// <value>The start date.</value>
		[JsonProperty]
		public DateTime StartDate{ get; set; }


		/// <summary>
		/// Gets or sets the start date formattedtext.
		/// </summary>
		/// <value>The start date formattedtext.</value>
		[JsonIgnore]
		public string StartDateFormattedtext { 
			// Read-only and JsonIgnore, so it is derived on each read and never serialized.
			get {
				// DayOfWeek.ToString() always gives the English enum name, but MMMM follows the
				// current culture, so the two halves can differ in language. For example, "Friday,
				// 07 March 2025".
				return string.Format("{0}, {1}", StartDate.DayOfWeek.ToString(), StartDate.ToString("dd MMMM yyyy"));
			}
		}

		/// <summary>
		/// Gets or sets the end date.
		/// </summary>
		/// <value>The end date.</value>
		[JsonProperty]
		public DateTime EndDate{ get; set; }

		/// <summary>
		/// Gets or sets the end date formattedtext.
		/// </summary>
		/// <value>The end date formattedtext.</value>
		[JsonIgnore]
		public string EndDateFormattedtext {
			// Mirrors StartDateFormattedtext but falls back to "NA" if formatting throws.
			get {
				try{
					return string.Format("{0}, {1}", EndDate.DayOfWeek.ToString(), EndDate.ToString("dd MMMM yyyy"));
				} catch {
					// Any formatting exception shows as the literal "NA" instead of propagating to
					// the binding.
					return "NA";
				}
			}
		}

		/// <summary>
		/// Gets or sets the start time.
		/// </summary>
		/// <value>The start time.</value>
		[JsonProperty]
		public TimeSpan StartTime{ get; set; }


		/// <summary>
		/// Gets or sets the start time formatted text.
		/// </summary>
		/// <value>The start time formatted text.</value>
		[JsonIgnore]
		public string StartTimeFormattedText{ 
			// TimeSpan custom formats are used here; "hh" is the hours component (0 to 23) and is
			// not a 12-hour clock.
			get {
				try{
					// Hours and minutes are formatted separately and joined with a literal colon,
					// for example 9h05m gives "09:05". Days and seconds are dropped.
					return string.Format("{0}:{1}", StartTime.ToString("hh"), StartTime.ToString("mm"));
				}
				catch {
					// Returns "NA" if TimeSpan formatting throws, so the label never breaks.
					return "NA";
				}
			}
		}

		/// <summary>
		/// Gets or sets the end time.
		/// </summary>
		/// <value>The end time.</value>
		[JsonProperty]
		public TimeSpan EndTime{ get; set; }


		/// <summary>
		/// Gets or sets the end time formatted text.
		/// </summary>
		/// <value>The end time formatted text.</value>
		[JsonIgnore]
		public string EndTimeFormattedText{ 
			// Same formatting rules as StartTimeFormattedText, applied to EndTime.
			get {
				try{
					return string.Format("{0}:{1}", EndTime.ToString("hh"), EndTime.ToString("mm"));
				}
				catch {
					// Returns "NA" on any formatting exception.
					return "NA";
				}
			}
		}

		/// <summary>
		/// Gets or sets the attendees.
		/// </summary>
		/// <value>The attendees.</value>
		[JsonProperty]
		public string Attendees{ get; set;}

		/// <summary>
		/// Gets or sets the repeat.
		/// </summary>
		/// <value>The repeat.</value>
		[JsonProperty]
		public string Repeat{ get; set;}

		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>The location.</value>
		[JsonProperty]
		public string Location{ get; set;}

		/// <summary>
		/// Gets or sets the category.
		/// </summary>
		/// <value>The category.</value>
		[JsonProperty]
		public string Category{ get; set;}

		/// <summary>
		/// Gets or sets the attachments.
		/// </summary>
		/// <value>The attachments.</value>
		[JsonProperty]
		public string Attachments{ get; set;}

	}
}
