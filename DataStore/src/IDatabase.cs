/*
 * Declares how callers reach the bookshelf and application-settings databases: NHibernate session
 * factories and sessions, file paths, schema export, switching databases, building empty databases
 * and creating units of work. Most operations come as overload families that differ only in
 * whether a path or a reinit flag is passed.
 */
namespace DataStore
{
    using System.Diagnostics.Contracts;
    using NHibernate;
    using NHibernate.Cfg;

    /// <summary>
    /// Binds IDatabaseContract as the Code Contracts class, so its conditions apply to every
    /// implementation of this interface.
    /// </summary>
    [ContractClass(typeof(DataStore.IDatabaseContract))]
    public interface IDatabase
    {
        string Path { get; set; }

        string EmptyDatabasePath { get; }

        void Reset();

        ISessionFactory AppSettingsFactory(bool reinit);

        ISessionFactory AppSettingsFactory();

        string ApplicationSettingsPath { get; }

        ISessionFactory BookshelfFactory(string path, bool reinit);

        ISessionFactory BookshelfFactory(string path);

        ISessionFactory BookshelfFactory();

        void OpenBookshelf(string path, bool reinit);

        void OpenBookshelf(string path);

        void OpenBookshelf();

        ISession OpenAppSettings(bool reinit);

        ISession OpenAppSettings();

        string GetApplicationSettingsPath();

        Configuration GetApplicationConfiguration(string applicationDataPath);

        string GetApplicationDataPath();

        void ExportSchema(Configuration configuration, ISession session);

        void ChangeDatabase(string path);

        void ChangeDatabase(string path, bool reinit);

        UnitOfWork CreateUnitOfWork();

        void GenerateEmptyDatabase();

        void CreateEmptyDatabase();
    }
}
