using Unity;

namespace DataStore
{
    /// <summary>
    /// Need to make "singleton" class visible for object mapper that can not share the state during runtime
    /// </summary>
    public static class UnityHelper
    {
        public static IUnityContainer Container { get; set; }
    }
}
