/*
 * Plugs the document list into the composite shell. When the module system calls Initialize, it
 * logs the load and registers the view and presenter with the Unity container as single shared
 * instances. It then ties the presenter's view to the document list region. Registration has to
 * come first, because the region's factory resolves the presenter through the container.
 */
using log4net;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Unity.Lifetime;
using DocumentListModule.Views;
using Infrastructure;
using DocumentListModule.Services;
using System.Windows;

namespace DocumentListModule
{
    [Module(ModuleName = "DocumentListModule")]
    public class DocumentListModule : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;

        public DocumentListModule(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }

        protected void RegisterTypesAndServices()
        {
            _container.RegisterType<IDocumentListView, DocumentListView>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IDocumentListPresenter, DocumentListPresenter>(new ContainerControlledLifetimeManager());
        }

        private void RegisterViewsWithRegions()
        {
            // The factory runs when the region asks for content, and resolving the presenter also
            // gets its view from the container.
            _regionManager.RegisterViewWithRegion(RegionNames.DocumentListRegion, () =>
                _container.Resolve<IDocumentListPresenter>().View);
        }

        #region IModule Members
        public void Initialize()
        {
            var logger = _container.Resolve<ILog>();
            logger.Info("DocumentListModule loaded");

            RegisterTypesAndServices();
            RegisterViewsWithRegions();
        }
        #endregion
    }
}
