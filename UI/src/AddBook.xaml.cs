/*
 * Builds a control for entering a new catalog item. Outside design mode it fills the format picker
 * from the bookshelf's repository and binds a fresh view model. Reading Book copies the chosen
 * categories and comment into that view model and returns its item.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BL.ViewModels;
using BL;
using System.ComponentModel;
using DataStore.Domain;
using DataStore.Repositories;

namespace UI
{
    /// <summary>
    /// Interaction logic for AddBook.xaml
    /// </summary>
    public partial class AddBook : UserControl
    {
        /// <summary>
        /// Add book - control for adding a new book
        /// </summary>
        public AddBook()
        {


            InitializeComponent();
            SetPublishingFormatList();

            // In the designer no bookshelf data exists, so the view model is created only at
            // runtime; Book then relies on _book being set.
            if (!DesignerProperties.GetIsInDesignMode(Application.Current.MainWindow))
            {
                _book = new CatalogItemViewModel(new DataStore.Domain.CatalogItem());
                DataContext = _book;
            }

        }

        private void SetPublishingFormatList()
        {
            if (!DesignerProperties.GetIsInDesignMode(Application.Current.MainWindow))
            {
                PublishingFormatRepository repo = new PublishingFormatRepository(CurrentData.Current.BookshelfPath);
                // "as" gives null if All is not a List of formats, leaving the picker empty.
                var pubFormats = repo.All as List<PublishingFormat>;
                this.format.ItemsSource = pubFormats; 
            } 
        }

        /// <summary>
        /// Gets the book.
        /// </summary>
        /// <value>The book.</value>
        public DataStore.Domain.CatalogItem Book
        {
            get
            {
                // Each read overwrites the categories with the current selection, so the getter
                // has side effects.
                _book.Categories = CategoryList.SelectedCategories;

                // An empty comment is stored as null rather than as an empty string.
                if (string.IsNullOrEmpty(Comment.Document))
                {
                    _book.Comment = null;
                }
                else
                {
                    _book.Comment = Comment.Document;
                } 

                return _book.CatalogItem;
            }
       
        }

        private CatalogItemViewModel _book;
    }
}
