/*
 * Manages NHibernate session factories for two kinds of database files: a settings database in the
 * user's application data folder and bookshelf databases at paths the caller chooses.
 * ChangeDatabase sets Path and opens a bookshelf. Each bookshelf factory is built once per path
 * string and kept in a static cache that every instance shares, and CreateUnitOfWork opens
 * sessions from the factory cached for Path. A new bookshelf file is made by copying a template
 * database. The template is generated on first need by pointing Path at it, exporting the schema
 * and seeding default data from embedded XML. All factories are built from one cached
 * Configuration, and Reset disposes the factories so they are rebuilt on next use.
 */
using System.Data;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Xml;
using DataStore.Domain;
using DataStore.Repositories;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Linq;
using NHibernate.Tool.hbm2ddl;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Serialization;
using log4net;

namespace DataStore
{
    public partial class Database : IDatabase
    {
        #region Public Properties

        /// <summary>
        /// Location of the template database that new bookshelves are copied from; it lives in the
        /// application data folder, not beside the bookshelf.
        /// </summary>
        public string EmptyDatabasePath
        {
            get {
                return System.IO.Path.Combine(GetApplicationDataPath(), EmptyDatabaseName);
            }
        }

        /// <summary>
        /// Names the same file as the settings connection string; AppSettingsFactory only uses it
        /// to test whether the settings database exists yet.
        /// </summary>
        public string ApplicationSettingsPath
        {
            get {
                return System.IO.Path.Combine(GetApplicationDataPath(), SettingsFile);
            }
        }

        /// <summary>
        /// Path of the current bookshelf and the key CreateUnitOfWork looks up in the factory
        /// cache; assigning it opens nothing, only ChangeDatabase does that.
        /// </summary>
        public virtual string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        #endregion

        #region Constructors

        public Database()
        {
        }

        #endregion

        #region Public Methods
        #region Path methods

        public void ChangeDatabase(string path) {
            Contract.Ensures(!string.IsNullOrEmpty(path));

            ChangeDatabase(path, false);
        }

        /// <summary>
        /// Path is set first because CreateEmptyDatabase works on Path rather than on its argument,
        /// so the new bookshelf is the one it targets. With reinit true the cached factory for the
        /// path is rebuilt and the template is copied to it again; an empty path is stored but
        /// opens nothing.
        /// </summary>
        public virtual void ChangeDatabase(string path, bool reinit) {
            Contract.Ensures(!string.IsNullOrEmpty(path));

            Path = path;

            // Always make sure a bookshelf is open
            if( !string.IsNullOrEmpty( Path )) {
                OpenBookshelf( Path, reinit );
            }
        }
        
        public virtual UnitOfWork CreateUnitOfWork()
        {
            Contract.Requires(!string.IsNullOrEmpty(Path), "Database path is null");
            Contract.Ensures(Contract.Result<UnitOfWork>().Session != null);
            Contract.Ensures(Contract.Result<UnitOfWork>().Session.IsOpen);
            Contract.Ensures(Contract.Result<UnitOfWork>().Session.IsConnected);

            // Throws KeyNotFoundException when no factory was opened for Path, so ChangeDatabase
            // or OpenBookshelf must have run for this exact path string first; each call opens a
            // new session for the returned unit of work.
            ISession session = _bookshelfSessionFactory[Path].OpenSession();
            return new UnitOfWork(session);
        }

        #endregion

        /// <summary>
        /// Disposes every cached bookshelf factory and starts a new cache, so the next open for any
        /// path builds a new factory. The settings factory is disposed and dropped too.
        /// </summary>
        public void Reset()
        {
            // Lockable is static, so resets from different instances take the same lock; the
            // cached Configuration is kept, so rebuilt factories reuse it.
            lock (Lockable)
            {
                if (_configurationSessionFactory != null)
                    _configurationSessionFactory.Dispose();
                _configurationSessionFactory = null;
                foreach( var factory in _bookshelfSessionFactory.Values ) {
                    factory.Dispose();
                }
                _bookshelfSessionFactory = new Dictionary<string, ISessionFactory>();
                Log.Debug("Database proxy reset");
            }
        }
        #endregion

        #region Protected Methods

        #region Session Factories

        /// <summary>
        /// Builds the settings factory on the first call or when reinit is true; otherwise returns
        /// the static factory that all instances share.
        /// </summary>
        public ISessionFactory AppSettingsFactory(bool reinit)
        {
            if (_configurationSessionFactory == null || reinit) {
                string settings = ApplicationSettingsPath;

                #region Ensure path exists

                if (!Directory.Exists(GetApplicationDataPath())) {
                    Directory.CreateDirectory(GetApplicationDataPath());
                }

                #endregion

                // GetApplicationConfiguration returns one shared Configuration, so the connection
                // string is set right before building, replacing whatever a previous caller left
                // on it.
                Configuration configuration = GetApplicationConfiguration(GetApplicationDataPath());
                configuration.SetProperty(ConnectionStringProperty, GetApplicationSettingsPath());

                // SchemaExport with export on creates the tables; on reinit this runs even when
                // the file already exists, replacing the existing tables.
                if (!File.Exists(settings) || reinit) {
                    new SchemaExport(configuration).Execute(false, true, false);
                }
                if (_configurationSessionFactory != null)
                    _configurationSessionFactory.Dispose();
                _configurationSessionFactory = configuration.BuildSessionFactory();
            }

            return _configurationSessionFactory;
        }

        public ISessionFactory AppSettingsFactory()
        {
            return AppSettingsFactory(false);
        }

        /// <summary>
        /// The cache key is the path string exactly as passed, so two spellings of one file get two
        /// factories. CreateEmptyDatabase copies to this.Path, not to path, so Path must already
        /// equal path, as ChangeDatabase ensures.
        /// </summary>
        public ISessionFactory BookshelfFactory(string path, bool reinit)
        {
            Contract.Requires(!string.IsNullOrEmpty(path));
            Contract.Requires(!string.IsNullOrEmpty(System.IO.Path.GetFileName(path)) || path == ":memory:");

            if (!_bookshelfSessionFactory.Keys.Contains(path) || reinit)
            {
                Log.Debug(string.Format(CultureInfo.InvariantCulture, "Bookshelf path: {0}", path));
                Configuration configuration = GetApplicationConfiguration(path);
                configuration.SetProperty(ConnectionStringProperty, GetBookshelfPath(path));
                // The factory is stored before CreateEmptyDatabase runs, because template
                // generation goes back through ChangeDatabase and must find factories in the
                // cache. A factory it replaces on reinit is disposed first.
                if (_bookshelfSessionFactory.ContainsKey(path))
                    _bookshelfSessionFactory[path].Dispose();
                _bookshelfSessionFactory[path] = configuration.BuildSessionFactory();

                // Example: the first open of a new path finds no file, caches the new factory and
                // copies the template to Path; a second call with the same path returns the cached
                // factory at once.
                if (!File.Exists(path) || reinit)
                {
                    CreateEmptyDatabase();
                }
            }
            return _bookshelfSessionFactory[path];
        }

        public ISessionFactory BookshelfFactory(string path)
        {
            Contract.Requires(!string.IsNullOrEmpty(path));
            Contract.Requires(!string.IsNullOrEmpty(System.IO.Path.GetFileName(path)) || path == ":memory:");

            return BookshelfFactory(path, false);
        }

        
        public ISessionFactory BookshelfFactory()
        {
            Contract.Requires(!string.IsNullOrEmpty(this.Path));
            Contract.Requires(this.Path == ":memory:" || !string.IsNullOrEmpty(System.IO.Path.GetFileName(this.Path)));

            // Relies on the current Path, so ChangeDatabase or a Path assignment must come first.
            return BookshelfFactory(Path, false);
        }

        /// <summary>
        /// The factory is fetched and discarded; the call matters for filling the cache and, for a
        /// new file, creating the bookshelf.
        /// </summary>
        public void OpenBookshelf(string path, bool reinit)
        {
            Contract.Requires(!string.IsNullOrEmpty(path));
            Contract.Requires(!string.IsNullOrEmpty(System.IO.Path.GetFileName(path)) || path == ":memory:");

            BookshelfFactory( path, reinit );
        }

        public void OpenBookshelf(string path) {
            Contract.Requires(!string.IsNullOrEmpty(path));
            Contract.Requires(!string.IsNullOrEmpty(System.IO.Path.GetFileName(path)) || path == ":memory:");

            OpenBookshelf(path, false);
        }
        public void OpenBookshelf()
        {
            Contract.Requires(!string.IsNullOrEmpty(Path));
            Contract.Requires(Path == ":memory:" || !string.IsNullOrEmpty(System.IO.Path.GetFileName(Path)));

            OpenBookshelf(Path);
        }

        public ISession OpenAppSettings(bool reinit)
        {
            // The opened session goes to the caller, who is responsible for closing it.
            return AppSettingsFactory(reinit).OpenSession();
        }

        public ISession OpenAppSettings()
        {
            return AppSettingsFactory(false).OpenSession();
        }

        #endregion

        #region Connection strings

        public virtual string GetApplicationSettingsPath()
        {
            // Example: an application data path A\Folder yields "Data
            // Source=A\Folder\settings.cfg;Version=3", the same file as ApplicationSettingsPath.
            return string.Format (CultureInfo.InvariantCulture,
                                  "Data Source={0}\\{1};Version=3",
                                  GetApplicationDataPath(),
                                  SettingsFile);
        }

        public virtual string GetBookshelfPath(string bookshelfPath)
        {
            // The bookshelf path is inserted unchanged, so C:\b.bcr becomes "Data
            // Source=C:\b.bcr;Version=3" and ":memory:" passes through as the data source.
            return string.Format (CultureInfo.InvariantCulture,
                                  "Data Source={0};Version=3",
                                  bookshelfPath);
        }
        #endregion

        #region Data directory

        public virtual Configuration GetApplicationConfiguration(string applicationDataPath)
        {
            Contract.Requires(!string.IsNullOrEmpty(applicationDataPath));

            // The configuration is loaded once and kept in a static field for all instances. A
            // file saved by NHibConfigHandler is used when present; otherwise one is built from
            // the default NHibernate configuration plus the mappings in the assembly that holds
            // Book, and then saved so the next start can load it.
            if (_configuration == null) {
                var handler = new NHibConfigHandler();
                _configuration = handler.LoadConfigurationFromFile();
                if (_configuration != null) {
                    return _configuration;
                }

                string source = GetApplicationSettingsPath();
                Log.Debug(string.Format(CultureInfo.InvariantCulture, "Configuration file data source: {0}", source));

                var configuration = new Configuration();
                configuration.Configure();
                configuration.AddAssembly(typeof(Book).Assembly);
                _configuration = configuration;
                handler.SaveConfigurationToFile(configuration);
            }
            return _configuration;
        }

        public virtual string GetApplicationDataPath() {
            // Joins the user's application data folder and the configured folder name with a
            // backslash, so A and Folder give A\Folder; the settings and template paths are
            // derived from this.
            return string.Format( CultureInfo.InvariantCulture,
                                          "{0}\\{1}",
                                          System.Environment.GetFolderPath( System.Environment.SpecialFolder.ApplicationData ),
                                          Properties.Settings.Default.ApplicationDataFolder);
        }

        #endregion

        public void ExportSchema( Configuration configuration, ISession session )
        {
            Contract.Requires(configuration != null);
            Contract.Requires(session != null);
            Contract.Requires(session.IsOpen);
            Contract.Requires(session.IsConnected);

            // The create runs on the session's own connection, so the tables go into the database
            // that session opened.
            var connection = session.Connection;
            new SchemaExport( configuration ).Execute( false, true, false, connection, null );
        }

        public virtual void GenerateEmptyDatabase() {
            // Path is pointed at the template, its schema and default data are written through a
            // new unit of work, and the finally restores Path even when this fails. The old path
            // is not opened again, but its factory stays cached, so CreateUnitOfWork still works
            // for it.
            string oldDatabasePath = Path; // Save and restore old path
            ChangeDatabase(EmptyDatabasePath);

            try
            {
                Configuration configuration = GetApplicationConfiguration(EmptyDatabasePath);
                using (UnitOfWork unitOfWork = CreateUnitOfWork())
                {
                    ExportSchema(configuration, unitOfWork.Session);
                    DefaultData.Write(unitOfWork);
                }
            }
            finally
            {
                Path = oldDatabasePath;
            }
        }
        
        public virtual void CreateEmptyDatabase()
        {
            Contract.Requires(!string.IsNullOrEmpty(Path), "Database path is null");
            var emptyDbInfo = new FileInfo(EmptyDatabasePath);
            // The template counts as missing when the file is absent or zero bytes long. The copy
            // is skipped when Path is the template itself, which is the case while the template is
            // being generated.
            if( !emptyDbInfo.Exists || emptyDbInfo.Length == 0 )
            {
                GenerateEmptyDatabase();
            }

            if (EmptyDatabasePath != Path)
            {
                FileManager.Copy(EmptyDatabasePath, Path);
            }
        }
        #endregion

        #region Private Class

        public static partial class DefaultData
        {
            public static void Write( UnitOfWork unitOfWork )
            {
                // All seed steps share one transaction: any exception rolls back what was written
                // so far and is rethrown with its original stack, so a failed seed commits none of
                // its rows.
                try
                {
                    unitOfWork.BeginTransaction();
                    WriteCategories( unitOfWork );
                    WriteKeywords( unitOfWork );
                    WritePublishingFormat( unitOfWork );
                    WriteCountry( unitOfWork );
                    WriteLanguage( unitOfWork );
                    unitOfWork.CommitTransaction();
                }
                catch (Exception)
                {
                    unitOfWork.RollbackTransaction();
                    throw;
                }
                
            }

            public static void WriteCountry( UnitOfWork unitOfWork )
            {
                Assembly a = Assembly.GetExecutingAssembly();
                var doc = new XmlDocument();
                using( Stream s = a.GetManifestResourceStream(
                    "DataStore.DefaultData.Countries.xml") )
                {
                    doc.Load( s );
                }

                IRepository<Country> repository = new CountryRepository( unitOfWork );
                // Each child of the root must have Guid, Name and Code children. A missing child
                // makes SelectSingleNode return null and the InnerText access throw, and a
                // malformed Guid throws FormatException; through Write, either one rolls back the
                // whole seed. Ids come from the file, so every generated template holds the same
                // country ids.
                foreach( XmlNode n in doc.DocumentElement.ChildNodes )
                {
                    var country = new Country()
                                      {
                                          Id = new Guid( n.SelectSingleNode( "Guid" ).InnerText ),
                                          Name = n.SelectSingleNode( "Name" ).InnerText,
                                          Code = n.SelectSingleNode( "Code" ).InnerText,
                                      };
                    repository.Save( country );
                }
            }

            /// <summary>
            /// Seeds the languages the book dialog offers, keeping the Guid given in the file.
            /// </summary>
            public static void WriteLanguage(UnitOfWork unitOfWork) {
                Assembly a = Assembly.GetExecutingAssembly();
                var doc = new XmlDocument();
                using (Stream s = a.GetManifestResourceStream(
                    "DataStore.DefaultData.Languages.xml")) {
                    doc.Load(s);
                }

                IRepository<Language> repository = new LanguageRepository(unitOfWork);
                // Works like WriteCountry but reads only Guid and Name children; a missing child
                // or a bad Guid throws and, through Write, rolls back every seed step.
                foreach (XmlNode n in doc.DocumentElement.ChildNodes) {
                    var language = new Language() {
                        Id = new Guid(n.SelectSingleNode("Guid").InnerText),
                        Name = n.SelectSingleNode("Name").InnerText,
                    };
                    repository.Save(language);
                }
            }
            
        }
        #endregion

        #region Private Fields
        private static readonly ILog Log = LogManager.GetLogger( MethodInfo.GetCurrentMethod().DeclaringType );
        private const string EmptyDatabaseName = "emptydatabase.bcr";
        /// <summary>
        /// NHibernate property key that both factory builders overwrite on the shared
        /// Configuration.
        /// </summary>
        private const string ConnectionStringProperty = "connection.connection_string";
        public const string SettingsFile = "settings.cfg";
        private static readonly object Lockable = new object();
        /// <summary>
        /// Static, so one settings factory serves every instance until Reset or a reinit replaces
        /// it.
        /// </summary>
        protected static ISessionFactory _configurationSessionFactory;
        /// <summary>
        /// Per instance, unlike the factory caches, so instances can point at different bookshelves
        /// while sharing the cached factories.
        /// </summary>
        private string _path;
        #endregion

        #region Private Static Fields
        private static Configuration _configuration;
        
        /// <summary>
        /// Keyed by bookshelf path string; BookshelfFactory adds entries, and only Reset clears
        /// them, disposing each one.
        /// </summary>
        protected static Dictionary<string, ISessionFactory> _bookshelfSessionFactory = new Dictionary<string, ISessionFactory>();
        #endregion
    }
}
