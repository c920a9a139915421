/*
 * Defines the base link entity, which is a Uri with a description, a location kind and an untyped
 * owner, plus two subtypes that only tag what kind of link it is.
 */
using System;

namespace DataStore.Domain
{
    [Serializable]
    public class Link
    {
        #region Fields

        private Guid _id;
        private Uri _uri;
        private string _description;
        private LinkType _type;
        private object _owner;

        #endregion

        #region Properties
        public virtual Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }
        [NHibernate.Validator.Constraints.NotNullNotEmpty]
        public virtual Uri Uri
        {
            get { return _uri; }
            set { _uri = value; }
        }
        public virtual string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// Location reads and writes the _type field; the names differ but they hold the same
        /// value.
        /// </summary>
        public virtual LinkType Location
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Owner is typed object, so any instance can be assigned with no compile-time check.
        /// </summary>
        public virtual object Owner
        {
            get { return _owner; }
            set {_owner = value; }
        }
        #endregion
    }

    public class ImageLink : Link
    {
        
    }

    public class EmailLink : Link
    {

    }
}
