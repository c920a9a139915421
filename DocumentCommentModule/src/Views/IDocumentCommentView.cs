/*
 * Defines what the presenter needs from the comment view: its dispatcher, bound item, comment text
 * and editor.
 */
using System.ComponentModel;
using Infrastructure.ViewModels;
using Infrastructure.Controls;
using System.Windows.Threading;

namespace DocumentCommentModule.Views
{
  public interface IDocumentCommentView
  {
    Dispatcher Dispatcher { get; }
    CatalogItemViewModel Model { get; set; }
    string Document { get; set; }
    RtfEditor Editor { get; }
  }
}
