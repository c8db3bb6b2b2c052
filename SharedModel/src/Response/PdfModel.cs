using Newtonsoft.Json;
namespace SharedModel.Response
{
	/// <summary>
	/// Pdf model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class PdfModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the pdf data.
		/// </summary>
		/// <value>The pdf data.</value>
		[JsonProperty]
		public byte[] PdfData { get; set;}
	}
}
