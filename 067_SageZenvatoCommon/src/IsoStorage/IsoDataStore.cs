using System;
using System.Linq;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using System.Threading;

namespace Sage.Zenvato.Common.IsoStorage
{
    /// <summary>
    /// Wraps the per-user, per-domain isolated storage area.
    /// </summary>
    internal class IsoDataStore
    {
        /// <summary>
        /// With the 1000 ms sleep, a write open waits up to about 5 seconds in total.
        /// </summary>
        const int MAX_ISO_STORE_FILE_OPEN_TRIES = 5;

        // The class enforces that it has a valid storage area.
        protected IsolatedStorageFile StorageArea { get; set; }
        
		public IsoDataStore()
        {
            // Failure is swallowed, leaving StorageArea null. Later calls then throw
            // NullReferenceException.
            OpenStorageFileArea();
        }

        protected virtual void OpenStorageFileArea()
        {
            try
            {
                StorageArea = IsolatedStorageFile.GetUserStoreForDomain();
            }
            catch(Exception)
            {}
        }
 
        public bool FileExists(string filename)
        {
            // The name is passed as a search pattern, so wildcards match more than one file.
            return (StorageArea.GetFileNames(filename).Count() > 0);
        }

		/// <summary>
		///  This is virtual because we need to be able to test these through UnitTesting
		/// components.
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
        public virtual IsolatedStorageFileStream GetFileStreamForRead(string filename)
        {
			IsolatedStorageFileStream stream = null;
            try
            {
                // Open fails when the file is absent. Every exception is logged and null is
                // returned, so callers must check for null.
                stream = new IsolatedStorageFileStream(filename, FileMode.Open, StorageArea);
			}
            catch (IsolatedStorageException exc)
            {System.Diagnostics.Debug.WriteLine(exc); }
			catch(System.Exception exc )
			{
                // Something else,
                System.Diagnostics.Debug.WriteLine(exc);
            }
            return stream;
        }

        /// <summary>
        /// Overload for testing purposes, real implementation creates from the class, a mock
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public virtual IsolatedStorageFileStream GetFileStreamForWrite(string filename)
        {
            IsolatedStorageFileStream stream = null;
            for (int cnt = 0; cnt < MAX_ISO_STORE_FILE_OPEN_TRIES; cnt++)
            {
                try
                {
                    // Create discards any existing content and starts writing at offset 0.
                    stream = new IsolatedStorageFileStream(filename, FileMode.Create, StorageArea);
                }
                catch (System.IO.IOException)
                {
                    // An IOException often means the file is held elsewhere, so wait before
                    // retrying.
                    Thread.Sleep(1000);
                    if (cnt < MAX_ISO_STORE_FILE_OPEN_TRIES)
                    {
                        if (stream != null)
                        {
                            stream.Close();
                            stream = null;
                        }
                        continue;
                    }
                }
                catch (Exception exc)
                {
                    System.Diagnostics.Debug.WriteLine(exc);
                    // Other errors retry at once without waiting.
                    continue;
                }
                break;
            }

            // Null when every attempt failed.
            return stream;
        }
    }
}
