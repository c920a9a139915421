/*
 * Serializable enum of content kinds: image, web, sound and document.
 */
namespace DataStore.Domain
{
    using System;

    [Serializable]
    public enum ContentType
    {
        Image,

        Web,

        Sound,

        Document,
    }
}
