/*
 * Wraps a Language domain object for binding, forwarding Id, Name and Country to the item and
 * raising PropertyChanged for each, and marks itself Active at construction.
 */
using System;
using System.Diagnostics.Contracts;
using Microsoft.Practices.Composite.Events;
using System.ComponentModel;
using DataStore;
using DataStore.Domain;

namespace BL.ViewModels {
	public partial class LanguageViewModel : DataModelSingle<Language>, IDataErrorInfo {

		#region initialization
		public LanguageViewModel(IEventAggregator eventAggregator, Language language) : 
			base(eventAggregator, language) { 
			
			State = DataModels.ModelState.Active;
		}

		#endregion initialization

		public Language Language {
			get { return Item; }
		}

		public virtual Guid Id {
			get { return Item.Id; }
			// Id notifies on every assignment, while Name and Country notify only when the value
			// differs.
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

		public virtual Country Country {
			get { return Item.Country; }
			set {
				if (Item.Country != value) {
					Item.Country = value;
					OnPropertyChanged("Country");
				}
			}
		}

		public override string ToString() {
			Contract.Ensures(Contract.Result<string>() != null);
			// Displays as the language Name, so a Language named English shows as English.
			var result = Name;
			return result;
		}
	}
}
