using System;
using NHibernate.Validator.Constraints;

namespace DataStore.Domain
{
    /// <summary>
    /// Language entry, optionally tied to a country; virtual members allow NHibernate proxies.
    /// </summary>
    [Serializable]
    public class Language
    {
        #region Member variables

        private Guid _id;
        private string _name;
        private Country _country;

        #endregion

        #region Public properties

        public virtual Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Validator rejects null or empty language names.
        /// </summary>
        [NotNullNotEmpty]
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Country may be null; nothing here requires it.
        /// </summary>
        public virtual Country Country
        {
            get { return _country; }
            set { _country = value; }
        }

        #endregion

        /// <summary>
        /// Identity is the Id, as for PublishingFormat, so the same row loaded in another unit of
        /// work compares equal; an unsaved language (empty Id) equals only itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Language;
            return ReferenceEquals(this, other) || (other != null && Id != Guid.Empty && other.Id == Id);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
