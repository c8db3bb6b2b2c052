using System.Collections.Generic;
using Newtonsoft.Json;

namespace SharedModel.Response
{
	/// <summary>
	/// Health model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class HealthModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the name of the menu.
		/// </summary>
		/// <value>The name of the menu.</value>
		[JsonProperty]
		public string MenuName { get; set; }

		/// <summary>
		/// Gets or sets the file dir.
		/// </summary>
		/// <value>The file dir.</value>
		[JsonProperty]
		public string FileDir { get; set; }

		/// <summary>
		/// Gets or sets the PD details.
		/// </summary>
		/// <value>The PD details.</value>
		[JsonProperty]
		public List<HealthPdf> PDFDetails { get; set;}
	}

	/// <summary>
	/// Health PDF.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class HealthPdf
	{
		/// <summary>
		/// Gets or sets the name of the PD.
		/// </summary>
		/// <value>The name of the PD.</value>
		[JsonProperty]
		public string PDFName { get; set; }

		/// <summary>
		/// Gets or sets the PD URL.
		/// </summary>
		/// <value>The PD URL.</value>
		[JsonProperty]
		public string PDFUrl { get; set; }

	}
}
