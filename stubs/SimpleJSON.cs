// Stand-in for the SimpleJSON parsing library, built on System.Text.Json: parse a text, read
// members by key (null when absent) and cast them to string.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>Throws on invalid JSON.</summary>
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument document = JsonDocument.Parse(aJSON))
            {
                return new JSONNode(document.RootElement.Clone());
            }
        }
    }

    public class JSONNode
    {
        private readonly JsonElement element;

        public JSONNode(JsonElement element)
        {
            this.element = element;
        }

        /// <summary>The member with this key; null when absent (or a JSON null).</summary>
        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement value;
                if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out value)
                    && value.ValueKind != JsonValueKind.Null)
                {
                    return new JSONNode(value);
                }
                return null;
            }
        }

        /// <summary>A string value as-is; any other value as its JSON text.</summary>
        public static explicit operator string(JSONNode d)
        {
            if (d == null)
            {
                return null;
            }
            return d.element.ValueKind == JsonValueKind.String ? d.element.GetString() : d.element.GetRawText();
        }

        public override string ToString()
        {
            return element.GetRawText();
        }
    }
}
