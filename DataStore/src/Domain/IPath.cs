/*
 * A single read-write Path string, for types that need one.
 */
namespace DataStore.Domain
{
    public interface IPath
    {
        string Path { get; set; }
    }
}
