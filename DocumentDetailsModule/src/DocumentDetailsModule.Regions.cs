/*
 * Registers GetDocumentDetailsView as the factory that Prism's view discovery calls to fill the
 * document details region.
 */
using Infrastructure;

namespace DocumentDetailsModule
{
  public partial class DocumentDetailsModule
  {
    private void RegisterViewsWithRegions()
    {
      _regionManager.RegisterViewWithRegion(RegionNames.DocumentDetailsRegion, GetDocumentDetailsView);
    }
  }
}
