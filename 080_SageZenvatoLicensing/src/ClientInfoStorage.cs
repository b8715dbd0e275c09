namespace Sage.Zenvato.Licensing
{
    using System;
    using System.IO;

    /// <summary>
    /// Responsible for reading/writing the ClientInfo.xml file.
    /// </summary>
    class ClientInfoStorage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ClientInfoStorage(string filePath, string fileName)
        {
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("You must pass valid parameters!");
            }

            // FilePath must end with a directory separator, because FullFileName joins path and
            // name by plain concatenation.
            this.FilePath = filePath;
            this.FileName = fileName;
        }

        /// <summary>
        /// Returns the path of the file without the file name.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Returns the name of the file including extension.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// The fully qualified name of the file.  Includes path and file name and extension.
        /// </summary>
        public string FullFileName { get { return this.FilePath + this.FileName; } }

        /// <summary>
        /// Deletes the ClientInfo.xml file located at the FilePath.
        /// </summary>
        public void DeleteFile()
        {
            File.Delete(this.FullFileName);
        }

        public bool FileExists()
        {
            return File.Exists(this.FullFileName);
        }

        /// <summary>
        /// Tests to see if the current user has enough security rights in the current directory to create or edit a file.
        /// </summary>
        public bool UserHasSecurityRights()
        {
            bool hasSecurityRights = true;
            try
            {
                bool fileExisted = File.Exists(this.FullFileName);
                // Opening with OpenOrCreate and ReadWrite is the actual rights test: any exception
                // from the open, the flush or the cleanup delete is reported as no rights.
                using (FileStream fs = new FileStream(this.FullFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite, 1024))
                {
                    if (fs != null)
                    {
                        fs.Flush();
                        fs.Close();

                        // Only a file created by this probe is deleted, so an existing
                        // ClientInfo.xml is left untouched.
                        if (!fileExisted)
                        {
                            File.Delete(this.FullFileName);
                        }
                    }
                }
            }
            catch (Exception)
            {
                hasSecurityRights = false;
            }

            return hasSecurityRights;
        }
    }
}
