using Valrorix.Dravorio;
using System;
using System.Text;

namespace Valrorix.Dravorio.Generated
{   /// <summary>
    /// Struct MobileGetTokenResponse.
    /// Implements the <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// Implements the <see cref="Valrorix.Dravorio.IJsonDeserializable" />
    /// </summary>
	/// <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// <see cref="Valrorix.Dravorio.IJsonDeserializable" />

    public struct MobileGetTokenResponse : IJsonSerializable, IJsonDeserializable
    {
		/// <summary>
        /// Gets or sets the tether.
        /// </summary>
        /// <value>The tether.</value>
        public MobileTether Tether;
		/// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>The currency.</value>
        public string Currency;
		/// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        public string Country;

		/// <summary>
        /// Serializes the specified serializer.
        /// </summary>
        /// <param name="serializer">The serializer.</param>
        /// <returns>JSONNode.</returns>
        public SimpleJSON.JSONNode Serialize(JsonSerializer serializer)
        {
            var jsonNode = new SimpleJSON.JSONObject();
            {
                var node = serializer.Serialize(Tether);
                jsonNode.Add("tether", node);
            }
            {
                var node = serializer.Serialize(Currency);
                jsonNode.Add("currency", node);
            }
            {
                var node = serializer.Serialize(Country);
                jsonNode.Add("country", node);
            }
            return jsonNode;
        }

		/// <summary>
        /// Deserializes the specified deserializer.
        /// </summary>
        /// <param name="deserializer">The deserializer.</param>
        /// <param name="node">The node.</param>
        public void Deserialize(JsonDeserializer deserializer, SimpleJSON.JSONNode node)
        {
            {
                var currentNode = node["tether"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Tether);
                }
            }
            {
                var currentNode = node["currency"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Currency);
                }
            }
            {
                var currentNode = node["country"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Country);
                }
            }
        }

		/// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            var resultString = new StringBuilder();
            resultString.Append("{");
            resultString.Append("Tether=").Append(Tether).Append(", ");
            resultString.Append("Currency=").Append(Currency).Append(", ");
            resultString.Append("Country=").Append(Country).Append("}");
            return resultString.ToString();
        }
    }
}
