/*
 * Shows all categories in a grid whose rows carry a Selected flag, and lets callers preset and
 * read which domain categories are selected. The view model is created only outside design mode;
 * when it reports Loaded, the grid is filled and the preset selection applied. Setting
 * SelectedCategories stores the domain collection and marks rows with matching Ids; reading it
 * builds a new list from the flagged rows. Committed row edits are re-raised as SelectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Infrastructure;
using Infrastructure.ViewModels;
using Microsoft.Practices.Composite.Events;
using DataStore.Domain;

namespace UI
{
    /// <summary>
    /// Interaction logic for Category.xaml
    /// </summary>
    public partial class Category : UserControl
    {
        public event EventHandler<System.Windows.Controls.DataGridRowEditEndingEventArgs> SelectionChanged;

        public void OnSelectionChanged(object sender, System.Windows.Controls.DataGridRowEditEndingEventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(sender, e);
            }
        }

        private AllCategoriesViewModel _viewModel;
        private ICollection<DataStore.Domain.Category> _selected = new List<DataStore.Domain.Category>();
        
        public Category()
        {
            InitializeComponent();
            LoadCategoryData();
            
            categoriesGrid.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(categoriesGrid_RowEditEnding);

        }

        void categoriesGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // Cancelled edits raise nothing; only commits are forwarded.
            if (e.EditAction == DataGridEditAction.Commit)
            {
                OnSelectionChanged(sender, e);
            }
        }

        private void LoadCategoryData()
        {
            if (!DesignerProperties.GetIsInDesignMode(Application.Current.MainWindow))
            {
                _viewModel = new AllCategoriesViewModel();
                _viewModel.Loaded += delegate
                                     {
                                         categoriesGrid.ItemsSource =
                                             _viewModel.Categories;
                                         UpdateSelectedItems();
                                     };
            }
        }

        private void UpdateSelectedItems()
        {
            // Before Loaded fires the grid has no items, so a preset applied then marks nothing;
            // the Loaded handler calls this again to catch up.
            if (_selected==null ) return;

            // The collection may be a lazy NHibernate collection, so it is loaded before being
            // enumerated.
            if (!NHibernate.NHibernateUtil.IsInitialized(_selected))
            {
                NHibernate.NHibernateUtil.Initialize(_selected);
            }

            // Rows are only ever set to true here, never cleared: a row marked by an earlier
            // preset stays Selected when a later collection omits it.
            foreach (CategoryViewModel category in categoriesGrid.Items)
            {
                foreach (DataStore.Domain.Category selected in _selected)
                {
                    if (category.Id == selected.Id)
                    {
                        category.Selected = true;
                    }
                }
                
            }
        }

        public IList SelectedCategoriesVM
        {
            // These are the grid's own highlighted rows, independent of the per-row Selected flag
            // that SelectedCategories reads.
            get { return categoriesGrid.SelectedItems; }
        }

        public ICollection<DataStore.Domain.Category> SelectedCategories
        {
            get
            {
                // Each read returns a fresh list built from the rows, not the stored collection;
                // for example, five rows with two flagged give a two-item list.
                var categories = new List<DataStore.Domain.Category>();
                
                foreach (CategoryViewModel category in categoriesGrid.Items)
                {
                    if (category.Selected)
                    {
                        categories.Add(category.Category);
                    }
                }
                return categories;
            }
            set
            {
                _selected = value;
                UpdateSelectedItems();
            }
        }
    }
}
