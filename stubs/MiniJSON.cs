// Stand-in for MiniJSON as shipped with the Facebook SDK (Facebook.MiniJSON.Json): Serialize through System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static string Serialize(object obj)
		{
			return JsonSerializer.Serialize(obj, options);
		}
	}
}
