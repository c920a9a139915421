/*
 * Wraps a domain person so views can bind to and edit it. On construction the person's emails,
 * websites and images are copied into observable collections. Handlers are then attached that copy
 * later additions and removals back into the person's own lists. Scalar properties read and write
 * the person directly. Save persists the person in a transaction, then publishes a person-saved
 * event, raises Updated and lets the base class publish its generic saved event. Validation
 * messages come from the person itself, and each field check prompts command enablement to be
 * re-evaluated, so the save command follows the person's validity.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Infrastructure.Events;
using Microsoft.Practices.Composite.Commands;
using Microsoft.Practices.Composite.Events;
using Unity;

namespace Infrastructure.ViewModels
{
    /// <summary>
    /// Wraps a person, keeping observable email, website and image collections for binding and
    /// passing errors through from the domain object.
    /// </summary>
    public class PersonViewModel : DataModelSingle<Person>, IDataErrorInfo
    {
        /// <summary>
        /// Raised by Save once the person has been committed, for listeners that hold this view
        /// model rather than subscribing through the event aggregator.
        /// </summary>
        public event EventHandler<EventArgs> Updated;

        /// <summary>
        /// Passes the given sender through unchanged; Save passes this view model.
        /// </summary>
        protected virtual void OnUpdated(object sender, EventArgs e)
        {
            if(Updated != null)
            {
                Updated(sender,e);
            }
        }
        

        /// <summary>
        /// Copies the person's existing links into the observable collections before the handlers
        /// are attached, so the initial load is not written back to the person.
        /// </summary>
        private void SyncObservableCollections()
        {
            // Each existing email link gets one wrapping view model; a null list leaves the
            // collection empty rather than creating a list on the person.
            if(Item.Emails != null)
            {
                foreach (var item in Item.Emails)
                {
                    _emails.Add(new EmailLinkViewModel(item));    
                }
            }
            // The handler closes over Item, so every later add or remove on the Emails collection
            // edits the same person's list that was just copied from.
            _emails.CollectionChanged += (sender, e) =>
                {

                    switch (e.Action)
                    {
                        case NotifyCollectionChangedAction.Add:
                            // The person's email list may be null until the first email is added.
                            if (Item.Emails == null)
                            {
                                Item.Emails = new List<EmailLink>();
                            }
                            // One Emails notification is raised per added item, so a change that
                            // carries two new items raises two notifications.
                            foreach (EmailLinkViewModel item in e.NewItems)
                            {
                                Item.Emails.Add(item.Item);
                                OnPropertyChanged("Emails");
                            }
                            break;
                        case NotifyCollectionChangedAction.Move:
                            // Only additions and removals are handled; any other collection change
                            // throws.
                            throw new NotImplementedException();
                        case NotifyCollectionChangedAction.Remove:
                            // The person's list is not null-checked here, because an item can only
                            // be removed after it was copied from that list or added through the
                            // Add case, which creates the list.
                            foreach (EmailLinkViewModel item in e.OldItems)
                            {
                                Item.Emails.Remove(item.Item);
                                OnPropertyChanged("Emails");
                            }
                            break;
                        case NotifyCollectionChangedAction.Replace:
                            throw new NotImplementedException();
                        case NotifyCollectionChangedAction.Reset:
                            throw new NotImplementedException();
                        default:
                            throw new NotImplementedException();
                    }
                };
            // Websites follow the same pattern as emails: existing links are copied first, then
            // additions and removals are mirrored.
            if(Item.Websites != null)
            {
                foreach (var item in  Item.Websites)
                {
                    _websites.Add(new LinkViewModel(item));
                }
            }
            _websites.CollectionChanged += (sender, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        if (Item.Websites == null)
                        {
                            Item.Websites = new List<WebPageLink>();
                        }
                        foreach (LinkViewModel item in e.NewItems)
                        {
                            // The cast requires every view model added to Websites to wrap a
                            // WebPageLink; any other link type throws InvalidCastException from
                            // inside the collection's Add call.
                            Item.Websites.Add((WebPageLink)item.Item);
                            OnPropertyChanged("Websites");
                        }
                        break;
                    case NotifyCollectionChangedAction.Move:
                        throw new NotImplementedException();
                    case NotifyCollectionChangedAction.Remove:
                        foreach (LinkViewModel item in e.OldItems)
                        {
                            // Removal uses an as cast rather than a hard cast, so a wrapped link
                            // of another type reaches Remove as null instead of throwing.
                            Item.Websites.Remove(item.Item as WebPageLink);
                            OnPropertyChanged("Websites");
                        }
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        throw new NotImplementedException();
                    case NotifyCollectionChangedAction.Reset:
                        throw new NotImplementedException();
                    default:
                        throw new NotImplementedException();
                }
            };
            // Images are mirrored the same way, with ImageLink as the link type each added view
            // model must wrap.
            if (Item.Images != null)
            {
                foreach (var item in Item.Images)
                {
                    _images.Add(new LinkViewModel(item));
                }
            }
            _images.CollectionChanged += (sender, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        if (Item.Images == null)
                        {
                            Item.Images = new List<ImageLink>();
                        }
                        foreach (LinkViewModel item in e.NewItems)
                        {
                            Item.Images.Add((ImageLink)item.Item);
                            OnPropertyChanged("Images");
                        }
                        break;
                    case NotifyCollectionChangedAction.Move:
                        throw new NotImplementedException();
                    case NotifyCollectionChangedAction.Remove:
                        foreach (LinkViewModel item in e.OldItems)
                        {
                            Item.Images.Remove(item.Item as ImageLink);
                            OnPropertyChanged("Images");
                        }
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        throw new NotImplementedException();
                    case NotifyCollectionChangedAction.Reset:
                        throw new NotImplementedException();
                    default:
                        throw new NotImplementedException();
                }
            };
        }

        #region Members

        /// <summary>
        /// The collections are readonly and exposed directly, so bindings always see the same
        /// instances; addresses are never filled from or written back to the person.
        /// </summary>
        private readonly ObservableCollection<EmailLinkViewModel> _emails = new ObservableCollection<EmailLinkViewModel>();
        private readonly ObservableCollection<LinkViewModel> _websites = new ObservableCollection<LinkViewModel>();
        private readonly ObservableCollection<LinkViewModel> _images = new ObservableCollection<LinkViewModel>();
        private readonly ObservableCollection<AddressViewModel> _addresses = new ObservableCollection<AddressViewModel>();

        #endregion

        #region Constructor

        /// <summary>
        /// Both constructors sync only after the base constructor has stored the person, since the
        /// sync reads Item.
        /// </summary>
        public PersonViewModel(Person person) : base(person)
        {
            SyncObservableCollections();
        }

        public PersonViewModel(IEventAggregator eventAggregator, Person person) : base(eventAggregator, person)
        {
            SyncObservableCollections();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter notifies without comparing values, and giving the person an empty Guid makes
        /// IsNewItem report it as new again.
        /// </summary>
        public virtual Guid Id
        {
            get { return Item.Id;  }
            set
            {
                Item.Id = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Name is derived and has no setter, so changing Title, FirstName or LastName raises no
        /// change notification for Name.
        /// </summary>
        public virtual string Name
        {
            // Joins title, first and last names with single spaces, so a missing part leaves an
            // extra space; for example no title with Ada Lovelace gives " Ada Lovelace".
            get { return string.Format("{0} {1} {2}", Title, FirstName, LastName); }
        }

        public virtual string FirstName
        {
            get { return Item.FirstName; }
            set
            {
                if(Item.FirstName != value)
                {
                    Item.FirstName = value;
                    
                }
                // The notification is raised even when the value is unchanged.
                OnPropertyChanged("FirstName");
            }
        }

        public virtual string MiddleName
        {
            get { return Item.MiddleName; }
            set
            {
                if (Item.MiddleName != value)
                {
                    Item.MiddleName = value;
                }
                OnPropertyChanged("MiddleName");
            }
        }

        public virtual string LastName
        {
            get { return Item.LastName; }
            set
            {
                if (Item.LastName != value)
                {
                    Item.LastName = value;
                }
                OnPropertyChanged("LastName");
            }
        }

        /// <summary>
        /// Held on this view model only; it is not read from or written to the person.
        /// </summary>
        public virtual ICollection<Company> Institutions { get; set; }

        public virtual ICollection<EmailLinkViewModel> Emails
        {
            get
            {
                return _emails;
            }
        }

        public virtual ICollection<LinkViewModel> Websites
        {
            get
            {
                return _websites;
            }
        }

        public virtual ICollection<LinkViewModel> Images
        {
            get
            {
                return _images;
            }
        }

        public virtual ICollection<string> PhoneNumbers
        {
            // Returns the person's own collection, so edits through it change the person directly
            // and raise no notification here.
            get { return Item.PhoneNumbers; }
        }

        public virtual ICollection<AddressViewModel> Addresses
        {
            get { return _addresses; }
        }

        /// <summary>
        /// Unlike the name, position and title setters, Comment notifies only when the text
        /// actually changes.
        /// </summary>
        public virtual string Comment
        {
            get { return Item.Comment; }
            set
            {
                if (Item.Comment != value)
                {
                    Item.Comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }

        public virtual string Position
        {
            get { return Item.Position; }
            set
            {
                if (Item.Position != value)
                {
                    Item.Position = value;
                }
                OnPropertyChanged("Position");
            }
        }

        public virtual string Title
        {
            get { return Item.Title; }
            set
            {
                if (Item.Title != value)
                {
                    Item.Title = value;
                }
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Overrides the base getter, which throws, so IsNewItem returns a value here; a person
        /// still holding the default Guid, for example, gives true.
        /// </summary>
        protected override bool IsNewItem
        {
            get
            {
                return Item.Id == Guid.Empty;
            }
        }

        #endregion

        public override void Save()
        {
            VerifyCalledOnUIThread();
            var database = CurrentData.Current.Container.Resolve<IDatabase>();
            // The using disposes the unit of work on both paths, after the rollback when saving
            // fails.
            using (var unitOfWork = database.CreateUnitOfWork())
            {
                try
                {
                    var repository = new PersonRepository(unitOfWork);
                    unitOfWork.BeginTransaction();
                    // The save runs between the explicit begin and commit, so a failure in either
                    // call goes to the rollback below.
                    repository.SaveOrUpdate(Item);
                    unitOfWork.CommitTransaction();
                }
                catch
                {
                    // Rethrowing keeps the original exception for the caller, and no event,
                    // Updated notification or base save follows a failed save.
                    unitOfWork.RollbackTransaction();
                    throw;
                }
            }
            // The person-saved event is published after the commit, outside the try, so a
            // handler that throws does not roll back the committed unit of work.
            EventAggregator.GetEvent<PersonSavedEvent>().Publish(Item);
            // Updated is raised only after a successful save and before the generic saved event.
            OnUpdated(this, EventArgs.Empty);
            // The base save publishes the document-saved event only when this instance is also a
            // catalog item view model; otherwise it does nothing.
            base.Save();
        }

        protected override bool CanSave
        {
            // The save command is enabled only while the domain person reports itself valid.
            get { return Item.IsValid; }
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// The explicit cast requires Person to implement IDataErrorInfo; if it did not, reading
        /// Error would throw InvalidCastException.
        /// </summary>
        public string Error
        {
            get { return ((IDataErrorInfo)Item).Error; }
        }

        public string this[string columnName]
        {
            get
            {
                // The empty-string start is overwritten at once; the result is whatever the person
                // reports for that column, including null.
                string result = string.Empty;
                result = ((IDataErrorInfo) Item)[columnName];
                // Validation is read whenever a bound field is checked, so command enablement is
                // asked to requery each time, letting Save follow validity.
                CommandManager.InvalidateRequerySuggested();
                return result;
            }
        }

        #endregion
    }
}
