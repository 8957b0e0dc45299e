// Stand-in for SimpleJSON (SimpleJSON.JSON, JSONNode): reads JSON text through System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>The root node of the text, or null when it is not valid JSON.</summary>
        public static JSONNode Parse(string aJSON)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(aJSON ?? string.Empty))
                {
                    return new JSONNode(doc.RootElement.Clone());
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    public class JSONNode
    {
        private JsonElement Element;

        internal JSONNode(JsonElement element)
        {
            Element = element;
        }

        /// <summary>The value under the key; null when missing or when this node is not an object.</summary>
        public JSONNode this[string aKey]
        {
            get
            {
                return Element.ValueKind == JsonValueKind.Object && Element.TryGetProperty(aKey, out JsonElement value)
                    ? new JSONNode(value) : null;
            }
        }

        /// <summary>A string's text; any other value as its JSON text.</summary>
        public static implicit operator string(JSONNode d)
        {
            if (d == null)
            {
                return null;
            }
            return d.Element.ValueKind == JsonValueKind.String ? d.Element.GetString() : d.Element.GetRawText();
        }
    }
}
