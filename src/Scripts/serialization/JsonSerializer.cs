/*
 * Flat name-value store for layout data. The empty constructor starts a blank object, which add
 * fills and ToString prints. The string constructor parses saved text so the getters can read it
 * back.
 */
using Newtonsoft.Json.Linq;

namespace ni.serialization
{
    // One JSON object; the JSON work is Newtonsoft.Json's.
    public class JsonSerializer
    {
        private readonly JObject myObject;

        public JsonSerializer()
        {
            myObject = new JObject();
        }

        public JsonSerializer(string json)
        {
            myObject = JObject.Parse(json);
        }

        /// <summary>
        /// Setting a value by name overwrites any earlier value stored under that key.
        /// </summary>
        public void add(string name, string value)
        {
            myObject[name] = value;
        }

        public void add(string name, float value)
        {
            myObject[name] = value;
        }

        public string getString(string name, string defaultValue)
        {
            JToken token = myObject[name];
            // The default is returned only when the key is missing.
            if (token == null)
            {
                return defaultValue;
            }
            return (string)token;
        }

        public float getFloat(string name, float defaultValue)
        {
            JToken token = myObject[name];
            if (token == null)
            {
                return defaultValue;
            }
            return (float)token;
        }

        public override string ToString()
        {
            // Output has no whitespace, for example {"anchor":"cc","offsetX":5.0}, and the tests
            // compare it as exact text.
            return myObject.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
