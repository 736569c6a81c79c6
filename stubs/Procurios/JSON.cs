// Stand-in for the Procurios JSON parser (a small C# JSON library): only the member the game calls.
using System.Collections;
using System.Text.Json;

namespace Procurios.Public
{
	public class JSON
	{
		/// <summary>
		/// Parses JSON text: objects come back as Hashtable, arrays as ArrayList, numbers as double,
		/// and strings, true/false and null as themselves. Text that is not JSON gives null.
		/// </summary>
		public static object JsonDecode(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return Convert(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Hashtable table = new Hashtable();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						table[p.Name] = Convert(p.Value);
					}
					return table;
				case JsonValueKind.Array:
					ArrayList list = new ArrayList();
					foreach (JsonElement item in e.EnumerateArray())
					{
						list.Add(Convert(item));
					}
					return list;
				case JsonValueKind.Number:
					return e.GetDouble();
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
