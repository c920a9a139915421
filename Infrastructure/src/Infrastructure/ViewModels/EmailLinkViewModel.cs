using System;
using System.Diagnostics.Contracts;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;

namespace Infrastructure.ViewModels {
  /// <summary>
  /// Provides a ViewModel around an EmailLink instance.
  /// </summary>
  public class EmailLinkViewModel : DataModelSingle<EmailLink>
  {
    /// <summary>
    /// Initializes a new instance of the EmailLinkViewModel class.
    /// </summary>
    public EmailLinkViewModel(EmailLink link)
      : base(link)
    {
      Initialize(link);
    }

    /// <summary>
    /// Initializes a new instance of the EmailLinkViewModel class.
    /// </summary>
    public EmailLinkViewModel(Microsoft.Practices.Composite.Events.IEventAggregator eventAggregator, EmailLink link)
      : base(eventAggregator, link)
    {
      Initialize(link);
    }

    /// <summary>
    /// Initializes the viewmodel.
    /// </summary>
    /// <param name="link">The link to use.</param>
    private void Initialize(Link link)
    {
      State = ModelState.Active;
    }
		
		/// <summary>
    /// Gets the Link for this ViewModel.
    /// </summary>
    public Link Link
    {
      get
      {
        return Item;
      }
    }
		
    /// <summary>
    /// Gets or sets the Id.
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
    /// <summary>
    /// Gets or sets the Uri.
    /// </summary>
    public virtual Uri Uri
    {
      get
      {
        return Item.Uri;
      }
      set
      {
        if (Item.Uri != value)
        {
          Item.Uri = value;
          OnPropertyChanged("Uri");
        }
      }
    }
    /// <summary>
    /// Gets or sets the Description.
    /// </summary>
    public virtual String Description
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
    /// <summary>
    /// Gets or sets the Location.
    /// </summary>
    public virtual LinkType Location
    {
      get
      {
        return Item.Location;
      }
      set
      {
        // Equals is used instead of != so that the comparison goes through the Equals override of
        // the LinkType.
        if (!Item.Location.Equals(value))
        {
          Item.Location = value;
          OnPropertyChanged("Location");
        }
      }
    }
    protected override bool IsNewItem
    {
      get
      {
        // An empty Guid means the link has not been stored yet, so the item counts as new.
        return Item.Id == Guid.Empty;
      }
    }
    /// <summary>
    /// Saves the instance.
    /// </summary>
    public override void Save()
    {
      Contract.Requires(EventAggregator != null);
      // The save runs in its own unit of work, and the using block disposes it whether the commit
      // succeeds or the exception is rethrown.
      var database = CurrentData.Current.Container.Resolve<IDatabase>();
      using (var unitOfWork = database.CreateUnitOfWork())
      {
        try
        {
          IRepository<Link> repository = new LinkRepository(unitOfWork);
          unitOfWork.BeginTransaction();
          repository.SaveOrUpdate(Item);
          unitOfWork.CommitTransaction();
        }
        catch (Exception)
        {
          // A failed save is rolled back and the exception rethrown, so base.Save is reached only
          // after a successful commit.
          unitOfWork.RollbackTransaction();
          throw;
        }
      }
      // Runs only after the commit has succeeded.
      base.Save();
    }
    
    protected override bool CanSave
    {
      get
      {
        return true;
      }
    }
		
		/// <summary>
		/// Skips the seven characters of the "mailto:" prefix that the setter adds. A Uri not built
		/// by the setter may not have that prefix, so its first seven characters are cut off
		/// anyway.
		/// </summary>
		public string EmailAddress
		{
			get
			{
				if (Uri!=null)
					return Uri.ToString().Substring(7);
				return string.Empty;
			}
			set
			{
				// An empty or null value still gives "mailto:", and a value that does not form a
				// valid Uri makes the Uri constructor throw.
				Uri = new Uri(string.Format("mailto:{0}",value));
			}
		}
  }

}
