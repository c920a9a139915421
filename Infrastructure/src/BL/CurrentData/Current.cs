using Microsoft.Practices.Unity;

namespace BL.CurrentData {

  /// <summary>
  /// Application-wide state shared by every view model; Container must be set before any view model
  /// fetches or saves, since they all resolve IDatabase from it.
  /// </summary>
  public static class Current {
    /// <summary>
    /// Gets or sets the path of current open package.
    /// </summary>
    /// <value>The bookshelf path.</value>
    public static string BookshelfPath { get; set; }

    /// <summary>
    /// Gets or sets the container. Atm it only supports one container for the entire application.
    /// </summary>
    /// <value>The container.</value>
    public static IUnityContainer Container { get; set; }
  }
}
