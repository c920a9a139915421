namespace Infrastructure.ViewModels
{
    /// <summary>
    /// Represents the different states in which a ViewModel 
    /// may be considered.
    /// </summary>
    public enum ModelState
    {
        /// <summary>
        /// The ViewModel is in the process of loading or refreshing its data, and is therefore invalid.
        /// </summary>
        Fetching,

        /// <summary>
        /// The ViewModel is not in a valid state.
        /// </summary>
        Invalid,

        /// <summary>
        /// The ViewModel loaded all of its associated data and is considered "Active".
        /// </summary>
        Active
    }
}
