/*
 * Presenter that connects the details view to the event aggregator: each published
 * DocumentSelectedEvent replaces the view's Model with the selected catalog item.
 */
using Infrastructure.ViewModels;
using Infrastructure.Events;
using Microsoft.Practices.Composite.Events;
using Unity;

namespace DocumentDetailsModule.Views
{
  public class DocumentDetailsPresenter: IDocumentDetailsPresenter
  {
    private IUnityContainer _container;
    private readonly IEventAggregator _eventAggregator;

    public IDocumentDetailsView View { get; set; }

    public DocumentDetailsPresenter(IUnityContainer container,IEventAggregator eventAggregator, IDocumentDetailsView view)
    {
      _container = container;
      _eventAggregator = eventAggregator;
      View = view;
      
      // Passing true keeps a strong reference, so the subscription keeps this presenter alive
      // rather than letting it be collected.
      _eventAggregator.GetEvent<DocumentSelectedEvent>().
        Subscribe(DocumentSelectedEventHandler, true);
    }

    private void DocumentSelectedEventHandler(CatalogItemViewModel catalogItemVM)
    {
      View.Model = catalogItemVM;
    }
  }
}
