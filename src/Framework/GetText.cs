using SimpleJSON;

namespace Launcher.Framework
{
    /// <summary>
    /// The texts of one language, read from its language file: one JSON object of key and text.
    /// A key without a text gives the key itself.
    /// </summary>
    public class GetText
    {
        private JSONNode _texts;

        public void Load(string content)
        {
            _texts = JSON.Parse(content);
        }

        public string GetValue(string key)
        {
            JSONNode text = _texts?[key];
            return text == null ? key : text.Value;
        }

        public string GetValue(string key, string search, string replace)
        {
            return GetValue(key).Replace(search, replace);
        }
    }
}
