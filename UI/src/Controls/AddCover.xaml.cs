using System;
using System.Windows;
using System.Windows.Controls;
using DataStore.Domain;
using Infrastructure.Managers;
using Infrastructure.ViewModels;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace UI.Controls
{
    /// <summary>
    /// Interaction logic for AddCover.xaml
    /// </summary>
    public partial class AddCover
    {
        public event EventHandler<CoverAddedEventArgs> CoverAdded;

        private CoverViewModel _cover;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddCover"/> class.
        /// </summary>
        public AddCover()
        {
            InitializeComponent();
            _cover = new CoverViewModel(new Cover());
            DataContext = _cover;
        }

        #region Controls event handlers
        private void AddCover_Click(object sender, RoutedEventArgs e)
        {
            var manager = new CoverManager();
            // The chosen file is moved by the manager, and the cover then points at the returned
            // path.
            string movedFilePath = manager.MoveFile(_cover.Path.Uri);
            _cover.Path.Uri = new Uri(movedFilePath);
            OnCoverAdded(this, new CoverAddedEventArgs(_cover));
            // A fresh view model is bound after each add so the next cover starts empty and the
            // raised one is not edited further.
            _cover = new CoverViewModel(new Cover());
            DataContext = _cover;
        }

        private void FileSelector_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new CommonOpenFileDialog();
            dlg.Filters.Add(new CommonFileDialogFilter("All images", "*.bmp;*.jpg;*.jpeg;*.wmp;*.png;*.tif;*.tiff;*.gif"));
            dlg.Filters.Add(new CommonFileDialogFilter("Bitmap", "*.bmp"));
            dlg.Filters.Add(new CommonFileDialogFilter("GIF", "*.gif"));
            dlg.Filters.Add(new CommonFileDialogFilter("Jpeg", "*.jpg;*.jpeg"));
            dlg.Filters.Add(new CommonFileDialogFilter("PNG", "*.png"));
            dlg.Filters.Add(new CommonFileDialogFilter("TIFF", "*.tif;*.tiff"));
            dlg.Filters.Add(new CommonFileDialogFilter("Windows Media Photo", "wmp"));
            dlg.EnsureFileExists = true;
            if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
            {
                // Reuses the existing link view model when it wraps a Link; otherwise a new one is
                // built.
                var link = (_cover.Path == null || _cover.Path.Link == null) ? new LinkViewModel(new Link()) : _cover.Path;
                link.Uri = new Uri(dlg.FileName);
                link.Location = LinkType.Local;
                // A new link is assigned back; an existing one was changed in place.
                if (_cover.Path == null || _cover.Path.Link == null)
                    _cover.Path = link;
            }
        }
        /// <summary>
        /// The slider snaps to whole ticks 1 to 3, mapped to Small, Medium and Large; any other
        /// value leaves Size unchanged.
        /// </summary>
        private void Size_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // ValueChanged can fire during InitializeComponent, before _cover is assigned.
            if (_cover == null)
                return;
            if (Size.Value == 1)    // Small
            {
                _cover.Size = CoverSize.Small;
            }
            else if (Size.Value == 2) // Medium
            {
                _cover.Size = CoverSize.Medium;
            }
            else if (Size.Value == 3) // Large
            {
                _cover.Size = CoverSize.Large;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Raises the <see cref="E:CoverAdded"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="UI.Controls.CoverAddedEventArgs"/> event arguments.</param>
        public void OnCoverAdded(object sender, CoverAddedEventArgs e)
        {
            if (CoverAdded != null)
                CoverAdded(sender, e);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the type of the cover.
        /// </summary>
        /// <value>The type of the cover.</value>
        public CoverType Type
        {
            // Acts on the current view model, which AddCover_Click replaces after each add.
            get { return _cover.Type; }
            set { _cover.Type = value; }
        }
        #endregion
    }
}
