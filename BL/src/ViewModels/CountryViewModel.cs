/*
 * Wraps a Country domain object for binding: each property reads and writes the wrapped item and
 * raises PropertyChanged under its own name. State is set to Active at construction.
 */
using System;
using System.Diagnostics.Contracts;
using Microsoft.Practices.Composite.Events;
using System.ComponentModel;
using DataStore.Domain;
using DataStore;

namespace BL.ViewModels {
	public partial class CountryViewModel : DataModelSingle<Country>, IDataErrorInfo {

		#region initialization
		public CountryViewModel(IEventAggregator eventAggregator, Country country) : 
			base(eventAggregator, country) { 
			
			State = DataModels.ModelState.Active;
		}
		#endregion initialization

		public Country Country {
			get { return Item; }
		}

		public virtual Guid Id {
			get { return Item.Id; }
			// Unlike the other setters, Id raises PropertyChanged even when the value is
			// unchanged.
			set {
				Item.Id = value;
				OnPropertyChanged("Id");
			}
		}

		public virtual string Name {
			get { return Item.Name; }
			set {
				if (Item.Name != value) {
					Item.Name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		public virtual Language Language {
			get { return Item.Language; }
			set {
				if (Item.Language != value) {
					Item.Language = value;
					OnPropertyChanged("Language");
				}
			}
		}

		public virtual Link Flag {
			get { return Item.Flag; }
			set {
				if (Item.Flag != value) {
					Item.Flag = value;
					OnPropertyChanged("Flag");
				}
			}
		}

		public override string ToString() {
			Contract.Ensures(Contract.Result<string>() != null);
			// The text is simply the Name, so a country whose Name is France displays as France.
			var result = Name;
			return result;
		}
	}
}
