/*
 * Declares two event types for a Composite event aggregator, each carrying a CatalogItemViewModel
 * as its payload.
 */
using Infrastructure.ViewModels;
using Microsoft.Practices.Composite.Presentation.Events;

namespace Infrastructure.Events
{
    public class DocumentUpdatedEvent : CompositePresentationEvent<CatalogItemViewModel> { }

    public class DocumentDeletedEvent : CompositePresentationEvent<CatalogItemViewModel> { }
}
