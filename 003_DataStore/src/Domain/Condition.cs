using System;

using NHibernate.Validator.Constraints;

namespace DataStore.Domain
{
    /// <summary>
    /// Only Text is validated; Percentage has no range check.
    /// </summary>
    [Serializable]
    public class Condition
    {
        public virtual Guid Id { get; set; }

        [NotNullNotEmpty]
        public virtual string Text { get; set; }

        public virtual float Percentage { get; set; }
    }
}
