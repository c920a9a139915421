/*
 * Serializable enum telling front from back cover; Front is the default.
 */
namespace DataStore.Domain
{
    using System;

    [Serializable]
    public enum CoverType
    {
        Front,

        Back
    }
}
