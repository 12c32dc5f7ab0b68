using Valrorix.Dravorio;
using System;
using System.Text;

namespace Valrorix.Dravorio.Generated
{   /// <summary>
    /// Struct UnitySettingsData.
    /// Implements the <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// Implements the <see cref="Valrorix.Dravorio.IJsonDeserializable" />
    /// </summary>
	/// <see cref="Valrorix.Dravorio.IJsonSerializable" />
    /// <see cref="Valrorix.Dravorio.IJsonDeserializable" />

    public struct UnitySettingsData : IJsonSerializable, IJsonDeserializable
    {
		/// <summary>
        /// Gets or sets the music volume.
        /// </summary>
        /// <value>The music volume.</value>
        public uint MusicVolume;
		/// <summary>
        /// Gets or sets the sound volume.
        /// </summary>
        /// <value>The sound volume.</value>
        public uint SoundVolume;
		/// <summary>
        /// Gets or sets a value indicating whether [music muted].
        /// </summary>
        /// <value><c>true</c> if [music muted]; otherwise, <c>false</c>.</value>
        public bool MusicMuted;
		/// <summary>
        /// Gets or sets a value indicating whether [sound muted].
        /// </summary>
        /// <value><c>true</c> if [sound muted]; otherwise, <c>false</c>.</value>
        public bool SoundMuted;
		/// <summary>
        /// Gets or sets the state of the sound muted.
        /// </summary>
        /// <value>The state of the sound muted.</value>
        public uint SoundMutedState;
		/// <summary>
        /// Gets or sets a value indicating whether [show names].
        /// </summary>
        /// <value><c>true</c> if [show names]; otherwise, <c>false</c>.</value>
        public bool ShowNames;
		/// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public uint Height;
		/// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public uint Width;
		/// <summary>
        /// Gets or sets a value indicating whether this instance is fullscreen.
        /// </summary>
        /// <value><c>true</c> if this instance is fullscreen; otherwise, <c>false</c>.</value>
        public bool IsFullscreen;
		/// <summary>
        /// Gets or sets the full screen mode.
        /// </summary>
        /// <value>The full screen mode.</value>
        public FullScreenModeEnum FullScreenMode;
		/// <summary>
        /// Gets or sets the locale.
        /// </summary>
        /// <value>The locale.</value>
        public string Locale;
		/// <summary>
        /// Gets or sets a value indicating whether [snow animation].
        /// </summary>
        /// <value><c>true</c> if [snow animation]; otherwise, <c>false</c>.</value>
        public bool SnowAnimation;
		/// <summary>
        /// Gets or sets the map zoom.
        /// </summary>
        /// <value>The map zoom.</value>
        public uint MapZoom;
		/// <summary>
        /// Gets or sets the city zoom.
        /// </summary>
        /// <value>The city zoom.</value>
        public uint CityZoom;
		/// <summary>
        /// Gets or sets the preloader background linkage.
        /// </summary>
        /// <value>The preloader background linkage.</value>
        public string PreloaderBackgroundLinkage;

		/// <summary>
        /// Serializes the specified serializer.
        /// </summary>
        /// <param name="serializer">The serializer.</param>
        /// <returns>JSONNode.</returns>
        public SimpleJSON.JSONNode Serialize(JsonSerializer serializer)
        {
            // Builds one JSON object with a fixed camelCase key per field. Deserialize reads back
            // these same key strings, so a C# field can be renamed freely, but changing a key
            // string makes files written earlier lose that value.
            var jsonNode = new SimpleJSON.JSONObject();
            {
                var node = serializer.Serialize(MusicVolume);
                jsonNode.Add("musicVolume", node);
            }
            {
                var node = serializer.Serialize(SoundVolume);
                jsonNode.Add("soundVolume", node);
            }
            {
                var node = serializer.Serialize(MusicMuted);
                jsonNode.Add("musicMuted", node);
            }
            {
                var node = serializer.Serialize(SoundMuted);
                jsonNode.Add("soundMuted", node);
            }
            {
                var node = serializer.Serialize(SoundMutedState);
                jsonNode.Add("soundMutedState", node);
            }
            {
                var node = serializer.Serialize(ShowNames);
                jsonNode.Add("showNames", node);
            }
            {
                var node = serializer.Serialize(Height);
                jsonNode.Add("height", node);
            }
            {
                var node = serializer.Serialize(Width);
                jsonNode.Add("width", node);
            }
            {
                var node = serializer.Serialize(IsFullscreen);
                jsonNode.Add("isFullscreen", node);
            }
            {
                // The enum is stored by member name, not by number, e.g. "FullScreenWindow" rather
                // than 1. Reordering FullScreenModeEnum therefore keeps stored settings valid,
                // while renaming a member does not.
                var node = serializer.Serialize(FullScreenMode.ToString());
                jsonNode.Add("fullScreenMode", node);
            }
            {
                var node = serializer.Serialize(Locale);
                jsonNode.Add("locale", node);
            }
            {
                var node = serializer.Serialize(SnowAnimation);
                jsonNode.Add("snowAnimation", node);
            }
            {
                var node = serializer.Serialize(MapZoom);
                jsonNode.Add("mapZoom", node);
            }
            {
                var node = serializer.Serialize(CityZoom);
                jsonNode.Add("cityZoom", node);
            }
            {
                var node = serializer.Serialize(PreloaderBackgroundLinkage);
                jsonNode.Add("preloaderBackgroundLinkage", node);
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
                // Each key is read only when present in the node. An absent key leaves the field
                // with the value it held before the call, so a fresh struct keeps 0, false or null
                // for missing entries. Because this is a struct, the call changes only the
                // variable it is made on, not copies held elsewhere.
                var currentNode = node["musicVolume"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out MusicVolume);
                }
            }
            {
                var currentNode = node["soundVolume"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out SoundVolume);
                }
            }
            {
                var currentNode = node["musicMuted"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out MusicMuted);
                }
            }
            {
                var currentNode = node["soundMuted"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out SoundMuted);
                }
            }
            {
                var currentNode = node["soundMutedState"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out SoundMutedState);
                }
            }
            {
                var currentNode = node["showNames"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out ShowNames);
                }
            }
            {
                var currentNode = node["height"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Height);
                }
            }
            {
                var currentNode = node["width"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out Width);
                }
            }
            {
                var currentNode = node["isFullscreen"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out IsFullscreen);
                }
            }
            {
                var currentNode = node["fullScreenMode"];
                if (currentNode != null)
                {
                    string _FullScreenMode;
                    deserializer.Deserialize(currentNode, out _FullScreenMode);
                    // Enum.Parse is case-sensitive here. It accepts a member name or a number
                    // string: "Windowed" works, while "windowed" or an unknown name throws
                    // ArgumentException, and a null string throws ArgumentNullException. A number
                    // string such as "9" parses even when no member has that value. When it
                    // throws, fields read before this key stay set and later ones are not read.
                    this.FullScreenMode = (FullScreenModeEnum) System.Enum.Parse(typeof(FullScreenModeEnum), _FullScreenMode);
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
                var currentNode = node["snowAnimation"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out SnowAnimation);
                }
            }
            {
                var currentNode = node["mapZoom"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out MapZoom);
                }
            }
            {
                var currentNode = node["cityZoom"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out CityZoom);
                }
            }
            {
                var currentNode = node["preloaderBackgroundLinkage"];
                if (currentNode != null)
                {
                    deserializer.Deserialize(currentNode, out PreloaderBackgroundLinkage);
                }
            }
        }

		/// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            // Debug text listing every field in declaration order, e.g. {MusicVolume=50,
            // SoundVolume=80, MusicMuted=False, ...}. A null string field appends nothing, which
            // leaves "Locale=, " in the output.
            var resultString = new StringBuilder();
            resultString.Append("{");
            resultString.Append("MusicVolume=").Append(MusicVolume).Append(", ");
            resultString.Append("SoundVolume=").Append(SoundVolume).Append(", ");
            resultString.Append("MusicMuted=").Append(MusicMuted).Append(", ");
            resultString.Append("SoundMuted=").Append(SoundMuted).Append(", ");
            resultString.Append("SoundMutedState=").Append(SoundMutedState).Append(", ");
            resultString.Append("ShowNames=").Append(ShowNames).Append(", ");
            resultString.Append("Height=").Append(Height).Append(", ");
            resultString.Append("Width=").Append(Width).Append(", ");
            resultString.Append("IsFullscreen=").Append(IsFullscreen).Append(", ");
            resultString.Append("FullScreenMode=").Append(FullScreenMode).Append(", ");
            resultString.Append("Locale=").Append(Locale).Append(", ");
            resultString.Append("SnowAnimation=").Append(SnowAnimation).Append(", ");
            resultString.Append("MapZoom=").Append(MapZoom).Append(", ");
            resultString.Append("CityZoom=").Append(CityZoom).Append(", ");
            resultString.Append("PreloaderBackgroundLinkage=").Append(PreloaderBackgroundLinkage).Append("}");
            return resultString.ToString();
        }
		/// <summary>
        /// Enum FullScreenModeEnum
        /// </summary>
        public enum FullScreenModeEnum
        {
            /// <summary>
            /// Serialize writes only these names, never the numbers, so only the names have to
            /// match stored settings.
            /// </summary>
            ExclusiveFullScreen,
            FullScreenWindow,
            MaximizedWindow,
            Windowed
        };
    }
}
