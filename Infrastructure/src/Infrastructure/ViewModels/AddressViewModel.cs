/*
 * A view model over one Address held as Item by DataModelSingle. Each property reads the value
 * from Item and writes it back to Item. PropertyChanged is raised only when the new value differs
 * from the old one, so setting City to the same string twice gives one notification, not two.
 * Validation is delegated to Item through IDataErrorInfo. The indexer also makes WPF re-query
 * command availability, so commands bound alongside the form are re-evaluated as the user types.
 * All properties are virtual.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Infrastructure.Events;
using Microsoft.Practices.Composite.Events;

namespace Infrastructure.ViewModels
{
    public class AddressViewModel : DataModelSingle<Address>, IDataErrorInfo
    {
        /// <summary>
        /// Omits the event aggregator, so anything in the base class that publishes events gets
        /// none from this path.
        /// </summary>
        public AddressViewModel(Address address)
            : base(address)
        {
        }

        public AddressViewModel(IEventAggregator eventAggregator, Address address)
            : base(eventAggregator, address)
        {
        }

        /// <summary>
        /// This setter and the ones below compare with !=, which for strings is ordinal value
        /// equality, so a change in case alone counts as a change.
        /// </summary>
        public virtual Guid Id
        {
            get
            {
                return Item.Id;
            }
            set
            {
                if (Item.Id != value)
                {
                    Item.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public virtual string Description
        {
            get
            {
                return Item.Description;
            }
            set
            {
                if (Item.Description != value)
                {
                    Item.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        public virtual string Street
        {
            get
            {
                return Item.Street;
            }
            set
            {
                if (Item.Street != value)
                {
                    Item.Street = value;
                    OnPropertyChanged("Street");
                }
            }
        }

        public virtual string District
        {
            get
            {
                return Item.District;
            }
            set
            {
                if (Item.District != value)
                {
                    Item.District = value;
                    OnPropertyChanged("District");
                }
            }
        }

        public virtual string City
        {
            get
            {
                return Item.City;
            }
            set
            {
                if (Item.City != value)
                {
                    Item.City = value;
                    OnPropertyChanged("City");
                }
            }
        }

        public virtual string County
        {
            get
            {
                return Item.County;
            }
            set
            {
                if (Item.County != value)
                {
                    Item.County = value;
                    OnPropertyChanged("County");
                }
            }
        }

        public virtual string PostalCode
        {
            get
            {
                return Item.PostalCode;
            }
            set
            {
                if (Item.PostalCode != value)
                {
                    Item.PostalCode = value;
                    OnPropertyChanged("PostalCode");
                }
            }
        }

        public virtual string Complements
        {
            get
            {
                return Item.Complements;
            }
            set
            {
                if (Item.Complements != value)
                {
                    Item.Complements = value;
                    OnPropertyChanged("Complements");
                }
            }
        }

        public virtual string Neighbourhood
        {
            get
            {
                return Item.Neighbourhood;
            }
            set
            {
                if (Item.Neighbourhood != value)
                {
                    Item.Neighbourhood = value;
                    OnPropertyChanged("Neighbourhood");
                }
            }
        }

        public virtual string Municipality
        {
            get
            {
                return Item.Municipality;
            }
            set
            {
                if (Item.Municipality != value)
                {
                    Item.Municipality = value;
                    OnPropertyChanged("Municipality");
                }
            }
        }

        public virtual string State
        {
            get
            {
                return Item.State;
            }
            set
            {
                if (Item.State != value)
                {
                    Item.State = value;
                    OnPropertyChanged("State");
                }
            }
        }

        public virtual string Apartment
        {
            get
            {
                return Item.Apartment;
            }
            set
            {
                if (Item.Apartment != value)
                {
                    Item.Apartment = value;
                    OnPropertyChanged("Apartment");
                }
            }
        }

        /// <summary>
        /// Country is compared with the Country type's != operator, which means reference equality
        /// unless that type overloads it.
        /// </summary>
        public virtual Country Country
        {
            get
            {
                return Item.Country;
            }
            set
            {
                if (Item.Country != value)
                {
                    Item.Country = value;
                    OnPropertyChanged("Country");
                }
            }
        }

        /// <summary>
        /// Item is cast to IDataErrorInfo, so Address must implement that interface. Otherwise the
        /// cast yields null and the access throws.
        /// </summary>
        public string Error
        {
            get { return (Item as IDataErrorInfo).Error; }
        }

        /// <summary>
        /// WPF binding validation calls this once per bound column name. An empty string from Item
        /// means that column is valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                result = (Item as IDataErrorInfo)[columnName];
                // Asks WPF to raise CanExecuteChanged for all commands, so buttons such as save
                // re-check their state after each validated input.
                CommandManager.InvalidateRequerySuggested(); // Everytime this is called that indicates user input... So mark command manager.
                return result;
            }
        }
    }
}
