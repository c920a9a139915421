/*
 * Presenter contract exposing only the view it drives.
 */
using Infrastructure.ViewModels;

namespace DocumentDetailsModule.Views
{

  public interface IDocumentDetailsPresenter
  {
    IDocumentDetailsView View { get; set; }
  }
}
