/*
 * Request that adds a start date and time to the inherited ids.
 */
using System;
using Newtonsoft.Json;

namespace SharedModel.Request
{
	[JsonObject(MemberSerialization.OptIn)]
	public class EventRequestModel : BaseRequest
	{
		[JsonProperty]
		public DateTime StartDateTime{ get; set;}

	}
}
