/*
 * Load states a view model reports: fetching, failed (Invalid), or active.
 */
namespace BL.DataModels
{
    public enum ModelState
    {
        Fetching,
        Invalid,
        Active
    }
}
