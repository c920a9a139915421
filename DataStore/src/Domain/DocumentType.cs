/*
 * Serializable enum of fourteen bibliographic entry kinds, from Article to Unpublished, numbered
 * from zero in declaration order.
 */
namespace DataStore.Domain
{
    using System;

    /// <summary>
    /// Bibtex entry types
    /// </summary>
    [Serializable]
    public enum DocumentType
    {
        /// <summary>
        /// Article is 0, so it is the default when no type is set.
        /// </summary>
        Article, 

        Book,
        
        Booklet,
        
        Conference,
        
        InBook,
        
        InCollection,
        
        InProceedings,
        
        Manual,
        
        MastersThesis,
        
        Misc,
        
        PhDThesis,
        
        Proceedings,
        
        TechReport,
        
        Unpublished
    }
}
