using System;
using Newtonsoft.Json;
namespace SharedModel.Request
{
	/// <summary>
	/// Pdf request model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class PdfRequestModel : BaseRequest
	{
		/// <summary>
		/// Gets or sets the modified date.
		/// </summary>
		/// <value>The modified date.</value>
		[JsonProperty]
		public DateTime ModifiedDate { get; set;}
	}
}
