/*
 * Serializable enum saying whether a link is online, local or internal.
 */
namespace DataStore.Domain
{
    using System;

    [Serializable]
    public enum LinkType
    {
        Online,

        Local,

        Internal
    }
}
