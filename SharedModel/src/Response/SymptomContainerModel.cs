using Newtonsoft.Json;
using System.Collections.Generic;

namespace SharedModel.Response
{
	/// <summary>
	/// Symtom container model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class SymptomContainerModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the symptoms.
		/// </summary>
		/// <value>The symptoms.</value>
		[JsonProperty]
		public List<SymptomModel> Symptoms { get; set; }
	}
}
