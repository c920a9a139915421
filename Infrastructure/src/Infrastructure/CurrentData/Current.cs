/*
 * Process-wide static slots for the open collection's file path and the Unity container. Other
 * code reads both through these properties, and each stays null until something assigns it.
 */
using Unity;

namespace Infrastructure.CurrentData
{
    /// <summary>
    /// Holds the Current Data for the application
    /// </summary>
    public static class Current
    {
        private static string _bookshelfPath;
        private static IUnityContainer _container;

        public static string BookshelfPath
        {
            get { return _bookshelfPath; }
            set { _bookshelfPath = value; }
        }

        public static IUnityContainer Container
        {
            get { return _container; }
            set { _container = value; }
        }
    }
}
