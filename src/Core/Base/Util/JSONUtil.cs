/*
 * Serializes objects with System.Text.Json and parses JSON text into plain dictionaries, lists and
 * primitives, which DicUtil can read without JsonElement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Ixdalor.Core.Base.Util
{
	public class JSONUtil
	{
		public static string Serialize(object obj)
		{
			return JsonSerializer.Serialize(obj);
		}

		// nested objects come back as Dictionary<string, object>, arrays as List<object>
		public static Dictionary<string, object> Deserialize(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json)) {
				// The cast throws InvalidCastException when the root is not an object, for example
				// an array or a bare number.
				return (Dictionary<string, object>)ToObject(document.RootElement);
			}
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind) {
				case JsonValueKind.Object:
					return element.EnumerateObject().ToDictionary(property => property.Name, property => ToObject(property.Value));
				case JsonValueKind.Array:
					return element.EnumerateArray().Select(ToObject).ToList();
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long number;
					// Integers that fit a long come back as long and all other numbers as double:
					// 42 gives 42L, while 4.5 and 1e30 give doubles.
					return element.TryGetInt64(out number) ? (object)number : element.GetDouble();
				case JsonValueKind.True:
				case JsonValueKind.False:
					return element.GetBoolean();
				default:
					return null;
			}
		}
	}
}
