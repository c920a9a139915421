// Stand-in for NHibernate.Validator (not served by any registry): the constraint attributes the
// domain classes carry. Each one checks a property value; ValidatorEngine applies them.
using System;
using System.Collections;

namespace NHibernate.Validator.Constraints
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public abstract class ConstraintAttribute : Attribute
    {
        public string Message { get; set; }

        public abstract bool IsValid(object value);
    }

    /// <summary>The value must not be null.</summary>
    public class NotNullAttribute : ConstraintAttribute
    {
        public override bool IsValid(object value)
        {
            return value != null;
        }
    }

    /// <summary>The value must not be null, an empty string or an empty collection.</summary>
    public class NotNullNotEmptyAttribute : ConstraintAttribute
    {
        public override bool IsValid(object value)
        {
            if (value == null)
                return false;
            var text = value as string;
            if (text != null)
                return text.Length > 0;
            var collection = value as IEnumerable;
            return collection == null || collection.GetEnumerator().MoveNext();
        }
    }

    /// <summary>A number not below Value; null is valid.</summary>
    public class MinAttribute : ConstraintAttribute
    {
        public MinAttribute(long value)
        {
            Value = value;
        }

        public long Value { get; set; }

        public override bool IsValid(object value)
        {
            return value == null || Convert.ToDouble(value) >= Value;
        }
    }

    /// <summary>A number between Min and Max, both inclusive; null is valid.</summary>
    public class RangeAttribute : ConstraintAttribute
    {
        public long Min { get; set; }

        public long Max { get; set; } = long.MaxValue;

        public override bool IsValid(object value)
        {
            if (value == null)
                return true;
            double number = Convert.ToDouble(value);
            return number >= Min && number <= Max;
        }
    }
}
