using System.Collections.Generic;
using Newtonsoft.Json;

namespace SharedModel.Response
{
	/// <summary>
	/// Search container model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class SearchContainerModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the disease result list.
		/// </summary>
		/// <value>The disease result list.</value>
		[JsonProperty]
		public List<SearchModel> DiseaseResultList { get; set; }

		/// <summary>
		/// Gets or sets the diagnostics result list.
		/// </summary>
		/// <value>The diagnostics result list.</value>
		[JsonProperty]
		public List<SearchModel> DiagnosticsResultList { get; set; }

		/// <summary>
		/// Gets or sets the health model list.
		/// </summary>
		/// <value>The health model list.</value>
		[JsonProperty]
		public List<SearchModel> HealthyLifeResultList { get; set; }

		/// <summary>
		/// Gets or sets the news model list.
		/// </summary>
		/// <value>The news model list.</value>
		[JsonProperty]
		public List<SearchModel> NewsResultList { get; set; }
	}
}
