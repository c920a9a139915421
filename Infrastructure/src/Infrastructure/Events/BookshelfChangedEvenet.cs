/*
 * Declares a composite presentation event whose payload is a Bookshelf holding one path.
 */
using Microsoft.Practices.Composite.Presentation.Events;

namespace Infrastructure.Events
{
    public class BookshelfChangedEvenet : CompositePresentationEvent<Bookshelf>
    {
    }

    public class Bookshelf
    {
        public string Path { get; set; }
    }
}
