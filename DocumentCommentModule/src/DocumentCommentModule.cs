/*
 * Registers the comment view and presenter with the Unity container when the module loads, then
 * attaches the presenter's view to the comment region.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using DocumentCommentModule.Views;
using Infrastructure;
using log4net;

namespace DocumentCommentModule
{
  [Module(ModuleName = "DocumentCommentModule")]
  public class DocumentCommentModule : IModule
  {
    readonly IRegionManager _regionManager;
    readonly IUnityContainer _container;

    public DocumentCommentModule(IUnityContainer container, IRegionManager regionManager)
    {
      _container = container;
      _regionManager = regionManager;
    }

    protected void RegisterTypesAndServices()
    {
      _container.RegisterType<IDocumentCommentView, DocumentCommentView>();
      _container.RegisterType<IDocumentCommentPresenter, DocumentCommentPresenter>();
    }
    private void RegisterViewsWithRegions()
    {
      // The lambda runs when the region builds its content; each call resolves a new presenter,
      // which gets its own view through its constructor, and only that view goes into the region.
      _regionManager.RegisterViewWithRegion(RegionNames.DocumentCommentRegion, () => _container.Resolve<IDocumentCommentPresenter>().View);
    }

    public void Initialize()
    {
      var logger = _container.Resolve<ILog>();
      logger.Info("DocumentCommentModule loaded");
      RegisterTypesAndServices();
      RegisterViewsWithRegions();
    }
  }
}
