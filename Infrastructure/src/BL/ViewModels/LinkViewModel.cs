/*
 * Wraps a Link for display and saving. Each setter compares with the current value and raises
 * PropertyChanged only on a real change. The error members report no errors, so bindings never
 * show validation messages. Save stores the link in one transaction, then calls base.Save.
 */
using System;
using System.ComponentModel;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;
using Microsoft.Practices.Composite.Events;
using BL;

namespace BL.ViewModels
{
	public class LinkViewModel : DataModelSingle<Link>, IDataErrorInfo
	{
		public LinkViewModel(Link link) : base(link)
		{
			Initialize(link);
		}

	    public LinkViewModel(IEventAggregator eventAggregator, Link link) : base(eventAggregator, link)
		{
			Initialize(link);
		}

		/// <summary>
		/// The link parameter is not used here, because the base constructor already holds it as
		/// Item. Only State is set, to Active.
		/// </summary>
		private void Initialize(Link link)
		{
			State = BL.DataModels.ModelState.Active;
		}

		public Link Link { get { return Item; } }

		public virtual Guid Id 
		{
			get { return Item.Id; } 
			set 
			{
				if (Item.Id != value)
				{
					Item.Id = value;
					OnPropertyChanged("Id");
				}
			}
		}
		
		public virtual Uri Uri { 
			get { return Item.Uri; } 
			set 
			{
				// Uri defines equality by value, so assigning an equal Uri object raises no
				// notification.
				if (Item.Uri != value)
				{
					Item.Uri = value;
					OnPropertyChanged("Uri");
				}
			}
		}

		public virtual string Description { 
			get { return Item.Description; } 
			set 
			{
				if (Item.Description != value)
				{
					Item.Description = value; 
					OnPropertyChanged("Description");
				}
			}
		}
		
		public virtual LinkType Location 
		{
			get { return Item.Location; } 
			set 
			{
				if (Item.Location != value)
				{
					Item.Location = value;
					OnPropertyChanged("Location");
				}
			}
		}

		/// <summary>
		/// A link whose Id is Guid.Empty counts as not yet stored.
		/// </summary>
		protected override bool IsNewItem
		{
			get { return Item.Id == Guid.Empty; }
		}

		public override void Save()
		{
			IDatabase database = CurrentData.Current.Container.Resolve<IDatabase>();

			var uow = database.CreateUnitOfWork();
			var repository = new LinkRepository(uow);
			try
			{
				uow.BeginTransaction();
				repository.SaveOrUpdate(Item);
				uow.CommitTransaction();
			}
			catch(Exception)
			{
				uow.RollbackTransaction();
				throw;
			}
			finally
			{
				// Disposes the unit of work on success and on failure. base.Save below runs only
				// when the commit succeeded.
				uow.Dispose();
			}
			base.Save();
		}

		protected override bool CanSave
		{
			get { return true; }
		}

		#region IDataErrorInfo Members

		/// <summary>
		/// Returning null for every column means no property is ever reported as invalid.
		/// </summary>
		public string this[string columnName]
		{
			get { return null; }
		}

		public string Error
		{
			get { return null; }
		}

		#endregion
	}
}
