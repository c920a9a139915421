/*
 * Lets a new author be entered inline by binding a blank author view model and raising Saved when
 * that model reports an update. Add, cancel and the details dialog each raise AddClicked or
 * CancelClicked, then swap in a fresh blank model.
 */
using System;
using System.Windows;
using Infrastructure.ViewModels;
using UI.Dialogs;

namespace UI.Controls
{
	/// <summary>
	/// Interaction logic for AddAuthor.xaml
	/// </summary>
	public partial class AddAuthor
	{
		private AuthorViewModel _author;

		public AuthorViewModel Author
		{
			get { return _author; }
		}

		public AddAuthor()
		{
			InitializeComponent();
			InitViewModel();
		}

		private void InitViewModel()
		{
			_author = new AuthorViewModel(new DataStore.Domain.Author());
			// Each model created here gets its own handler, which reports Saved with this control
			// as sender.
			_author.Updated += (b, e) => OnSaved(this, EventArgs.Empty);
			DataContext = _author;
		}

		#region Event Saved

		public event EventHandler<EventArgs> Saved;

		protected virtual void OnSaved(object sender, EventArgs e)
		{
			if (Saved != null)
			{
				Saved(sender, e);
			}
		}
		#endregion

		#region event AddClicked
		public event EventHandler<EventArgs> AddClicked;

		protected virtual void OnAddClicked(object sender, EventArgs e)
		{
			if (AddClicked != null)
			{
				AddClicked(sender, e);
			}
		}
		private void addCancel_AddClicked(object sender, RoutedEventArgs e)
		{
			OnAddClicked(this, EventArgs.Empty);
			// AddClicked fires before the save runs, and the new model created next clears the
			// form.
			_author.SaveCommand.Execute(null);
			InitViewModel();
		}
		#endregion

		#region event CancelClicked
		public event EventHandler<EventArgs> CancelClicked;

		protected virtual void OnCancelClicked(object sender, EventArgs e)
		{
			if (CancelClicked != null)
			{
				CancelClicked(sender, e);
			}
		}

		private void addCancel_CancelClicked(object sender, RoutedEventArgs e)
		{
			OnCancelClicked(this, EventArgs.Empty);
			InitViewModel();
		}
		#endregion

		private void Details_Click(object sender, RoutedEventArgs e)
		{
			OnCancelClicked(this, EventArgs.Empty);
			var dlg = new AuthorForm();
			// A null dialog result counts as not confirmed; a confirmed dialog's model is shown
			// and AddClicked raised before the reset below replaces it.
			if(dlg.ShowDialog() ?? false)
			{
				_author = dlg.Author;
				DataContext = _author;
				OnAddClicked(this, EventArgs.Empty);
			}
			InitViewModel();
		}
    }
}
