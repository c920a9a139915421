/*
 * Declares three composite presentation events with the same Person payload, told apart only by
 * type, so subscribers choose one by type.
 */
using DataStore.Domain;
using Microsoft.Practices.Composite.Presentation.Events;

namespace Infrastructure.Events {
    public class PersonSavedEvent : CompositePresentationEvent<Person>
    {
    }

    public class PersonDeletedEvent : CompositePresentationEvent<Person>
    {
    }

    public class PersonUpdatedEvent : CompositePresentationEvent<Person>
    {
    }

}
