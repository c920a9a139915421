/*
 * Holds a keyword's identifier and text and reports per-property validation errors through
 * IDataErrorInfo, checking only the property names listed in _validatedProperties. Both the
 * indexer and IsValid go through GetValidationError. While that list is empty, every lookup
 * returns null and IsValid returns true.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using NHibernate.Validator.Constraints;

namespace DataStore.Domain
{
    [Serializable]
    public class Keyword : IDataErrorInfo
    {
        /// <summary>
        /// Members are virtual so NHibernate can create proxies of the entity for lazy loading.
        /// </summary>
        public virtual Guid Id { get; set; }

        [NotNullNotEmpty]
        public virtual string Text { get; set; }

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            // Null reports that the object as a whole has no error.
            get { return null; }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get { return GetValidationError(columnName); }
        }

        protected virtual string GetValidationError(string propertyName)
        {
            if (Array.IndexOf(_validatedProperties, propertyName) < 0)
                return null;

            var error = string.Empty;

            Debug.Fail("Unexpected property being validated on CatalogItem: ", propertyName);

            return error;
        }

        public virtual bool IsValid
        {
            get
            {
                // All over an empty array yields true, so IsValid stays true until names are added
                // to the list.
                return _validatedProperties.All(propertyName => GetValidationError(propertyName) == string.Empty);
            }
        }

        private readonly string[] _validatedProperties = new string[0];

        #endregion
    }
}
