/*
 * Converts the generated structs' field values into SimpleJSON nodes. It passes itself into each
 * nested value's Serialize, so one instance walks a whole request tree. Numbers use the invariant
 * culture, so their text doesn't depend on the user's locale.
 */
using System.Globalization;
using SimpleJSON;

namespace Valrorix.Dravorio
{
    /// <summary>
    /// Turns the field types of the generated structs into JSON nodes. A null string or array
    /// becomes JSON null.
    /// </summary>
    public class JsonSerializer
    {
        public JSONNode Serialize(uint value)
        {
            return new JSONNumber(value.ToString(CultureInfo.InvariantCulture));
        }

        public JSONNode Serialize(ulong value)
        {
            return new JSONNumber(value.ToString(CultureInfo.InvariantCulture));
        }

        public JSONNode Serialize(bool value)
        {
            return new JSONBool(value);
        }

        public JSONNode Serialize(string value)
        {
            return value == null ? new JSONNull() : new JSONString(value);
        }

        /// <summary>
        /// There is no null check here, unlike in the string and array overloads.
        /// </summary>
        public JSONNode Serialize<T>(T value) where T : IJsonSerializable
        {
            return value.Serialize(this);
        }

        public JSONNode Serialize<T>(T[] values) where T : IJsonSerializable
        {
            if (values == null)
            {
                return new JSONNull();
            }

            // An empty array gives [] rather than null, and the items keep their order.
            var array = new JSONArray();
            foreach (T value in values)
            {
                array.Add(value.Serialize(this));
            }
            return array;
        }
    }
}
