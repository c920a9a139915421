/*
 * Contract for getting every catalog item as an observable collection.
 */
using System.Collections.ObjectModel;
using Infrastructure.ViewModels;

namespace DocumentListModule.Services
{
    public interface IDocumentListServices
    {
        ObservableCollection<CatalogItemViewModel> GetAllCatalogItems();
    }
}
