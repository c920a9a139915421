/*
 * Serializable enum of two thesis kinds; Dissertation is 0, the default.
 */
namespace DataStore.Domain
{
    using System;

    [Serializable]
    public enum ThesisType
    {
        Dissertation,

        MastersThesis
    }
}
