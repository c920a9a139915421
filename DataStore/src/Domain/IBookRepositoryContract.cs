/*
 * Contract class that Code Contracts links to IBookRepository through ContractClassFor. Its
 * members are implemented explicitly, so they can be reached only through the interface.
 */
namespace DataStore.Domain
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;

    [ContractClassFor(typeof(IBookRepository))]
    sealed class IBookRepositoryContract : IBookRepository
    {
        /// <summary>
        /// Every member here only returns a default value or does nothing, and none makes Contract
        /// calls, so no conditions are attached to IBookRepository.
        /// </summary>
        string IBookRepository.Path
        {
            get
            {
                return default(string);
            }
            set
            {
            }
        }

        void IBookRepository.Add(Book book)
        {
        }

        void IBookRepository.Update(Book book)
        {
        }

        void IBookRepository.Remove(Book book)
        {
        }

        Book IBookRepository.GetById(Guid id)
        {
            return default(Book);
        }

        ICollection<Book> IBookRepository.GetByTitle(string title)
        {
            return null;
        }

        ICollection<Book> IBookRepository.GetByAuthor(Person author)
        {
            return null;
        }

        ICollection<Book> IBookRepository.All
        {
            get
            {
                return default(ICollection<Book>);
            }
        }
    }
}
