/*
 * Static, process-wide holders for a bookshelf path and Unity container.
 */
using Microsoft.Practices.Unity;

namespace BL.CurrentData
{
    public static class Current
    {
        public static string BookshelfPath { get; set; }

        public static IUnityContainer Container { get; set; }
    }
}
