namespace Valrorix.Dravorio
{
    /// <summary>
    /// A type that reads its fields from a JSON node; keys that are absent leave fields as they are.
    /// </summary>
    public interface IJsonDeserializable
    {
        void Deserialize(JsonDeserializer deserializer, SimpleJSON.JSONNode node);
    }
}
