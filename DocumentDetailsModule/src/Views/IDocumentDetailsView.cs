/*
 * View contract: a dispatcher for thread access and the catalog item view model it displays.
 */
using System.Windows.Threading;
using Infrastructure.ViewModels;

namespace DocumentDetailsModule.Views
{
  public interface IDocumentDetailsView
  {
    Dispatcher Dispatcher { get; }
    CatalogItemViewModel Model { get; set; }
  }
}
