/*
 * Interest node whose child interests use this same type, so a response can nest them as a tree.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
namespace SharedModel.Response
{
	/// <summary>
	/// Profile interest model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class ProfileInterestModel : BaseResponse
	{
		[JsonProperty]
		public string  Text { get; set; }
		[JsonProperty]
		public Guid InterestID{ get; set; }

		/// <summary>
		/// Local selection state only; OptIn serialization never sends it.
		/// </summary>
		[JsonIgnore]
		public bool IsSelected { get; set; }

		[JsonProperty]
		public List<ProfileInterestModel> ChildInterest { get; set; }
	}
}
