namespace DocumentDetailsModule
{
  public partial class DocumentDetailsModule
  {
    private void RegisterViewsWithRegions()
    {
      _regionManager.RegisterViewWithRegion("DetailsRegion", GetDocumentDetailsView);
    }
  }
}
