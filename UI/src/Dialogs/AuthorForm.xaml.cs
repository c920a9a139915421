/*
 * A window for editing one author. The Author setter binds the view model and points the OK
 * button's command at its SaveCommand, and the OK and cancel handlers set DialogResult and close.
 */
using System.Windows;
using System.Windows.Controls;
using Infrastructure;
using Infrastructure.ViewModels;

namespace UI.Dialogs
{
	/// <summary>
	/// Interaction logic for AuthorForm.xaml
	/// </summary>
	public partial class AuthorForm : Window
	{
		private AuthorViewModel _author;

		public AuthorViewModel Author
		{
			get { return _author; }
			set
			{
				_author = value;
				DataContext = _author;
				okCancel.OkButton.Command = _author.SaveCommand;
			}
		}

		public AuthorForm()
		{
			InitializeComponent();
			Author = new AuthorViewModel(new DataStore.Domain.Author());
		}
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			Author.Emails.Add(new EmailLinkViewModel(new DataStore.Domain.EmailLink()));
			// The new email was appended, so its row index is Count - 1; its first cell is opened
			// for editing.
			var row = Emails.GetRow(Author.Emails.Count - 1);
			var cell = Emails.GetCell(row, 0);
			Emails.UnselectAll();
			Emails.EditCell(cell);
		}

		private void okCancel_CancelClicked(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

		private void okCancel_OkClicked(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}
	}
}
