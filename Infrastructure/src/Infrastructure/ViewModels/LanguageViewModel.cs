using System;
using System.Diagnostics.Contracts;
using DataStore.Domain;
using Microsoft.Practices.Composite.Events;

namespace Infrastructure.ViewModels {
  /// <summary>
  /// Provides a ViewModel around an Language instance.
  /// </summary>
  public class LanguageViewModel : DataModelSingle<Language>
  {
    /// <summary>
    /// Initializes a new instance of the LanguageViewModel class.
    /// </summary>
    public LanguageViewModel(IEventAggregator eventAggregator, Language language)
      : base(eventAggregator, language)
    {
      // The Language is active as soon as the view model is built, with nothing to load.
      State = ModelState.Active;
    }
		
		/// <summary>
    /// Gets the DataStore.Domain.Language for this ViewModel.
    /// </summary>
    public Language Language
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
      // Unlike the other setters, this always raises PropertyChanged, even when the value is the
      // same.
      set
      {
        Item.Id = value;
        OnPropertyChanged("Id");
      }
    }
    /// <summary>
    /// Gets or sets the Name.
    /// </summary>
    public virtual String Name
    {
      get
      {
        return Item.Name;
      }
      set
      {
        if (Item.Name != value)
        {
          Item.Name = value;
          OnPropertyChanged("Name");
        }
      }
    }
    /// <summary>
    /// Gets or sets the Country.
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
    /// Gets a string representation of the instance.
    /// </summary>
    /// <returns>A string representation of the instance.</returns>
    public override string ToString()
    {
      string name = Name;
      // The contract promises a non-null result, but Name can be null. Under runtime contract
      // checking that would fail here.
      Contract.Ensures(Contract.Result<String>()!=null);
      return name;
    }
  }
}
