using System;
using System.IO;
using DataStore;
using Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BookCataloger.Tests
{
    /// <summary>
    /// Joins the data layer as the start does (one Database in the container that
    /// DataStore.UnityHelper hands on) with the per-user data folder inside a temporary HOME.
    /// </summary>
    public static class Bookshelf
    {
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "bookcataloger-tests-" + Guid.NewGuid().ToString("N"));

        static Bookshelf()
        {
            Directory.CreateDirectory(Path.Combine(Home, ".config"));
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            var container = new UnityContainer();
            container.RegisterInstance<IDatabase>(new Database());
            UnityHelper.Container = container;
        }

        public static IDatabase Database
        {
            get { return UnityHelper.Container.Resolve<IDatabase>(); }
        }

        /// <summary>A new bookshelf file, made as MainWindow.CreateNewBookshelf makes it.</summary>
        public static string CreateNew()
        {
            string fileName = Path.Combine(Home, Guid.NewGuid().ToString("N") + ".bcr");
            Database.ChangeDatabase(fileName, true);
            using (UnitOfWork unit = Database.CreateUnitOfWork())
            {
                new DataStore.Repositories.PropertiesRepository(unit).Init();
            }
            return fileName;
        }
    }
}
