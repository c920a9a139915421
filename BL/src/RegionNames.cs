/*
 * Collects the region names as constants so every user shares one spelling.
 */
namespace BL
{
    public sealed class RegionNames
    {
        public const string DocumentListRegion = "MainRegion";
        public const string DocumentDetailsRegion = "DetailsRegion";
        public const string DocumentCommentRegion = "CommentEditorRegion";
    }
}
