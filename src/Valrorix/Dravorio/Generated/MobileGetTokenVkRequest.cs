using Valrorix.Dravorio;
using System;
using System.Text;

namespace Valrorix.Dravorio.Generated
{   /// <summary>
    /// Struct MobileGetTokenVkRequest.
    /// Implements the <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// Implements the <see cref="Valrorix.Dravorio.IJsonDeserializable" />
    /// </summary>
	/// <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// <see cref="Valrorix.Dravorio.IJsonDeserializable" />

    public struct MobileGetTokenVkRequest : IJsonSerializable, IJsonDeserializable
    {
		/// <summary>
        /// Gets or sets the access token.
        /// </summary>
        /// <value>The access token.</value>
        public string Access_token;
		/// <summary>
        /// Gets or sets the current entry point.
        /// </summary>
        /// <value>The current entry point.</value>
        public string Current_entry_point;
		/// <summary>
        /// Gets or sets the locale.
        /// </summary>
        /// <value>The locale.</value>
        public string Locale;
		/// <summary>
        /// Gets or sets the uid.
        /// </summary>
        /// <value>The uid.</value>
        public string Uid;

		/// <summary>
        /// Serializes the specified serializer.
        /// </summary>
        /// <param name="serializer">The serializer.</param>
        /// <returns>JSONNode.</returns>
        public SimpleJSON.JSONNode Serialize(JsonSerializer serializer)
        {
            var jsonNode = new SimpleJSON.JSONObject();
            {
                var node = serializer.Serialize(Access_token);
                jsonNode.Add("access_token", node);
            }
            {
                var node = serializer.Serialize(Current_entry_point);
                jsonNode.Add("current_entry_point", node);
            }
            {
                var node = serializer.Serialize(Locale);
                jsonNode.Add("locale", node);
            }
            {
                var node = serializer.Serialize(Uid);
                jsonNode.Add("uid", node);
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
                var currentNode = node["access_token"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Access_token);
                }
            }
            {
                var currentNode = node["current_entry_point"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Current_entry_point);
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
                var currentNode = node["uid"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Uid);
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
            resultString.Append("Access_token=").Append(Access_token).Append(", ");
            resultString.Append("Current_entry_point=").Append(Current_entry_point).Append(", ");
            resultString.Append("Locale=").Append(Locale).Append(", ");
            resultString.Append("Uid=").Append(Uid).Append("}");
            return resultString.ToString();
        }
    }
}
