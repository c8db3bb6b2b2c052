using Newtonsoft.Json;
using System.Collections.Generic;

namespace SharedModel.Response
{
	/// <summary>
	/// Event container model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class EventContainerModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the event list.
		/// </summary>
		/// <value>The event list.</value>
		[JsonProperty]
		public List<EventModel> EventList { get; set; }
	}
}
