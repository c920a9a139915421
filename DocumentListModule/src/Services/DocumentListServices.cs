/*
 * Returns the items of a newly built AllCatalogItemsViewModel, so each call gets a new model's
 * collection.
 */
using System.Collections.ObjectModel;
using Infrastructure.ViewModels;

namespace DocumentListModule.Services
{
    public class DocumentListServices : IDocumentListServices
    {
        public ObservableCollection<CatalogItemViewModel> GetAllCatalogItems()
        {
            var model = new AllCatalogItemsViewModel();
            return model.CatalogItems;
        }
    }
}
