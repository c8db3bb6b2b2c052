using Newtonsoft.Json;
using System.Collections.Generic;

namespace SharedModel.Response
{
	/// <summary>
	/// Symptom category model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class SymptomCategoryModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the category text list.
		/// 
		/// This way we can do the DataBinding for Picker
		/// </summary>
		/// <value>The category text list.</value>
		[JsonProperty]
		public List<string> CategoryTextList { get; set; }

		/// <summary>
		/// Gets or sets the category identifier list.
		/// </summary>
		/// <value>The category identifier list.</value>
		[JsonProperty]
		public List<int> CategoryIDList{ get; set; }
	}
}
