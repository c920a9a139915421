namespace DataStore.Domain
{
    /// <summary>
    /// A Link subtype with no members of its own, only a distinct type.
    /// </summary>
    public class SoundLink : Link
    {
    }
}
