using System;
using System.Diagnostics.Contracts;
using DataStore;
using DataStore.Domain;
using DataStore.Repositories;

namespace Infrastructure.ViewModels {
  /// <summary>
  /// Provides a ViewModel around an WebPageLink instance.
  /// </summary>
  public class WebPageLinkViewModel : DataModelSingle<WebPageLink>
  {
    /// <summary>
    /// Initializes a new instance of the WebPageLinkViewModel class.
    /// </summary>
    public WebPageLinkViewModel(WebPageLink link)
      : base(link)
    {
      Initialize(link);
    }

    /// <summary>
    /// Initializes a new instance of the WebPageLinkViewModel class.
    /// </summary>
    public WebPageLinkViewModel(Microsoft.Practices.Composite.Events.IEventAggregator eventAggregator, WebPageLink link)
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
    /// Gets the link for this ViewModel.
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
        // The comparison goes through Equals, so a LinkType that overrides Equals decides what
        // counts as a change.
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
        // An empty Guid marks a link that has never been saved.
        return Item.Id == Guid.Empty;
      }
    }
    /// <summary>
    /// Saves the instance.
    /// </summary>
    public override void Save()
    {
      Contract.Requires(EventAggregator != null);
      var database = CurrentData.Current.Container.Resolve<IDatabase>();
      // The using block disposes the unit of work whether the commit succeeds or the rollback
      // rethrows.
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
          // Rolled back and rethrown, so base.Save is skipped when the save fails.
          unitOfWork.RollbackTransaction();
          throw;
        }
      }
      base.Save();
    }
    
    protected override bool CanSave
    {
      get
      {
        // Always true, so saving is never blocked by the state of the data.
        return true;
      }
    }
  }

}
