/*
 * Response wrapping a list of health menu entries, each naming a folder and its PDF links.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SharedModel.Response
{
	/// <summary>
	/// Health container model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class HealthContainerModel : BaseResponse
	{
		[JsonProperty]
		public List<HealthModel> HealthList { get; set; }
	}
}
