using Newtonsoft.Json;
using System.Collections.Generic;

namespace SharedModel.Response
{
	/// <summary>
	/// Symptom gender model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class SymptomGenderModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the gender text list.
		/// 
		/// (Used for Binding Lookup in entries)
		/// </summary>
		/// <value>The gender text list.</value>
		[JsonProperty]
		public List<string> GenderTextList { get; set;}

		/// <summary>
		/// Gets or sets the gender identifier list.
		/// </summary>
		/// <value>The gender identifier list.</value>
		[JsonProperty]
		public List<int> GenderIDList{ get; set; }
	}
}
