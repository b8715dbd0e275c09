/*
 * Appends timestamped, workstation-tagged lines to one log file in the online-update folder and
 * keeps that file near 2 MB. LogOutput is the only writer: it creates the folder on first use,
 * asks the size check whether the file is too big, runs the truncation routine if so, then appends
 * the UTF-16 line. All file-system exceptions are swallowed, so callers never see one and a failed
 * write just loses the line. The two public helpers at the end only build resource messages for
 * LogOutput.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Sage.Zenvato.Common;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.OnlineUpdate.BusinessLogic
{
    public static class LoggingOnlineUpdate
    {
        private static readonly string m_logFileName = OnlineUpdateSettings.OnlineUpdatePath + @"\OnlineUpdate.log";
        /// <summary>
        /// Counted in kilobytes, not bytes: the size check divides the file length by 1024 before
        /// comparing, so 2048 means about 2 MB.
        /// </summary>
        private const long MAX_FILE_SIZE = 2 * 1024; // 2 MB
        /// <summary>
        /// Used three ways: as the kilobyte divisor in the size check, as the read buffer length in
        /// truncation, and as the 1024 KB (1 MB) that truncation drops from the front of the file.
        /// </summary>
        private const long MAX_FILE_SIZE_TRUNCATE = 1 * 1024; // 1 KB

        /// <summary>
        /// True only when the log exists, opens for reading and its whole-kilobyte size is above
        /// MAX_FILE_SIZE; a missing file or any exception gives false, so a failed check never
        /// leads to truncation.
        /// </summary>
        private static bool LogExceededMaxFileSize
        {
            get
            {
                if (!File.Exists(m_logFileName))
                {
                    return false;
                }

                try
                {
                    using (FileStream fileStream = File.Open(m_logFileName, FileMode.Open, FileAccess.Read,
                        FileShare.ReadWrite))
                    {
                        // Integer division: 2,097,152 bytes gives 2048, which is not over the
                        // limit, while 2,098,176 bytes gives 2049, which is.
                        long fileSize = fileStream.Length / MAX_FILE_SIZE_TRUNCATE;
                        fileStream.Close();

                        if (fileSize > MAX_FILE_SIZE)
                        {
                            return true;
                        }
                    }
                }
                catch (ArgumentNullException)
                {
                    //DO NOTHING
                }
                catch (ArgumentOutOfRangeException)
                {
                    //DO NOTHING
                }
                catch (ArgumentException)
                {
                    //DO NOTHING
                }
                catch (PathTooLongException)
                {
                    //DO NOTHING
                }
                catch (DirectoryNotFoundException)
                {
                    //DO NOTHING
                }
                catch (FileNotFoundException)
                {
                    //DO NOTHING
                }
                catch (IOException)
                {
                    //DO NOTHING
                }
                catch (NotSupportedException)
                {
                    //DO NOTHING
                }
                catch (Exception)
                {
                    //DO NOTHING
                }

                return false;
            }
        }

        public static void LogOutput(String msg)
        {
            if (OnlineUpdateSettings.DisableOnlineUpdateLogging == true)
            {
                return;
            }

            try
            {
                // On first use the folder is created and the method calls itself; that nested call
                // finds the folder and takes the append path, so the caller's message is written
                // first and the folder-created notice second.
                if (!Directory.Exists(OnlineUpdateSettings.OnlineUpdatePath))
                {
                    Directory.CreateDirectory(OnlineUpdateSettings.OnlineUpdatePath);

                    LogOutput(msg);

                    LogOutput(String.Format(
                        ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.LogCreateDirectoryOnlineUpdate"),
                        OnlineUpdateSettings.OnlineUpdatePath));
                }
                else
                {
                    // Truncation runs only after the size check says the file is too big. The
                    // nested call checks the size again before appending its notice; because one
                    // truncation drops only about 1 MB, a file far over the limit is cut again by
                    // that call, about 1 MB per level, until it fits.
                    if (LogExceededMaxFileSize && LogFileTruncate() == true)
                    {
                        LogOutput(String.Format(Properties.Resources.LogExceededMaxFileSizeWasTruncated, m_logFileName));
                    }

                    // Each line holds the timestamp, the workstation name in brackets, then the
                    // message; the timestamp uses a 12-hour clock with an AM/PM marker.
                    String logMessageFormat = @"{0} [{1}] - {2}" + Environment.NewLine;

                    // Encoding.Unicode gives UTF-16 little-endian bytes, and GetBytes adds no
                    // byte-order mark to each line.
                    byte[] logMessage = Encoding.Unicode.GetBytes(String.Format(logMessageFormat,
                        DateTime.Now.ToString(@"yyyy-MM-dd hh:mm:ss tt"), Win32.GetWorkstationName(), msg));

                    using (FileStream fileStream = File.Open(m_logFileName, FileMode.Append, FileAccess.Write,
                        FileShare.ReadWrite))
                    {
                        fileStream.Write(logMessage, 0, logMessage.Length);
                        fileStream.Flush();
                        fileStream.Close();
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                //do nothing
            }
            catch (ArgumentNullException)
            {
                //DO NOTHING
            }
            catch (ArgumentOutOfRangeException)
            {
                //DO NOTHING
            }
            catch (ArgumentException)
            {
                //DO NOTHING
            }
            catch (PathTooLongException)
            {
                //DO NOTHING
            }
            catch (DirectoryNotFoundException)
            {
                //DO NOTHING
            }
            catch (FileNotFoundException)
            {
                //DO NOTHING
            }
            catch (IOException)
            {
                //DO NOTHING
            }
            catch (NotSupportedException)
            {
                //DO NOTHING
            }
            catch (Exception)
            {
                //DO NOTHING
            }
        }

        /// <summary>
        /// Copies the log, minus roughly its first 1 MB, to a temporary file and then replaces the
        /// log with that copy. Returns true only if no step threw; steps done before a failure stay
        /// done.
        /// </summary>
        private static bool LogFileTruncate()
        {
            byte[] buffer = new byte[MAX_FILE_SIZE_TRUNCATE];
            int bytesRead;
            long totalBytesCopied = 0;
            bool bRetVal = false;

            try
            {
                // For a log named OnlineUpdate.log this gives OnlineUpdate.tmp in the same folder,
                // which relies on the name ending in a four-character extension.
                string tempFileName = m_logFileName;
                tempFileName = tempFileName.Substring(0, tempFileName.Length - 4);
                tempFileName = tempFileName + @".tmp";

                using (
                    Stream inFile = File.Open(m_logFileName, FileMode.Open))
                {
                    using (Stream outFile = File.OpenWrite(tempFileName))
                    {
                        while ((bytesRead = inFile.Read(buffer, 0, (int)MAX_FILE_SIZE_TRUNCATE)) > 0)
                        {
                            totalBytesCopied += bytesRead;

                            // Chunks are skipped until the running total reaches 1024 × 1024 =
                            // 1,048,576 bytes. With full 1024-byte reads, the 1024th chunk is the
                            // first one written, so the first 1,047,552 bytes are dropped and the
                            // rest is kept.
                            if ((totalBytesCopied / MAX_FILE_SIZE_TRUNCATE) >= MAX_FILE_SIZE_TRUNCATE)
                            {
                                outFile.Write(buffer, 0, bytesRead);
                            }
                        }
                        outFile.Close();
                    }
                    inFile.Close();
                }

                if (File.Exists(m_logFileName))
                {
                    File.Delete(m_logFileName);
                }

                if (File.Exists(tempFileName))
                {
                    File.Copy(tempFileName, m_logFileName);
                    File.Delete(tempFileName);
                }
                

                bRetVal = true;
            }
            catch (ArgumentNullException)
            {
                //DO NOTHING
            }
            catch (ArgumentOutOfRangeException)
            {
                //DO NOTHING
            }
            catch (ArgumentException)
            {
                //DO NOTHING
            }
            catch (PathTooLongException)
            {
                //DO NOTHING
            }
            catch (DirectoryNotFoundException)
            {
                //DO NOTHING
            }
            catch (FileNotFoundException)
            {
                //DO NOTHING
            }
            catch (IOException)
            {
                //DO NOTHING
            }
            catch (NotSupportedException)
            {
                //DO NOTHING
            }
            catch (Exception)
            {
                //DO NOTHING
            }

            return bRetVal;
        }

        public static void LogOnlineUpdateDisabled()
        {
            LogOutput(Properties.Resources.LogOnlineUpdateDisabled);
        }

        /// <summary>
        /// Builds a two-line entry: the feature-disabled message, then the trial-version message
        /// with the URL from WebUtility.BuildProductPrimaryDomainURL filled into its placeholder.
        /// </summary>
        public static void LogErrorTrialVersion()
        {
            LogOutput(String.Format(@"{0}{1}{2}",
                                    Properties.Resources.LogOnlineUpdateFeatureDisabled,
                                    Environment.NewLine,
                                    String.Format(
                                        ResourceManager.Instance.GetString(
                                            "Sage.Zenvato.OnlineUpdate.ErrorTrialVersion"),
                                        WebUtility.BuildProductPrimaryDomainURL(String.Empty, true))));
        }
    }
}
