using Valrorix.Dravorio;
using System;
using System.Text;

namespace Valrorix.Dravorio.Generated
{   /// <summary>
    /// Struct MobileTether.
    /// Implements the <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// Implements the <see cref="Valrorix.Dravorio.IJsonDeserializable" />
    /// </summary>
	/// <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// <see cref="Valrorix.Dravorio.IJsonDeserializable" />

    public struct MobileTether : IJsonSerializable, IJsonDeserializable
    {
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
        /// Gets or sets the user name.
        /// </summary>
        /// <value>The user name.</value>
        public string User_name;
		/// <summary>
        /// Gets or sets the user avatar.
        /// </summary>
        /// <value>The user avatar.</value>
        public string User_avatar;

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
                var node = serializer.Serialize(Token);
                jsonNode.Add("token", node);
            }
            {
                var node = serializer.Serialize(User_name);
                jsonNode.Add("user_name", node);
            }
            {
                var node = serializer.Serialize(User_avatar);
                jsonNode.Add("user_avatar", node);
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
                var currentNode = node["token"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Token);
                }
            }
            {
                var currentNode = node["user_name"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out User_name);
                }
            }
            {
                var currentNode = node["user_avatar"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out User_avatar);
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
            resultString.Append("Token=").Append(Token).Append(", ");
            resultString.Append("User_name=").Append(User_name).Append(", ");
            resultString.Append("User_avatar=").Append(User_avatar).Append("}");
            return resultString.ToString();
        }
    }
}
