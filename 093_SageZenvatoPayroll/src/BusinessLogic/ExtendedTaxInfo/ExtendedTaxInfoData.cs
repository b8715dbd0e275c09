using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Web.Script.Serialization;

namespace Sage.Zenvato.Payroll.BusinessLogic.ExtendedTaxInfo
{
    /// <summary>
    /// The reading of the extended tax file (TaxInfoExt.dat): JSON holding the tax fields
    /// ("taxFields") and the taxes of each tax authority ("taxAuthorities"), stored plain, gzip'd
    /// or as the one entry of a zip. A missing file holds nothing.
    /// </summary>
    public partial class ExtendedTaxInfoData
    {
        private class ExtendedTaxFile
        {
            public List<ExtendedTaxField> taxFields;
            public List<TaxAuthority> taxAuthorities;
        }

        private List<ExtendedTaxField> GetAllTaxFields()
        {
            ExtendedTaxFile file = ReadFile();
            return (file != null && file.taxFields != null) ? file.taxFields : new List<ExtendedTaxField>();
        }

        private List<TaxAuthority> GetAllTaxAuthorities()
        {
            ExtendedTaxFile file = ReadFile();
            return (file != null && file.taxAuthorities != null) ? file.taxAuthorities : new List<TaxAuthority>();
        }

        private ExtendedTaxFile ReadFile()
        {
            string path = TaxInfoExtendedFilePath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            byte[] bytes = File.ReadAllBytes(path);
            string json;
            if (bytes.Length > 2 && bytes[0] == 0x1f && bytes[1] == 0x8b)
            {
                using (GZipStream gzip = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
                using (StreamReader reader = new StreamReader(gzip, Encoding.UTF8))
                {
                    json = reader.ReadToEnd();
                }
            }
            else if (bytes.Length > 2 && bytes[0] == (byte)'P' && bytes[1] == (byte)'K')
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
                using (StreamReader reader = new StreamReader(zip.Entries[0].Open(), Encoding.UTF8))
                {
                    json = reader.ReadToEnd();
                }
            }
            else
            {
                json = Encoding.UTF8.GetString(bytes);
            }
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = int.MaxValue;
            return serializer.Deserialize<ExtendedTaxFile>(json);
        }
    }
}
