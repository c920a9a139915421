/*
 * Publishing format entity with a required Text and an optional ImageLink icon, whose identity is
 * its Guid Id. Two instances with the same Id are equal even when loaded separately, the hash code
 * comes from the same Id, and the == and != operators go through Equals so all of them agree.
 */
using System;

using NHibernate.Validator.Constraints;

namespace DataStore.Domain
{
    [Serializable]
    public class PublishingFormat : IEquatable<PublishingFormat>
    {
        public virtual Guid Id { get; set; }

        [NotNullNotEmpty]
        public virtual string Text { get; set; }

        public virtual ImageLink Icon { get; set; }

        public override bool Equals(object obj)
        {
            // The as cast turns a non-PublishingFormat argument into null, which the typed
            // overload reports as unequal.
            return Equals(obj as PublishingFormat);
        }

        public virtual bool Equals(PublishingFormat other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.Id.Equals(Id);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public static bool operator ==(PublishingFormat left, PublishingFormat right)
        {
            // The static object.Equals returns true for two nulls and false when only one side is
            // null, and otherwise calls the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(PublishingFormat left, PublishingFormat right)
        {
            return !Equals(left, right);
        }
    }
}
