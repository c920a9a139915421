// Stand-in for NHibernate.Validator's engine (not served by any registry): checks the constraint
// attributes on an object's public properties.
using System;
using System.Reflection;
using NHibernate.Validator.Constraints;

namespace NHibernate.Validator.Engine
{
    public class ValidatorEngine
    {
        /// <summary>True when every constrained property of the object holds a valid value.</summary>
        public bool IsValid(object entity)
        {
            if (entity == null)
                return true;
            foreach (PropertyInfo property in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0)
                    continue;
                var constraints = (ConstraintAttribute[])Attribute.GetCustomAttributes(property, typeof(ConstraintAttribute), true);
                if (constraints.Length == 0)
                    continue;
                object value = property.GetValue(entity, null);
                foreach (var constraint in constraints)
                {
                    if (!constraint.IsValid(value))
                        return false;
                }
            }
            return true;
        }
    }
}
