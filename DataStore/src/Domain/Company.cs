namespace DataStore.Domain
{
    using System;
    using System.Collections.Generic;

    using NHibernate.Validator.Constraints;

    /// <summary>
    /// A company is not just something that publishes things.
    /// Apple (R), Microsoft (R) are just two companies that 
    /// do not publish anything, but deserve to have they information stored.
    /// </summary>
    [Serializable]
    public class Company
    {
        #region Instance Variables

        private Guid id;
        private string name;
        private CompanyType type;
        private DateTime? founded;
        private ICollection<Person> employees;
        private string industry;
        private ICollection<Link> links;
        private ICollection<Address> addresses;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public virtual Guid Id
        {
            // These members are virtual so NHibernate can proxy Company.
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [NotNullNotEmpty(Message = "Name cannot be empty")]
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public virtual CompanyType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Gets or sets the founded.
        /// </summary>
        /// <value>
        /// The founded.
        /// </value>
        public virtual DateTime? Founded
        {
            get { return founded; }
            set { founded = value; }
        }

        /// <summary>
        /// Gets or sets the employees.
        /// </summary>
        /// <value>
        /// The employees.
        /// </value>
        public virtual ICollection<Person> Employees
        {
            get { return employees; }
            set { employees = value; }
        }

        /// <summary>
        /// Gets or sets the industry.
        /// </summary>
        /// <value>
        /// The industry.
        /// </value>
        public virtual string Industry
        {
            get { return industry; }
            set { industry = value; }
        }

        /// <summary>
        /// Gets or sets the links.
        /// </summary>
        /// <value>
        /// The links.
        /// </value>
        public virtual ICollection<Link> Links
        {
            get { return links; }
            set { links = value; }
        }

        /// <summary>
        /// Gets or sets the addresses.
        /// </summary>
        /// <value>
        /// The addresses.
        /// </value>
        public virtual ICollection<Address> Addresses
        {
            get { return addresses; }
            set { addresses = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// To allow NHibernate to instantiate this object
        /// </summary>
        public Company()
        {
        }

        /// <summary>
        /// To allow for non-NHibernate copies to be made 
        /// </summary>
        /// <param name="company">
        /// The company to copy 
        /// </param>
        public Company(Company company)
        {
            // Update does not take over the Id, so a copy made here keeps Guid.Empty as its id.
            // Passing null throws NullReferenceException.
            Update(company);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Update the current with the other
        /// </summary>
        /// <param name="company">
        /// Other object to take the values from 
        /// </param>
        public virtual void Update(Company company)
        {
            // The collections are assigned by reference, so after this call both companies share
            // the same Employees, Links and Addresses instances, and a change through one shows in
            // the other. Id is left unchanged.
            Name = company.Name;
            Type = company.Type;
            Founded = company.Founded;
            Employees = company.Employees;
            Industry = company.Industry;
            Links = company.Links;
            Addresses = company.Addresses;
        }

        #endregion

        /// <summary>
        /// Identity is the Id, as for PublishingFormat, so the same row loaded in another unit of
        /// work compares equal; an unsaved company (empty Id) equals only itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Company;
            return ReferenceEquals(this, other) || (other != null && Id != Guid.Empty && other.Id == Id);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
