/*
 * Shows catalog items in a data grid and publishes the selected item as a DocumentSelectedEvent
 * each time the grid's selection changes.
 */
using System.Windows.Controls;
using System.Windows.Threading;
using Infrastructure.Events;
using Infrastructure.ViewModels;
using Microsoft.Practices.Composite.Events;
namespace DocumentListModule.Views
{
    public partial class DocumentListView : UserControl, IDocumentListView
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Hides the inherited property and returns the dispatcher captured on the constructing
        /// thread; the presenter posts its view updates through it.
        /// </summary>
        public Dispatcher Dispatcher
        {
            get { return dispatcher; }
        }
        private readonly Dispatcher dispatcher;

        public System.Collections.ObjectModel.ObservableCollection<CatalogItemViewModel> Model
        { 
            // Gives null when DataContext is not an observable collection of catalog items.
            get { return DataContext as System.Collections.ObjectModel.ObservableCollection<CatalogItemViewModel>; }
            set 
            {
                DataContext = value;
                booksDataGrid.ItemsSource = value;    
            }
         }

        public DocumentListView(IEventAggregator eventAggregator)
        {
            InitializeComponent();
            dispatcher = Dispatcher.CurrentDispatcher;
            _eventAggregator = eventAggregator;
        }

        private void booksDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Item is null when the selection is cleared or is of another type, and the null is
            // still published.
            var item = (booksDataGrid.SelectedItem as CatalogItemViewModel);
            _eventAggregator.GetEvent<DocumentSelectedEvent>().Publish(item);
        }

    }
}
