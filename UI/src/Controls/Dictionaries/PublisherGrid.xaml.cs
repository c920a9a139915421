/*
 * Shows the company list from an AllCompaniesViewModel in the Publishers grid and keeps a chosen
 * company selected by its Id across reloads. The constructor and each UpdateGrid call build a new
 * view model, bind its Companies as Items, and reapply the stored selection when it raises Loaded.
 * Grid selection changes update the stored company and are then passed on to the SelectionChanged
 * delegate.
 */
using System.Collections;
using Infrastructure.Services;
using Infrastructure.ViewModels;
using Unity;
using System.Windows;
using System.Windows.Controls;
using DataStore;
using Infrastructure;

namespace UI.Controls.Dictionaries
{
    public partial class PublisherGrid : UserControl, IDictionaryGrid
    {
        private AllCompaniesViewModel _allCompanies;
        /// <summary>
        /// Null until a handler is assigned, and OnSelectionChanged skips the call then.
        /// </summary>
        public SelectionChangedEventHandler SelectionChanged;

        protected void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged !=null)
                SelectionChanged(sender, e);
        }

        public IEnumerable Items
        {
            // Yields null when DataContext is not an IEnumerable.
            get { return DataContext as IEnumerable; }
            set
            {
                DataContext = value;
                Publishers.ItemsSource = value;
            }
        }

        private CompanyViewModel _selected;

        public PublisherGrid()
        {
            InitializeComponent();
            LoadPublishers();
        }

        private void LoadPublishers()
        {
            _allCompanies = new AllCompaniesViewModel();
            Items = _allCompanies.Companies;
            _allCompanies.Loaded += (b,e) =>
                                    {
                                        SetSelectedItem();
                                    };
        }

        public object Selected
        {
            get { return _selected; }
            set
            {
                // A value that is not a CompanyViewModel stores null, and the grid selection is
                // then left as it is.
                _selected = value as CompanyViewModel;
                SetSelectedItem();
            }
        }

        private void SetSelectedItem()
        {
            if (Selected != null)
            {
                foreach (CompanyViewModel publisher in Publishers.Items)
                {
                    // Matched by Id, so a company set before a reload, say Id 7, finds the row
                    // with Id 7 in the new list; with no break, the last match wins.
                    if (publisher.Id == _selected.Id)
                        Publishers.SelectedItem = publisher;
                }
            }
        }

        public void UpdateGrid(UpdateOperation operation, object item)
        {

            LoadPublishers();
        }

        private void Publishers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection, as when a reload empties the grid, keeps the stored one, so the
            // Loaded handler can restore it.
            _selected = Publishers.SelectedItem as CompanyViewModel ?? _selected;
            // Runs after _selected is updated, so handlers that read Selected see the new company.
            OnSelectionChanged(sender, e);
        }
    }
}
