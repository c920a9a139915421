/*
 * Holds a country's name, code, language and flag link as a serializable entity with virtual
 * members, whose identity is the Id alone. The copy constructor and Update share one copying path
 * that moves every value except the Id, so a copy starts unsaved.
 */
using System;

namespace DataStore.Domain
{
    [Serializable]
    public class Country
    {
        #region Fields
        private Guid _id;

        private string _name;
        private string _code;
        private Language _language;
        private Link _flag;
        #endregion

        #region Properties
        public virtual Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public virtual string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public virtual Language Language
        {
            get { return _language; }
            set { _language = value; }
        }

        public virtual Link Flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        #endregion

        #region Constructors
        public Country() { }

        /// <summary>
        /// The new instance keeps an empty Id, so it is not Equal to the source even though every
        /// other value matches.
        /// </summary>
        public Country(Country country)
        {
            this.Update(country);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Copies references rather than cloning, so afterwards both countries hold the same
        /// Language and Flag objects. A null argument throws on the first read.
        /// </summary>
        public virtual void Update(Country country)
        {
            Name = country.Name;
            Code = country.Code;
            this.Language = country.Language;
            Flag = country.Flag;
        }
        #endregion

        /// <summary>
        /// Identity is the Id, as for PublishingFormat, so the same row loaded in another unit of
        /// work compares equal; an unsaved country (empty Id) equals only itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Country;
            // Two separate instances that both carry Id X reach the last clause and compare equal.
            // A non-Country argument becomes null through the as cast and yields false.
            return ReferenceEquals(this, other) || (other != null && Id != Guid.Empty && other.Id == Id);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
