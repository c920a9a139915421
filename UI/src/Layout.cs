/*
 * Pairs a path with a display name; ToString returns the name for display.
 */
namespace UI
{
	public class Layout
	{
		public Layout(string path, string displayName)
		{
			Path = path;
			DisplayName = displayName;
		}

		public string Path { get; set; }
		public string DisplayName { get; set; }

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
