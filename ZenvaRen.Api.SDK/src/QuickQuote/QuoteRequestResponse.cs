/*
 * Result of a quote submission: returned message and the instance id for polling.
 */
namespace ZenvaRen.Api.SDK.QuickQuote
{
	public class QuoteRequestResponse
	{
		public string Message { get; set; }
		public string InstanceId { get; set; }
	}
}
