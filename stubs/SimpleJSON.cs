// Stand-in for SimpleJSON, the JSON reader that PubNativeAd calls: only the members it uses, with
// the parsing handed on to System.Text.Json.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }
    }

    public class JSONNode
    {
        internal readonly JsonNode node;

        internal JSONNode(JsonNode node)
        {
            this.node = node;
        }

        public JSONNode this[string aKey]
        {
            get { return new JSONNode(((JsonObject)node)[aKey]); }
        }

        public JSONNode this[int aIndex]
        {
            get { return new JSONNode(((JsonArray)node)[aIndex]); }
        }

        public JSONArray AsArray
        {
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
