/*
 * Prism module that, on Initialize, logs its load through an ILog resolved from the Unity
 * container, maps the details view and presenter interfaces to their concrete types, then
 * registers views with regions. GetDocumentDetailsView resolves a presenter, which receives its
 * view by constructor injection, and returns that view.
 */
using System.Windows;
using log4net;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Infrastructure;
using DocumentDetailsModule.Views;

namespace DocumentDetailsModule
{
  [Module(ModuleName = "DocumentDetailsModule")]
  public partial class DocumentDetailsModule : IModule 
  {
    private readonly IRegionManager _regionManager;
    private readonly IUnityContainer _container;

    public DocumentDetailsModule(IUnityContainer container, IRegionManager regionManager)
    {
      _container = container;
      _regionManager = regionManager;
    }

    protected void RegisterTypesAndServices()
    {
      _container.RegisterType<IDocumentDetailsView, DocumentDetailsView>();
      _container.RegisterType<IDocumentDetailsPresenter, DocumentDetailsPresenter>();
    }

    public void Initialize()
    {
      var log = _container.Resolve<ILog>();
      log.Info("DocumentDetailsModule loaded");

      RegisterTypesAndServices();
      RegisterViewsWithRegions();
    }

    private object GetDocumentDetailsView()
    {
      // No lifetime manager is given at registration, so each call builds a new presenter and view
      // pair.
      var presenter = _container.Resolve<IDocumentDetailsPresenter>();
      return presenter.View;
    }
  }
}
