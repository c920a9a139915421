/*
 * Copies a file byte by byte: the source opens read-only, the destination is created or truncated,
 * and each byte read is written until ReadByte returns -1 at the end of the stream.
 */
using System.IO;

namespace DataStore {
    public class FileManager {
        public static void Copy(string source, string destination) {
            using (FileStream fsource = new FileStream(source, FileMode.Open, FileAccess.Read)) {
                using (FileStream fdest = new FileStream(destination, FileMode.Create)) {
                    int b = 0;
                    do {
                        b = fsource.ReadByte();
                        if (b != -1) {
                            fdest.WriteByte((byte)b);
                        }
                    } while(b != -1);
                }
            }
        }
    } // class
} // ns
