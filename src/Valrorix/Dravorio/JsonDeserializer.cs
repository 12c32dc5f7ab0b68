using System.Globalization;
using SimpleJSON;

namespace Valrorix.Dravorio
{
    /// <summary>
    /// Reads JSON nodes back into the field types of the generated structs. JSON null gives a null
    /// string or array; a number or bool that does not parse throws FormatException.
    /// </summary>
    public class JsonDeserializer
    {
        public void Deserialize(JSONNode node, out uint value)
        {
            value = uint.Parse(node.Value, CultureInfo.InvariantCulture);
        }

        public void Deserialize(JSONNode node, out ulong value)
        {
            value = ulong.Parse(node.Value, CultureInfo.InvariantCulture);
        }

        public void Deserialize(JSONNode node, out bool value)
        {
            value = bool.Parse(node.Value);
        }

        public void Deserialize(JSONNode node, out string value)
        {
            value = node is JSONNull ? null : node.Value;
        }

        public void Deserialize<T>(JSONNode node, out T value) where T : struct, IJsonDeserializable
        {
            value = new T();
            value.Deserialize(this, node);
        }

        public void Deserialize<T>(JSONNode node, out T[] values) where T : struct, IJsonDeserializable
        {
            if (node is JSONNull)
            {
                values = null;
                return;
            }

            values = new T[node.Count];
            for (int i = 0; i < values.Length; i++)
            {
                Deserialize(node[i], out values[i]);
            }
        }
    }
}
