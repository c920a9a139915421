using log4net;
using Microsoft.Practices.Composite.Regions;

namespace Infrastructure
{
    /// <summary>
    /// Description:
    /// Defines the different regions in the application.
    /// </summary>
    public sealed class RegionNames
    {
        /// <summary>
        /// Region in which DocumentList module will be injected.
        /// </summary>
        public const string DocumentListRegion = "MainRegion";

        /// <summary>
        /// Region in which DocumentDetails module will be injected.
        /// </summary>
        public const string DocumentDetailsRegion = "DetailsRegion";

        /// <summary>
        /// Region in which DocumentComments module will be injected.
        /// </summary>
        public const string DocumentCommentRegion = "CommentEditorRegion";
    }
}
