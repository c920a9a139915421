using Infrastructure.ViewModels;

namespace DocumentCommentModule.Views
{
  /// <summary>
  /// work with external data and give it to view
  /// </summary>
  public interface IDocumentCommentPresenter
  {
    /// <summary>
    /// The view handed to the region.
    /// </summary>
    IDocumentCommentView View { get; set; }
  }
}
