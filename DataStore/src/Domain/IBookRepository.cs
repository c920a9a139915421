/*
 * Declares storage and lookup operations for books, along with a settable Path string.
 */
namespace DataStore.Domain
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// Pairs the interface with IBookRepositoryContract, which is where the Code Contracts tools
    /// look for its conditions.
    /// </summary>
    [ContractClass(typeof(IBookRepositoryContract))]
    public interface IBookRepository
    {
        string Path { get; set; }

        void Add(Book book);

        void Update(Book book);

        void Remove(Book book);

        Book GetById(Guid id);

        ICollection<Book> GetByTitle(string title);

        ICollection<Book> GetByAuthor(Person author);

        ICollection<Book> All { get; }
    }
}
