/*
 * Stores a short text item with an optional icon link as a serializable entity identified by a
 * Guid.
 */
using System;

namespace DataStore.Domain
{
    [Serializable]
    public class Extra
    {
        #region Fields
        Guid _id;
        private string _text;
        private Link _icon;
        #endregion

        #region Properties
        public virtual Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// NotNullNotEmpty flags null or empty Text only during validation; plain assignment is not
        /// checked.
        /// </summary>
        [NHibernate.Validator.Constraints.NotNullNotEmpty]
        public virtual string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        public virtual Link Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        #endregion
    }
}
