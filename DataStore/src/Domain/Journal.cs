/*
 * Describes a journal issue as a catalog item: its name, issue number, ISSN, publishing company
 * and a collection of people. Every member is virtual, so NHibernate can put lazy-loading proxies
 * in their place.
 */
using System;
using System.Collections.Generic;
using NHibernate.Validator.Constraints;

namespace DataStore.Domain
{
    [Serializable]
    public class Journal : CatalogItem
    {
        #region Member variables

        private string _journalName;
        private string _issueNumber;
        private Company _company;
        private ICollection<Person> _stuff;
        private string _issn;

        #endregion

        #region Public properties

        /// <summary>
        /// The NHibernate Validator constraint reports a null or empty name, so a journal without
        /// one fails validation.
        /// </summary>
        [NotNullNotEmpty]
        public virtual string JournalName
        {
            get { return _journalName; }
            set { _journalName = value; }
        }

        public virtual string IssueNumber
        {
            get { return _issueNumber; }
            set { _issueNumber = value; }
        }

        public virtual Company CompanyData
        {
            get { return _company; }
            set { _company = value; }
        }

        public virtual ICollection<Person> Stuff
        {
            get { return _stuff; }
            set { _stuff = value; }
        }

        public virtual string ISSN
        {
            get { return _issn; }
            set { _issn = value; }
        }

        #endregion
    }
}
