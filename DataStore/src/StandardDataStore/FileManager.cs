/*
 * Copies a file byte by byte into a destination that is created or overwritten.
 */
using System;
using System.IO;

namespace StandardDataStore
{
	public class FileManager
	{
		public static void Copy(String source, String destination)
		{
			using (FileStream sourceStream = new FileStream(source, FileMode.Open, FileAccess.Read))
			{
				using (FileStream destinationStream = new FileStream(destination, FileMode.Create))
				{
					Int32 theByte;
					// ReadByte returns -1 at end of stream, so an empty source yields an empty
					// destination.
					while ((theByte = sourceStream.ReadByte()) != -1)
					{
						destinationStream.WriteByte((Byte)theByte);
					}
				}
			}
		}
	}
}
