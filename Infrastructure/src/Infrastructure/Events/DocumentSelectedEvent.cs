/*
 * A second event aggregator event type, also carrying a catalog item view model as its payload.
 */
using Microsoft.Practices.Composite.Presentation.Events;
using Infrastructure.ViewModels;

namespace Infrastructure.Events
{
    public class DocumentSelectedEvent : CompositePresentationEvent<CatalogItemViewModel>
    {
    }
}
