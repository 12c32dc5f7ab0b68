namespace Valrorix.Dravorio
{
    /// <summary>
    /// A type that writes itself as a JSON node.
    /// </summary>
    public interface IJsonSerializable
    {
        SimpleJSON.JSONNode Serialize(JsonSerializer serializer);
    }
}
