/*
 * Distinct event-aggregator event type, also carrying a CatalogItemViewModel payload.
 */
using BL.ViewModels;
using Microsoft.Practices.Composite.Presentation.Events;

namespace BL.Events
{
    public class DocumentUpdatedEvent : CompositePresentationEvent<CatalogItemViewModel>
    {
    }
}
