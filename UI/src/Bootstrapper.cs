/*
 * Builds the Unity container by hand and registers one shared instance of each service. It then
 * publishes the container through two static holders, so code that is not built by the container
 * can still resolve those services.
 */
using System.Windows;
using DataStore;
using Infrastructure.Services;
using log4net;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;

namespace UI
{
    /// <summary>
    /// Starts the program: fills the container with the shared services, builds the shell, starts
    /// the modules that fill its regions and backstage, and shows it.
    /// </summary>
    public class Bootstrapper
    {
        public void Run()
        {
            IUnityContainer container = new UnityContainer();
            // The logger is named after App, so every component that resolves ILog logs under that
            // single name.
            container.RegisterInstance<ILog>(LogManager.GetLogger(typeof(App)));
            container.RegisterInstance<IDatabase>(new Database());
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance<IRegionManager>(new RegionManager());
            container.RegisterInstance<IRibbonService>(new RibbonService());
            // Both static holders must be set before the shell and modules are built, because
            // NewBook and similar code resolve their services through CurrentData.
            CurrentData.Current.Container = container;
            UnityHelper.Container = container;

            var shell = new MainWindow(container.Resolve<IEventAggregator>());
            Application.Current.MainWindow = shell;
            // Runs after the shell exists and before any module is initialized, so the ribbon
            // service already holds the shell's backstage collection when the modules start.
            container.Resolve<IRibbonService>().ApplicationMenu = shell.Ribbon.BackstageItems;

            // Each module is resolved from the container, so its constructor dependencies come
            // from the instances registered above. The modules are initialized in this fixed
            // order, all before the shell is shown.
            container.Resolve<DocumentListModule.DocumentListModule>().Initialize();
            container.Resolve<DocumentDetailsModule.DocumentDetailsModule>().Initialize();
            container.Resolve<DocumentCommentModule.DocumentCommentModule>().Initialize();
            container.Resolve<ExportWordBibModule.ExportWordBibModule>().Initialize();

            shell.Show();
        }
    }
}
