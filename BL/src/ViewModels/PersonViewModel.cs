namespace BL.ViewModels
{
    using System;
    using System.Collections.Generic;

    using DataStore;
    using DataStore.Domain;
    using DataStore.Repositories;

    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Presentation.Events;

    using BL.Events;
    using BL.DataModels;

    /// <summary>
    /// View model over a Person. Name is derived and raises no change notice of its own, so
    /// bindings to it refresh only when the whole item is rebound.
    /// </summary>
    public class PersonViewModel : DataModelSingle<Person>
    {

        #region Updated Event

        public event EventHandler<EventArgs> Updated;
        protected virtual void OnUpdated(object sender, EventArgs e)
        {
            // Copy the delegate first so a handler removed on another thread between the null
            // check and the call cannot leave a null to invoke.
            var temp = Updated;
            if (temp != null)
            {
                temp(sender, e);
            }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="person">Person to use as the model</param>
        public PersonViewModel(Person person) : base(person) 
        {
            Initialize(person);
        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eventAggregator">Prism event aggregator</param>
        /// <param name="person">Person to use as the model</param>
        public PersonViewModel(IEventAggregator eventAggregator, Person person) : base(eventAggregator, person) 
        {
            Initialize(person);
        }


        /// <summary>
        /// Empty for now. Both constructors route through here so that shared setup added later
        /// runs whichever constructor is used.
        /// </summary>
        private void Initialize(Person person) 
        {
        }

        #endregion


        #region Properties

        


        /// <summary>
        /// Returns the Person's unique ID number.
        /// </summary>
        public virtual Guid Id {
            get { return Item.Id; }
            set { Item.Id = value; OnPropertyChanged("Id"); }
        }


        /// <summary>
        /// Returns the Person's full name, preceded by the title
        /// </summary>
        public virtual string Name {
            // Always three slots joined by single spaces, so missing parts leave gaps: Title "Dr",
            // FirstName "Ann" and an empty LastName give "Dr Ann " with a trailing space.
            // MiddleName is not included.
            get { return String.Format("{0} {1} {2}", Title, FirstName, LastName); }
        }


        /// <summary>
        /// Person's first name
        /// </summary>
        public virtual string FirstName
        {
            get { return Item.FirstName; }
            set { Item.FirstName = value; OnPropertyChanged("FirstName"); }
        }


        /// <summary>
        /// Person's middle name or initial
        /// </summary>
        public virtual string MiddleName
        {
            get { return Item.MiddleName; }
            set { Item.MiddleName = value; OnPropertyChanged("MiddleName"); }
        }


        /// <summary>
        /// Person's last name
        /// </summary>
        public virtual string LastName
        {
            get { return Item.LastName; }
            set { Item.LastName = value; OnPropertyChanged("LastName"); }
        }


        /// <summary>
        /// Person's institutional memberships and their associated roles
        /// </summary>
        public virtual ICollection<Company> Institutions { get; set; }


        /// <summary>
        /// Person's email addresses
        /// </summary>
        public virtual ICollection<EmailLink> Emails { get; set; }


        /// <summary>
        /// Person's web sites
        /// </summary>
        public virtual ICollection<WebPageLink> Websites { get; set; }


        /// <summary>
        /// Person's image links
        /// </summary>
        public virtual ICollection<ImageLink> Images { get; set; }


        /// <summary>
        /// Person's phone numbers
        /// </summary>
        public virtual ICollection<string> PhoneNumbers { get; set; }


        /// <summary>
        /// Person's addresses
        /// </summary>
        public virtual ICollection<Address> Addresses { get; set; }


        /// <summary>
        /// A note about the Person
        /// </summary>
        public virtual string Comment { get; set; }


        /// <summary>
        /// Person's pay class
        /// </summary>
        public virtual string Position {
            get { return Item.Position; }
            set { Item.Position = value; OnPropertyChanged("Position"); }
        }


        /// <summary>
        /// Gets or sets the person's title.
        /// </summary>
        /// <value>The title.</value>
        public virtual string Title {
            get { return Item.Title; }
            set { Item.Title = value; OnPropertyChanged("Title"); }
        }



        /// <summary>
        /// Determines whether the person object is a new object or represents an existing
        /// database image.
        /// </summary>
        /// <value>The item type.</value>
        protected override bool IsNewItem {
            // An empty Guid marks an item that has never been stored, which is why Save adds
            // rather than updates it.
            get { return Item.Id == Guid.Empty; }
        }

        #endregion



        #region Methods

        

        /// <summary>
        /// Insert or update inside one transaction. Updated is raised and base.Save runs only after
        /// a successful commit; on failure the transaction is rolled back and the exception reaches
        /// the caller.
        /// </summary>
        public override void Save()
        {
            var db = CurrentData.Current.Container.Resolve<IDatabase>();
            using (var uow = db.CreateUnitOfWork())
            {
                try
                {
                    var repository = new PersonRepository(uow);
                    uow.BeginTransaction();
                    if (IsNewItem)
                        repository.Add(Item);
                    else
                        repository.Update(Item);
                    uow.CommitTransaction();
                }
                catch
                {
                    uow.RollbackTransaction();
                    // Rethrow so the caller sees the failure and the Updated event is skipped.
                    throw;
                }

            }
            // Runs after the unit of work is disposed, so handlers see committed data.
            OnUpdated(this, EventArgs.Empty);
            base.Save();
        }


        /// <summary>
        /// Checks the person information to determine if it is sufficient to 
        /// allow for saving the item to the database.
        /// </summary>
        protected override bool CanSave {
            get { 
                // No validation yet: every person may be saved, including one with all names
                // empty.
                return (true);
            }
        }


        #endregion
    }
}
