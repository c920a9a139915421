using System;
using System.IO;

namespace StandardDataStore
{
	public class FileManager
	{
		public static void Copy(String source, String destination)
		{
			using (FileStream SourceStream = new FileStream(source, FileMode.Open, FileAccess.Read))
			{
				// FileMode.Create truncates an existing destination or creates a new one.
				using (FileStream DestinationStream = new FileStream(destination, FileMode.Create))
				{
					Int32 theByte;
					// ReadByte returns -1 at end of stream, so an empty source yields an empty
					// destination.
					while ((theByte = SourceStream.ReadByte()) != -1)
					{
						DestinationStream.WriteByte((Byte)theByte);
					}
				}
			}
		}
	}
}
