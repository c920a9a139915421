/*
 * Company type entity keyed by Guid, where only Name is constrained, to be non-null and non-empty,
 * and the Abbreviation, Country and legal-personality flag are optional.
 */
using System;
using System.Diagnostics.Contracts;

using NHibernate.Validator.Constraints;

namespace DataStore.Domain
{
    [Serializable]
    public class CompanyType
    {
        public virtual Guid Id { get; set; }

        [NotNullNotEmpty]
        public virtual string Name { get; set; }

        public virtual string Abbreviation { get; set; }

        public virtual Country Country { get; set; }

        public virtual bool IsLegalPersonality { get; set; }
    }
}
