/*
 * Composite event whose payload is a Bookshelf, which holds only a path.
 */
using Microsoft.Practices.Composite.Presentation.Events;

namespace BL.Events {
	public class BookshelfChangedEvenet : CompositePresentationEvent<Bookshelf> {

	}

	public class Bookshelf
	{
		public string Path { get; set; }
	}
}
