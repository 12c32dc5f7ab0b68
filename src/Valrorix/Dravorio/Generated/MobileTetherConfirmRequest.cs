using Valrorix.Dravorio;
using System;
using System.Text;

namespace Valrorix.Dravorio.Generated
{   /// <summary>
    /// Struct MobileTetherConfirmRequest.
    /// Implements the <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// Implements the <see cref="Valrorix.Dravorio.IJsonDeserializable" />
    /// </summary>
	/// <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// <see cref="Valrorix.Dravorio.IJsonDeserializable" />

    public struct MobileTetherConfirmRequest : IJsonSerializable, IJsonDeserializable
    {
		/// <summary>
        /// Gets or sets the suid.
        /// </summary>
        /// <value>The suid.</value>
        public string Suid;
		/// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email;
		/// <summary>
        /// Gets or sets the locale.
        /// </summary>
        /// <value>The locale.</value>
        public string Locale;
		/// <summary>
        /// Gets or sets the payload.
        /// </summary>
        /// <value>The payload.</value>
        public string Payload;
		/// <summary>
        /// Gets or sets the pin.
        /// </summary>
        /// <value>The pin.</value>
        public string Pin;

		/// <summary>
        /// Serializes the specified serializer.
        /// </summary>
        /// <param name="serializer">The serializer.</param>
        /// <returns>JSONNode.</returns>
        public SimpleJSON.JSONNode Serialize(JsonSerializer serializer)
        {
            var jsonNode = new SimpleJSON.JSONObject();
            {
                var node = serializer.Serialize(Suid);
                jsonNode.Add("suid", node);
            }
            {
                var node = serializer.Serialize(Email);
                jsonNode.Add("email", node);
            }
            {
                var node = serializer.Serialize(Locale);
                jsonNode.Add("locale", node);
            }
            {
                var node = serializer.Serialize(Payload);
                jsonNode.Add("payload", node);
            }
            {
                var node = serializer.Serialize(Pin);
                jsonNode.Add("pin", node);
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
                var currentNode = node["suid"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Suid);
                }
            }
            {
                var currentNode = node["email"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Email);
                }
            }
            {
                var currentNode = node["locale"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Locale);
                }
            }
            {
                var currentNode = node["payload"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Payload);
                }
            }
            {
                var currentNode = node["pin"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Pin);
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
            resultString.Append("Suid=").Append(Suid).Append(", ");
            resultString.Append("Email=").Append(Email).Append(", ");
            resultString.Append("Locale=").Append(Locale).Append(", ");
            resultString.Append("Payload=").Append(Payload).Append(", ");
            resultString.Append("Pin=").Append(Pin).Append("}");
            return resultString.ToString();
        }
    }
}
