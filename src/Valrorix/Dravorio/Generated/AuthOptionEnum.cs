namespace Valrorix.Dravorio.Generated
{
    /// <summary>
    /// Enum AuthOptionEnum: how the player signed in. Stored by member name, like the other
    /// generated enums.
    /// </summary>
    public enum AuthOptionEnum
    {
        None,
        Email,
        Facebook
    };
}
