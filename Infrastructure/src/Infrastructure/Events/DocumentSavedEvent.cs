/*
 * Event type for the Composite event aggregator whose payload is a catalog item view model.
 */
using Microsoft.Practices.Composite.Events;
using Infrastructure.ViewModels;
using Microsoft.Practices.Composite.Presentation.Events;

namespace Infrastructure.Events
{
    public class DocumentSavedEvent : CompositePresentationEvent<CatalogItemViewModel>
    {
    }
}
