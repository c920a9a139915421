/*
 * Declares a Link subtype that adds no members of its own.
 */
namespace DataStore.Domain
{
    public class DocumentLink : Link
    {
    }
}
