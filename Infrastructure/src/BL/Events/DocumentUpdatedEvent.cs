/*
 * An event type carried by the event aggregator, with a CatalogItemViewModel as payload.
 */
using BL.ViewModels;
using Microsoft.Practices.Composite.Presentation.Events;

namespace BL.Events {
  public class DocumentUpdatedEvent : CompositePresentationEvent<CatalogItemViewModel> { }
}
