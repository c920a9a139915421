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

        /// <summary>
        /// Identity is the Id, as for PublishingFormat, so the same row loaded in another unit of
        /// work compares equal; an unsaved condition (empty Id) equals only itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Condition;
            return ReferenceEquals(this, other) || (other != null && Id != Guid.Empty && other.Id == Id);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
