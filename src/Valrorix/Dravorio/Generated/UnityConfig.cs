using Valrorix.Dravorio;
using System;
using System.Text;

namespace Valrorix.Dravorio.Generated
{   /// <summary>
    /// Struct UnityConfig.
    /// Implements the <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// Implements the <see cref="Valrorix.Dravorio.IJsonDeserializable" />
    /// </summary>
	/// <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// <see cref="Valrorix.Dravorio.IJsonDeserializable" />

    public struct UnityConfig : IJsonSerializable, IJsonDeserializable
    {
		/// <summary>
        /// Gets or sets the hub url.
        /// </summary>
        /// <value>The hub url.</value>
        public string HubUrl;
		/// <summary>
        /// Gets or sets the hub encrypt key.
        /// </summary>
        /// <value>The hub encrypt key.</value>
        public string HubEncryptKey;
		/// <summary>
        /// Gets or sets the version config url.
        /// </summary>
        /// <value>The version config url.</value>
        public string VersionConfigUrl;
		/// <summary>
        /// Gets or sets the fb auth url.
        /// </summary>
        /// <value>The fb auth url.</value>
        public string FbAuthUrl;

		/// <summary>
        /// Serializes the specified serializer.
        /// </summary>
        /// <param name="serializer">The serializer.</param>
        /// <returns>JSONNode.</returns>
        public SimpleJSON.JSONNode Serialize(JsonSerializer serializer)
        {
            var jsonNode = new SimpleJSON.JSONObject();
            {
                var node = serializer.Serialize(HubUrl);
                jsonNode.Add("hubUrl", node);
            }
            {
                var node = serializer.Serialize(HubEncryptKey);
                jsonNode.Add("hubEncryptKey", node);
            }
            {
                var node = serializer.Serialize(VersionConfigUrl);
                jsonNode.Add("versionConfigUrl", node);
            }
            {
                var node = serializer.Serialize(FbAuthUrl);
                jsonNode.Add("fbAuthUrl", node);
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
                var currentNode = node["hubUrl"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out HubUrl);
                }
            }
            {
                var currentNode = node["hubEncryptKey"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out HubEncryptKey);
                }
            }
            {
                var currentNode = node["versionConfigUrl"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out VersionConfigUrl);
                }
            }
            {
                var currentNode = node["fbAuthUrl"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out FbAuthUrl);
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
            resultString.Append("HubUrl=").Append(HubUrl).Append(", ");
            resultString.Append("HubEncryptKey=").Append(HubEncryptKey).Append(", ");
            resultString.Append("VersionConfigUrl=").Append(VersionConfigUrl).Append(", ");
            resultString.Append("FbAuthUrl=").Append(FbAuthUrl).Append("}");
            return resultString.ToString();
        }
    }
}
