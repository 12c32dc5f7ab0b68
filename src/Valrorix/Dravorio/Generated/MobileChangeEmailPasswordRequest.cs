using Valrorix.Dravorio;
using System;
using System.Text;

namespace Valrorix.Dravorio.Generated
{   /// <summary>
    /// Struct MobileChangeEmailPasswordRequest.
    /// Implements the <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// Implements the <see cref="Valrorix.Dravorio.IJsonDeserializable" />
    /// </summary>
	/// <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// <see cref="Valrorix.Dravorio.IJsonDeserializable" />

    public struct MobileChangeEmailPasswordRequest : IJsonSerializable, IJsonDeserializable
    {
		/// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password;
		/// <summary>
        /// Gets or sets the locale.
        /// </summary>
        /// <value>The locale.</value>
        public string Locale;
		/// <summary>
        /// Gets or sets the suid.
        /// </summary>
        /// <value>The suid.</value>
        public string Suid;
		/// <summary>
        /// Gets or sets the token.
        /// </summary>
        /// <value>The token.</value>
        public string Token;

		/// <summary>
        /// Serializes the specified serializer.
        /// </summary>
        /// <param name="serializer">The serializer.</param>
        /// <returns>JSONNode.</returns>
        public SimpleJSON.JSONNode Serialize(JsonSerializer serializer)
        {
            var jsonNode = new SimpleJSON.JSONObject();
            {
                var node = serializer.Serialize(Password);
                jsonNode.Add("password", node);
            }
            {
                var node = serializer.Serialize(Locale);
                jsonNode.Add("locale", node);
            }
            {
                var node = serializer.Serialize(Suid);
                jsonNode.Add("suid", node);
            }
            {
                var node = serializer.Serialize(Token);
                jsonNode.Add("token", node);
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
                var currentNode = node["password"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Password);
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
                var currentNode = node["suid"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Suid);
                }
            }
            {
                var currentNode = node["token"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Token);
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
            resultString.Append("Password=").Append(Password).Append(", ");
            resultString.Append("Locale=").Append(Locale).Append(", ");
            resultString.Append("Suid=").Append(Suid).Append(", ");
            resultString.Append("Token=").Append(Token).Append("}");
            return resultString.ToString();
        }
    }
}
