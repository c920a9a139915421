/*
 * Category entity: a Guid Id and a Text that the NHibernate Validator attribute requires to be
 * neither null nor empty. It exposes IDataErrorInfo for data binding, and both the column indexer
 * and IsValid go through GetValidationError and the _validatedProperties list. With that list
 * empty, every name yields null and IsValid returns true, so the Text rule is carried only by the
 * attribute.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;

using NHibernate.Validator.Constraints;

namespace DataStore.Domain
{
    [Serializable]
    public class Category : IDataErrorInfo
    {
        public virtual Guid Id { get; set; }

        [NotNullNotEmpty(Message = "Category text cannot be empty")] // Notify client that Text property is mandatory
        public virtual string Text { get; set; }

        #region Implementation of IDataErrorInfo

        string IDataErrorInfo.this[string columnName]
        {
            get { return GetValidationError(columnName); }
        }

        string IDataErrorInfo.Error
        {
            get { return null; }
        }

        /// <summary>
        /// Array.IndexOf returns -1 for a name not in the list, so such names get null, meaning no
        /// error.
        /// </summary>
        private string GetValidationError(string propertyName)
        {
            if (Array.IndexOf(_validatedProperties, propertyName) < 0)
                return null;

            string error = string.Empty;

            Debug.Fail("Unexpected property being validated on CatalogItem: ", propertyName);

            return error;
        }

        public virtual bool IsValid
        {
            // With no names in the list the loop body never runs and the result is true.
            get
            {
                // Validate all properties.
                foreach (string property in _validatedProperties)
                    // If any property is invalid, the object is invalid.
                    if (GetValidationError(property) != string.Empty)
                        return false;

                return true;
            }
        }

        #endregion

        #region Data

        /// <summary>
        /// Names that GetValidationError and IsValid check; empty, so neither one finds anything to
        /// validate.
        /// </summary>
        private readonly string[] _validatedProperties = new string[] {};

        #endregion

    }
}
