/*
 * Declares add, remove and update operations for DegreeType objects.
 */
namespace DataStore.Domain
{
    public interface IDegreeTypeRepository
    {
        void Add(DegreeType degreeType);

        void Remove(DegreeType degreeType);

        void Update(DegreeType degreeType);
    }
}
