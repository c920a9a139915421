/*
 * Serializable enum of three cover sizes, numbered from Small as 0.
 */
namespace DataStore.Domain
{
    using System;

    [Serializable]
    public enum CoverSize
    {
        Small,

        Medium,

        Large
    }
}
