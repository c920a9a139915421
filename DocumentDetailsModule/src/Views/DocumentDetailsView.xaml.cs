/*
 * Details view whose content is a XAML page loaded at construction, with the current view model
 * held in DataContext so that the page's bindings show the selected item.
 */
using Microsoft.Practices.Composite.Events;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Infrastructure.Helpers;
using Infrastructure.ViewModels;
using System.Windows.Markup;


namespace DocumentDetailsModule.Views
{
  public partial class DocumentDetailsView : UserControl, IDocumentDetailsView
  {
    private readonly IEventAggregator _eventAggregator;
    public Dispatcher Dispatcher { get { return _dispatcher; } }
    private readonly DependencyObject _detailsPage;
    private readonly Dispatcher _dispatcher;

    /// <summary>
    /// The getter returns null when DataContext is unset or is not a CatalogItemViewModel.
    /// </summary>
    public CatalogItemViewModel Model
    {
      get { return DataContext as CatalogItemViewModel; }
      set { this.DataContext = value; }
    }

    public DocumentDetailsView(IEventAggregator eventAggregator)
    {
      InitializeComponent();
      _eventAggregator = eventAggregator;
      // Captures the dispatcher of the thread that constructs the view.
      _dispatcher = Dispatcher.CurrentDispatcher;
      _detailsPage = XamlHelper.Load("Xaml/CatalogItemInformation.xaml");
      // Replaces whatever content InitializeComponent set with the loaded page.
      this.Content = _detailsPage;
    }
  }
}
