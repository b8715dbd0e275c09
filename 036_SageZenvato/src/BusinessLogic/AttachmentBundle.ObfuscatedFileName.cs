using System.IO;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class AttachmentBundle
    {
        /// <summary>
        /// The name under which a file of the bundle is extracted in the bundle's temporary folder
        /// (AddAttachmentModel.TempFilePath), after that folder: files keep their own names there.
        /// </summary>
        public string GetObfuscatedFileName(string fileName)
        {
            return Path.DirectorySeparatorChar + fileName;
        }
    }
}
