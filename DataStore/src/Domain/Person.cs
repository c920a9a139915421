/*
 * Models a person as a serializable entity with names, contact collections and free text, and
 * reports its own validation errors through IDataErrorInfo. The indexer holds the only rule, which
 * is a non-blank last name. Error and IsValid both walk FieldsForValidation and ask the indexer
 * about each name, so a rule takes effect only when its name is listed there and the indexer
 * checks it. As in Country, identity is the Id, and Author inherits all of this unchanged.
 */
using System;
using System.Collections.Generic;

namespace DataStore.Domain
{
    [Serializable]
    public class Person : System.ComponentModel.IDataErrorInfo
    {
        #region Fields
        private Guid _id;
        private string _firstName;
        private string _middleName;
        private string _lastName;
        /// <summary>
        /// No constructor or initializer fills the collections, so each stays null until it is
        /// assigned.
        /// </summary>
        private ICollection<Company> _institutions;
        private ICollection<EmailLink> _emails;
        private ICollection<WebPageLink> _websites;
        private ICollection<ImageLink> _images;
        private ICollection<string> _phoneNumbers;
        private ICollection<Address> _addresses;
        private string _comment;
        private string _position;
        private string _title;

        #endregion

        #region Properties
        public virtual Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public virtual string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }
        public virtual string MiddleName
        {
            get { return _middleName; }
            set { _middleName = value; }
        }
        /// <summary>
        /// This attribute rejects only null or empty, while the indexer also rejects whitespace. A
        /// LastName of three spaces passes NHibernate Validator but fails IsValid.
        /// </summary>
        [NHibernate.Validator.Constraints.NotNullNotEmpty(Message = "Last name cannot be empty")]
        public virtual string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }
        public virtual ICollection<Company> Institutions
        {
            get { return _institutions; }
            set { _institutions = value; }
        }
        public virtual ICollection<EmailLink> Emails
        {
            get { return _emails; }
            set { _emails = value; }
        }
        public virtual ICollection<WebPageLink> Websites
        {
            get { return _websites; }
            set { _websites = value; }
        }
        public virtual ICollection<ImageLink> Images
        {
            get { return _images; }
            set { _images = value; }
        }
        public virtual ICollection<string> PhoneNumbers
        {
            get { return _phoneNumbers; }
            set { _phoneNumbers = value; }
        }
        public virtual ICollection<Address> Addresses
        {
            get {return _addresses;}
            set {_addresses = value; }
        }
        public virtual string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        public virtual string Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public virtual string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Joins each non-empty field message, each followed by a newline. With LastName blank, the
        /// result is the last-name message plus one newline; a valid person yields an empty string.
        /// </summary>
        public virtual string Error
        {
            get 
            {
                var error = string.Empty;
                foreach (var item in FieldsForValidation) {
                    if (this[item] != string.Empty)
                    {
                        error = error + this[item] + "\n";
                    }
                }
                return error;
            }
        }
        /// <summary>
        /// Only the exact, case-sensitive name "LastName" is checked. Any other name, null
        /// included, returns an empty string, which means no error.
        /// </summary>
        public virtual string this[string columnName]
        {
            get 
            {
                var result = string.Empty;
                if (columnName == "LastName")
                {
                    if(string.IsNullOrWhiteSpace(LastName))
                    {
                        result = "Lastname can't be empty";
                    }
                }
                return result;
            }
        }

        public virtual bool IsValid
        {
            get 
            {
                
                // Returns false at the first field that has a message, so it agrees with Error
                // being empty.
                foreach (var field in this.FieldsForValidation)
                {
                    if (this[field] != string.Empty)
                        return false;
                }
            
                return true; 
            }
            
        }
        /// <summary>
        /// Protected so a subclass can list more names, but an added name yields no message unless
        /// the virtual indexer is overridden to check it.
        /// </summary>
        protected List<string> FieldsForValidation = new List<string>() { "LastName" };

        #endregion

        /// <summary>
        /// Identity is the Id, as for PublishingFormat, so the same row loaded in another unit of
        /// work compares equal; an unsaved person (empty Id) equals only itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Person;
            // Because the cast is to Person, an Author and a Person with the same non-empty Id
            // compare equal.
            return ReferenceEquals(this, other) || (other != null && Id != Guid.Empty && other.Id == Id);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }

    public class Author : Person
    {
        
    }
}
