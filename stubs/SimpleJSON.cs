// Stand-in for SimpleJSON, the JSON reader that PubNativeAd calls: only the members it uses, with
// the parsing handed on to System.Text.Json.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSON
    {
        public static JSONNode Parse(string json)
        {
            return new JSONNode(JsonNode.Parse(json));
        }
    }

    public class JSONNode
    {
        internal readonly JsonNode node;

        internal JSONNode(JsonNode node)
        {
            this.node = node;
        }

        public JSONNode this[string key]
        {
            get { return new JSONNode(((JsonObject)node)[key]); }
        }

        public JSONNode this[int index]
        {
            get { return new JSONNode(((JsonArray)node)[index]); }
        }

        public JSONArray AsArray
        {
            // A node that is not an array still gives a JSONArray here, whose Count then throws,
            // unlike SimpleJSON, whose AsArray gives null.
            get { return new JSONArray(node); }
        }

        public static implicit operator string(JSONNode d)
        {
            JsonValue value = d.node as JsonValue;
            if (value == null) return null;
            return value.TryGetValue(out string s) ? s : value.ToJsonString();
        }

        public override string ToString()
        {
            return node == null ? "null" : node.ToJsonString();
        }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonNode node) : base(node)
        {
        }

        public int Count
        {
            get { return ((JsonArray)node).Count; }
        }
    }
}
