// Stand-in for SimpleJSON's JSONNode: a read-only view over a System.Text.Json element.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly JsonElement element;

        internal JSONNode(JsonElement element)
        {
            this.element = element;
        }

        // A missing key or index gives an empty node, read as null, 0 or false.
        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement child;
                if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out child))
                    return new JSONNode(child);
                // This empty node is a real object, so comparing it with null gives false. In
                // SimpleJSON a missing key gives a node that equals null.
                return new JSONNode(default(JsonElement));
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array && aIndex >= 0 && aIndex < element.GetArrayLength())
                    return new JSONNode(element[aIndex]);
                return new JSONNode(default(JsonElement));
            }
        }

        public int Count
        {
            get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0; }
        }

        public string Value
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Number: return element.GetRawText();
                    case JsonValueKind.True: return "true";
                    case JsonValueKind.False: return "false";
                    case JsonValueKind.Object:
                    case JsonValueKind.Array: return element.GetRawText();
                    default: return null;
                }
            }
        }

        public JSONNode AsArray
        {
            get { return element.ValueKind == JsonValueKind.Array ? this : null; }
        }

        public int AsInt
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? (int)v : 0;
            }
        }

        public bool AsBool
        {
            get
            {
                bool v;
                if (bool.TryParse(Value, out v))
                    return v;
                return AsInt != 0;
            }
        }

        public static implicit operator string(JSONNode d)
        {
            return ReferenceEquals(d, null) ? null : d.Value;
        }
    }
}
