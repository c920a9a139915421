namespace BL
{
    /// <summary>
    /// Class with program wide constants.
    /// </summary>
    public sealed class RegionNames
    {
        /// <summary>
        /// Region names must match those declared in the shell's XAML.
        /// </summary>
        public const string DocumentListRegion = "MainRegion";
        public const string DocumentDetailsRegion = "DetailsRegion";
        public const string DocumentCommentRegion = "CommentEditorRegion";
    }
}
