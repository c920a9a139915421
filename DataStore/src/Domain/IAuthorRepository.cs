/*
 * Declares storage and lookup operations for authors, along with a settable Path string.
 */
namespace DataStore.Domain
{
    using System;
    using System.Collections.Generic;

    public interface IAuthorRepository
    {
        string Path { get; set; }

        /// <summary>
        /// Add, Update, Remove and GetById work with Person, while GetByName, GetBooks and All
        /// return Author objects.
        /// </summary>
        void Add(Person author);

        void Update(Person author);

        void Remove(Person author);

        Person GetById(Guid id);

        ICollection<Author> GetByName(string name);

        ICollection<Book> GetBooks(Author author);

        ICollection<Author> All { get; }
    }
}
