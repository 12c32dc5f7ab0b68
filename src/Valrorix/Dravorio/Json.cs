namespace Valrorix.Dravorio
{
    /// <summary>
    /// Reads a whole JSON text into a generated struct, e.g. the WebConfig file into UnityConfig.
    /// </summary>
    public class Json<T> where T : struct, IJsonDeserializable
    {
        public readonly T Data;

        public Json(string content)
        {
            new JsonDeserializer().Deserialize(SimpleJSON.JSON.Parse(content), out Data);
        }
    }
}
