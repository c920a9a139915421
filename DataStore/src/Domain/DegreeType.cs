/*
 * Entity pairing a required, non-empty Name with an AcademicDegree value, keyed by Guid.
 */
using System;

using NHibernate.Validator.Constraints;

namespace DataStore.Domain
{
    [Serializable]
    public class DegreeType
    {
        public virtual Guid Id { get; set; }

        [NotNullNotEmpty]
        public virtual string Name { get; set; }

        public virtual AcademicDegree Type { get; set; }
    }
}
