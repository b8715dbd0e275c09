/*
 * Reads and writes a whole object as a JSON file with Newtonsoft.Json. Both directions open the
 * file through TryOpen, which retries once a second while the open fails with either of the two
 * lock HRESULTs. If the file still cannot be opened, both give up quietly: writing does nothing
 * and reading returns default(T).
 */
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.IO;
using System.Threading;

namespace Sage.Zenvato.Common.JsonSerialization
{
    /// <summary>
    /// Provides helper methods relating to Json Serialization
    /// </summary>
    public class JsonUtility
    {
        private const uint HRFileLocked = 0x80070020;
        private const uint HRPortionOfFileLocked = 0x80070021;
        /// <summary>
        /// Counted down on each locked attempt, so an open is tried up to six times with five
        /// one-second pauses before TryOpen gives up.
        /// </summary>
        private const uint RetryCount = 5;  // number of attempts to retry the File.Open

        public static void WriteToJsonFile<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            TextWriter writer = null;
            FileStream fileStream = null;
            try
            {
                var mode = FileMode.Open;
                if (!File.Exists(filePath))
                {
                    mode = FileMode.Create;
                }

                if (TryOpen(filePath, mode, FileAccess.Write, FileShare.None, RetryCount, out fileStream))
                {
                    // FileMode.Open keeps the existing bytes. Without this truncation, a shorter
                    // new JSON text would leave the old tail behind and corrupt the file.
                    fileStream.SetLength(0);
                    var contentsToWriteToFile = Newtonsoft.Json.JsonConvert.SerializeObject(objectToWrite);
                    writer = new StreamWriter(fileStream);
                    writer.Write(contentsToWriteToFile);
                }
            }
            finally
            {
                // The writer is closed first so its buffered text is flushed into the stream
                // before the stream is closed.
                if (writer != null) writer.Close();
                if (fileStream != null) fileStream.Close();
            }
        }

        public static T ReadFromJsonFile<T>(string filePath) where T : new()
        {
            TextReader reader = null;
            const FileMode mode = FileMode.Open;

            FileStream file = null;
            try
            {
                // FileShare.Read lets other readers open the file at the same time, while the
                // writer's FileShare.None shuts everyone out.
                if (TryOpen(filePath, mode, FileAccess.Read, FileShare.Read, RetryCount, out file))
                {
                    reader = new StreamReader(file);
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
                }
            }
            finally
            {
                if (reader != null) reader.Close();
                if (file != null) file.Close();
            }
            return default(T);
        }

        private static bool TryOpen(string path, FileMode fileMode, FileAccess fileAccess, FileShare fileShare, uint timeout, out FileStream file)
        {
            var result = true;
            do
            {
                try
                {
                    file = File.Open(path, fileMode, fileAccess, fileShare);
                    return true;
                }
                catch (IOException ioEx)
                {
                    // Any other IOException, or a lock once the count reaches zero, ends the loop
                    // and returns false without rethrowing. Exceptions that are not IOExceptions
                    // propagate.
                    var errorCode = unchecked((uint)Marshal.GetHRForException(ioEx));
                    result = ((errorCode == HRFileLocked || errorCode == HRPortionOfFileLocked) && (timeout != 0));
                    if (result)
                    {
                        --timeout;
                        Thread.Sleep(1000);
                    }
                }
            } while (result);

            file = null;

            return false;
        }
    }
}
