/*
 * Describes one cover image as a serializable entity: a required link to the picture plus its
 * type, size, description and a default flag, all exposed as virtual properties.
 */
using System;

namespace DataStore.Domain
{
    [Serializable]
    public class Cover
    {
        #region Fields
        /// <summary>
        /// Without an access modifier this field is private.
        /// </summary>
        Guid _id;
        private Link _path;
        private CoverType _type;
        private CoverSize _size;
        private string _description;
        private bool _isDefault;
        #endregion

        #region Properties
        public virtual Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// NotNull is checked only when the entity is run through NHibernate Validator; the setter
        /// itself accepts null.
        /// </summary>
        [NHibernate.Validator.Constraints.NotNull]
        public virtual Link Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public virtual CoverType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public virtual CoverSize Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public virtual string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public virtual bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }
        #endregion
    }
}
