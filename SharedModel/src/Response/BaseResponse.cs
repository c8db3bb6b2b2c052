/*
 * Base of most response models: a success flag plus error and warning texts, all serialized.
 */
using Newtonsoft.Json;

namespace SharedModel.Response
{
	/// <summary>
	/// Base response.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class BaseResponse
	{
		[JsonProperty]
		public string ErrorMessage { get; set; }

		[JsonProperty]
		public string WarningMessage { get; set; }

		[JsonProperty]
		public bool Success { get; set; }
	}
}
