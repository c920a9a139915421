/*
 * Lets the presenter set the list's items and reach the dispatcher for updating the view on its
 * thread.
 */
using System.Collections.ObjectModel;
using System.Windows.Threading;
using Infrastructure.ViewModels;
using Microsoft.Practices.Composite.Events;

namespace DocumentListModule.Views
{
    public interface IDocumentListView
    {
        ObservableCollection<CatalogItemViewModel> Model { get; set; }

        Dispatcher Dispatcher { get; }
    }
}
