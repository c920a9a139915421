/*
 * Composite event whose payload is a CatalogItemViewModel, published and received through the
 * event aggregator.
 */
using Microsoft.Practices.Composite.Presentation.Events;
using BL.ViewModels;

namespace BL.Events
{
    public class DocumentSelectedEvent : CompositePresentationEvent<CatalogItemViewModel>
    {
    }
}
