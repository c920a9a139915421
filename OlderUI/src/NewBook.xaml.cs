/*
 * Modal window for adding one book. Add reads the Book built by the embedded AddBook control and
 * saves it to the shared bookshelf path. It then closes with DialogResult true, which tells
 * MainWindow to refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using BL;
using DataStore.Domain;
using DataStore.Repositories;

namespace UI
{
    public partial class NewBook : Window
    {
        
        public NewBook()
        {
            InitializeComponent();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }

        private void addButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each read of Book builds a new object from the current field values.
                Book bookToSave = this.addBookControl.Book;

                BookRepository repository = new BookRepository(CurrentData.Current.BookshelfPath);
                repository.Add(bookToSave);

                DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                // On any exception the dialog stays open with its input intact, so the user can
                // retry or cancel.
                MessageBox.Show("Failed to save this book. Please try again.", "Save book", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
    }
}
