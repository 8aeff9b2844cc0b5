// Stand-in for Facebook.MiniJSON: hands on to System.Text.Json and gives what MiniJSON's callers expect.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Null text throws here, whereas MiniJSON returns null.
		/// </summary>
		public static object Deserialize(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				return Convert(doc.RootElement);
			}
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
			case JsonValueKind.Array:
				return e.EnumerateArray().Select(Convert).ToList();
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
			case JsonValueKind.True:
			case JsonValueKind.False:
				return e.GetBoolean();
			default:
				return null;
			}
		}
	}
}
