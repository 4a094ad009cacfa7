// Small replacement for the SimpleJSON plugin, written from the game's calls; it hands the parsing
// on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement _element;
		readonly bool _exists;
		internal JSONNode(JsonElement element, bool exists) { _element = element; _exists = exists; }

		public JSONNode this[string key] =>
			_exists && _element.ValueKind == JsonValueKind.Object && _element.TryGetProperty(key, out JsonElement child)
				? new JSONNode(child, true) : new JSONNode(default, false);
		public JSONNode this[int index] => index < Count ? new JSONNode(_element[index], true) : new JSONNode(default, false);
		public int Count => _exists && _element.ValueKind == JsonValueKind.Array ? _element.GetArrayLength() : 0;
		/// <summary>The text of a string, or a number's literal; empty for anything missing.</summary>
		public string Value
		{
			get
			{
				if (!_exists || _element.ValueKind == JsonValueKind.Null) return "";
				return _element.ValueKind == JsonValueKind.String ? _element.GetString() : _element.GetRawText();
			}
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string json) => new JSONNode(JsonDocument.Parse(json).RootElement.Clone(), true);
	}
}
