/*
 * Checks a PDF job's inputs before the job is handed on: the form template name and its file,
 * whether the output PDF's folder accepts a new file, and whether a string parses as a GUID. The
 * template check logs its own failures and returns false. The folder check asks
 * IsDirectoryWritable to rethrow file-system errors rather than return false.
 */
using Sage.Zenvato.NativeAccessInit;
using Sage.Zenvato.Network.DataCollector;
using Sage.Zenvato.Network.DataCollector.Helpers;
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32.SafeHandles;
using System.Security.Principal;
using System.Security;
using System.Security.AccessControl;
using System.Runtime.ExceptionServices;
using Sage.Zenvato.Common;

namespace PDFGen
{
    /// <summary>
    /// Holds no state. Each method works only from its argument and, for the file checks, from the
    /// disk.
    /// </summary>
    public static class PDFGenValidate
    {
        /// <summary>
        /// A name of one character or less fails. Invoice-type journals (JournalExType 0, 8 or 10)
        /// need a template starting with INV, credit memos (9) one starting with CCM,
        /// case-insensitive, and the file must exist under ZenvatoPaths.FormPath. Any other type is
        /// logged and rejected.
        /// </summary>
        public static bool ValidateFormTemplateFileNameField(Managed_PDF_Info info)
        {
            bool bValid = false; 
            // The length test on its own already rules out the empty string, and it also refuses a
            // one-character name.
            if (info.s_FormTemplateFileName != string.Empty && info.s_FormTemplateFileName.Length > 1)
            {
                if (info.JournalExType == 0 || info.JournalExType == 10 || info.JournalExType == 8)
                {
                    if( info.s_FormTemplateFileName.StartsWith("INV",StringComparison.InvariantCultureIgnoreCase) == true )
                    {
                        // string.Format with a lone {0} returns the name unchanged, and no
                        // separator is inserted, so the name is appended directly to FormPath.
                        bValid = File.Exists(ZenvatoPaths.FormPath + string.Format("{0}", info.s_FormTemplateFileName));
                    }
                }
                else if (info.JournalExType == 9)
                {
                    if (info.s_FormTemplateFileName.StartsWith("CCM",StringComparison.InvariantCultureIgnoreCase) == true)
                    {
                        bValid = File.Exists(ZenvatoPaths.FormPath + string.Format("{0}", info.s_FormTemplateFileName));
                    }
                }
                else
                {
                    SageNetworkLogFile.Instance.Error(string.Format("JournalTypeEx wrong for GUID {0} can not process the PDF Started on {1}.", info.s_JrnlHDR_GUID, DateTime.Now));
                    return bValid;
                }
                // A name with the wrong prefix also reaches this point with bValid false, so it is
                // logged with the same missing-template message as a file that does not exist.
                if( bValid == false )
                {
                    SageNetworkLogFile.Instance.Error(string.Format("Form Template {0} Missing for GUID {1} can not process the PDF Started on {2}.", info.s_FormTemplateFileName, info.s_JrnlHDR_GUID, DateTime.Now));
                    return bValid;
                }
            }
            else
            {                
                SageNetworkLogFile.Instance.Error(string.Format("Form Template undefined for GUID {0} can not process the PDF Started on {1}.", info.s_JrnlHDR_GUID, DateTime.Now));
                return bValid;
            }
            return bValid;
        }

        public static bool ValidatePDFFileNameField(Managed_PDF_Info info)
        {
            bool bValid = false;
            // Takes the folder part by splitting on backslashes and dropping the last segment,
            // then tests that folder. For example, C:\Out\Jobs\a.pdf gives C:\Out\Jobs. A name
            // with no backslash leaves an empty folder string, which File.Create resolves against
            // the current directory.
            if (info.s_Output_PDF_FileName != string.Empty && info.s_Output_PDF_FileName.Length > 1)
            {
                // With throwIfFails set to true, an unwritable or missing folder throws instead of
                // returning false. (AsEnumerable: the newer compiler takes the array's Reverse for the
                // span one, which reverses in place and returns nothing.)
                bValid = IsDirectoryWritable( String.Join("\\", info.s_Output_PDF_FileName.Split('\\').AsEnumerable().Reverse().Skip(1).Reverse()), true );
            }
            return bValid;
        }
        public static bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
        {
            try
            {
                // Writability is proved by creating a randomly named file with a one-byte buffer
                // and DeleteOnClose, so disposing it at once removes it again. Any exception, such
                // as a missing folder or denied access, counts as not writable.
                using (var fs = File.Create(Path.Combine(dirPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose)) { }
                return true;
            }
            catch
            {
                if (throwIfFails)
                    throw;
                else
                    return false;
            }
        }
        /// <summary>
        /// Text that passes the pre-checks is accepted in any format Guid.TryParse accepts, with or
        /// without hyphens or braces.
        /// </summary>
        public static bool IsGuidValid(string value)
        {
            if (value == Guid.Empty.ToString() || value == string.Empty || value.Length < 32 )
                return false;

            Guid guidOutput;

            return Guid.TryParse(value, out guidOutput);
        }
    }
}
