/*
 * Input control that turns its title and ISBN text boxes into a new Book; the dialog that hosts it
 * reads the Book property when the user confirms.
 */
using System.Windows;
using System.Windows.Controls;
using DataStore.Domain;
using DataStore.Repositories;

namespace UI
{
    public partial class AddBook : UserControl
    {
        public AddBook()
        {
            InitializeComponent();
        }

        public Book Book
        {
            get
            {
                Book addedBook = new Book();

                addedBook.Title = this.title.Text;

                // Text exactly 10 characters long goes to ISBN10; any other length, including
                // empty, goes to ISBN13.
                if (this.isbn.Text.Length == 10)
                {
                    addedBook.ISBN10 = this.isbn.Text;
                }
                else
                {
                    addedBook.ISBN13 = this.isbn.Text;
                }

                return addedBook;
            }
        }
    }
}
