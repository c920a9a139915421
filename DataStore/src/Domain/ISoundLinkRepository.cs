/*
 * Declares add, remove and update operations for SoundLink objects.
 */
namespace DataStore.Domain
{
    public interface ISoundLinkRepository
    {
        void Add(SoundLink soundLink);

        void Remove(SoundLink soundLink);

        void Update(SoundLink soundLink);
    }
}
