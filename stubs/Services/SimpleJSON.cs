// Stand-in for SimpleJSON: read-only nodes over System.Text.Json, with only what the scripts read.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return JSONNode.From(document.RootElement.Clone());
            }
        }
    }

    public class JSONNode
    {
        internal readonly JsonElement Element;

        internal JSONNode(JsonElement element)
        {
            Element = element;
        }

        internal static JSONNode From(JsonElement element)
        {
            return element.ValueKind == JsonValueKind.Array ? new JSONArray(element) : new JSONNode(element);
        }

        /// <summary>Number of items of an array; 0 for any other node.</summary>
        public int Count => Element.ValueKind == JsonValueKind.Array ? Element.GetArrayLength() : 0;

        public JSONNode this[int index] => From(Element[index]);

        /// <summary>This node as an array, or null when it is not one.</summary>
        public JSONArray AsArray => this as JSONArray;

        /// <summary>The text of a string, the digits of a number, otherwise "".</summary>
        public string Value
        {
            get
            {
                switch (Element.ValueKind)
                {
                    case JsonValueKind.String: return Element.GetString();
                    case JsonValueKind.Number: return Element.GetRawText();
                    default: return "";
                }
            }
        }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonElement element) : base(element) { }
    }
}
