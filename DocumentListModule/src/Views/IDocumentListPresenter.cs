/*
 * Exposes the view a presenter drives, which the module puts into its region.
 */
namespace DocumentListModule.Views
{
    public interface IDocumentListPresenter
    {
        IDocumentListView View { get; set; }
    }
}
