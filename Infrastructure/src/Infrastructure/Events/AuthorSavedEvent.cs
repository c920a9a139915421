/*
 * Declares publish/subscribe event types: saving carries an Author, while deletion and update
 * carry a Person.
 */
using Microsoft.Practices.Composite.Presentation.Events;

using DataStore.Domain;

namespace Infrastructure.Events
{
    public class AuthorSavedEvent : CompositePresentationEvent<Author> { }

    public class AuthorDeletedEvent : CompositePresentationEvent<Person> { }

    public class AuthorUpdatedEvent : CompositePresentationEvent<Person> { }
}
