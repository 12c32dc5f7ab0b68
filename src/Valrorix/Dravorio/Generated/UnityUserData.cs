using Valrorix.Dravorio;
using System;
using System.Text;

namespace Valrorix.Dravorio.Generated
{   /// <summary>
    /// Struct UnityUserData.
    /// Implements the <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// Implements the <see cref="Valrorix.Dravorio.IJsonDeserializable" />
    /// </summary>
	/// <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// <see cref="Valrorix.Dravorio.IJsonDeserializable" />

    public struct UnityUserData : IJsonSerializable, IJsonDeserializable
    {
		/// <summary>
        /// Gets or sets the avatar.
        /// </summary>
        /// <value>The avatar.</value>
        public string Avatar;
		/// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name;
		/// <summary>
        /// Gets or sets the registration ts.
        /// </summary>
        /// <value>The registration ts.</value>
        public ulong RegistrationTs;
		/// <summary>
        /// Gets or sets the suid.
        /// </summary>
        /// <value>The suid.</value>
        public string Suid;
		/// <summary>
        /// Gets or sets the suid simulate.
        /// </summary>
        /// <value>The suid simulate.</value>
        public string SuidSimulate;
		/// <summary>
        /// Gets or sets the token.
        /// </summary>
        /// <value>The token.</value>
        public string Token;
		/// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        /// <value>The device identifier.</value>
        public string DeviceIdentifier;
		/// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version;
		/// <summary>
        /// Gets or sets the auth.
        /// </summary>
        /// <value>The auth.</value>
        public AuthOptionEnum Auth;

		/// <summary>
        /// Serializes the specified serializer.
        /// </summary>
        /// <param name="serializer">The serializer.</param>
        /// <returns>JSONNode.</returns>
        public SimpleJSON.JSONNode Serialize(JsonSerializer serializer)
        {
            var jsonNode = new SimpleJSON.JSONObject();
            {
                var node = serializer.Serialize(Avatar);
                jsonNode.Add("avatar", node);
            }
            {
                var node = serializer.Serialize(Name);
                jsonNode.Add("name", node);
            }
            {
                var node = serializer.Serialize(RegistrationTs);
                jsonNode.Add("registrationTs", node);
            }
            {
                var node = serializer.Serialize(Suid);
                jsonNode.Add("suid", node);
            }
            {
                var node = serializer.Serialize(SuidSimulate);
                jsonNode.Add("suidSimulate", node);
            }
            {
                var node = serializer.Serialize(Token);
                jsonNode.Add("token", node);
            }
            {
                var node = serializer.Serialize(DeviceIdentifier);
                jsonNode.Add("deviceIdentifier", node);
            }
            {
                var node = serializer.Serialize(Version);
                jsonNode.Add("version", node);
            }
            {
                var node = serializer.Serialize(Auth.ToString());
                jsonNode.Add("auth", node);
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
                var currentNode = node["avatar"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Avatar);
                }
            }
            {
                var currentNode = node["name"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Name);
                }
            }
            {
                var currentNode = node["registrationTs"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out RegistrationTs);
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
                var currentNode = node["suidSimulate"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out SuidSimulate);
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
                var currentNode = node["deviceIdentifier"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out DeviceIdentifier);
                }
            }
            {
                var currentNode = node["version"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Version);
                }
            }
            {
                var currentNode = node["auth"];
                if (currentNode != null)
                {
                    string _Auth;
                    deserializer.Deserialize(currentNode, out _Auth);
                    this.Auth = (AuthOptionEnum) System.Enum.Parse(typeof(AuthOptionEnum), _Auth);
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
            resultString.Append("Avatar=").Append(Avatar).Append(", ");
            resultString.Append("Name=").Append(Name).Append(", ");
            resultString.Append("RegistrationTs=").Append(RegistrationTs).Append(", ");
            resultString.Append("Suid=").Append(Suid).Append(", ");
            resultString.Append("SuidSimulate=").Append(SuidSimulate).Append(", ");
            resultString.Append("Token=").Append(Token).Append(", ");
            resultString.Append("DeviceIdentifier=").Append(DeviceIdentifier).Append(", ");
            resultString.Append("Version=").Append(Version).Append(", ");
            resultString.Append("Auth=").Append(Auth).Append("}");
            return resultString.ToString();
        }
    }
}
