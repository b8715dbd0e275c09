/*
 * Stores keys, plus the current DEK for each category, as one XML file, and makes a timestamped
 * backup copy after each write. ReadFile parses the whole file into two dictionaries, one keyed by
 * key ID and one by category ID, and records a hash of the text. WriteFile serializes both
 * dictionaries and compares their hash with the recorded one; when they match, it skips both the
 * write and the backup. A written file is left read-only, so the delete path and the rewrite of
 * changed content clear that flag first. InitializeKeyVault deletes any existing file and writes
 * an empty store, and IsKeyVaultInitialized also accepts a backup as evidence of setup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

using Sage.Framework.KMS.Interfaces;

namespace Sage.Framework.KMS
{
    internal class KeyVaultXMLFileAdapter : KeyVaultFileAdapter
    {
        #region Constants

        private const string TAG_KEYID = "KeyID";
        private const string TAG_CATEGORYID = "CategoryID";
        private const string DEFAULT_NAMESPACE = "";
        private const string TAG_ROOT = "KMS";
        private const string TAG_KEY_LIST = "Keys";
        private const string TAG_KEY_RECORD = "KeyRecord";
        private const string TAG_CURRENTDEK_LIST = "CurrentDEKs";
        private const string TAG_CURRENTDEK_RECORD = "CurrentDEKRecord";
        private const string TAG_KEY = "KeyBytes";
        private const string TAG_IV = "IVBytes";
        private const string TAG_CHECKVALUE = "CheckValue";
        private const string TAG_PARENTKEYID = "ParentKeyID";
        private const string TAG_CREATIONDATE = "CreationDate";

        /// <summary>
        /// Subfolder beside the key file that CreateBackupCopy fills and IsKeyVaultInitialized
        /// searches.
        /// </summary>
        private const string BACKUP_FOLDER = "KeysBackup";

        #endregion

        #region Private fields

        private string m_fileName = String.Empty;
        #endregion

        #region Internal Constructors

        /// <summary>
        /// Only stores the path; nothing is read or checked until another member runs.
        /// </summary>
        internal KeyVaultXMLFileAdapter(string fileName)
        {
            this.m_fileName = fileName;
        }
        #endregion

        #region Implementation of KeyVaultFileAdapter

        /// <summary>
        /// Intializes xml key file.
        /// </summary>
        /// <remarks>
        /// Deletes existing xml file if any
        /// Updated file will have blank categorylist
        /// </remarks>
        internal override void InitializeKeyVault()
        {
            try
            {
                if (File.Exists(this.m_fileName))
                {
                    // WriteFile leaves the file read-only and File.Delete fails on a read-only
                    // file, so the attributes are reset first.
                    File.SetAttributes(this.m_fileName, FileAttributes.Normal);
                    File.Delete(m_fileName);
                }
            }
            catch (Exception ex)
            {
                // Any failure here is wrapped, not only IO errors, and the empty store is then not
                // written.
                throw new KMSXmlFileIOException("Error deleting existing key file", ex);
            }

            Dictionary<int, int> currentDEKList = new Dictionary<int, int>();
            Dictionary<int, IKeyData> keyList = new Dictionary<int, IKeyData>();

            // Without this reset, an instance that had already read or written matching content
            // would skip the write and leave no file behind after the delete.
            this.OriginalSignature = null;
            // Produces a store with empty Keys and CurrentDEKs elements, and then a backup of it.
            WriteFile(currentDEKList, keyList);
        }

        /// <summary>
        /// Reads xml file.
        /// </summary>
        /// <param name="currentDEKList">Filled with contents from xml file</param>
        /// <param name="keyList">Filled with contents from xml file</param>
        internal override void ReadFile(
            out Dictionary<int, int> currentDEKList,
            out Dictionary<int, IKeyData> keyList)
        {
            if (!File.Exists(this.m_fileName))
            {
                // A missing file is reported as IO before any read; IsKeyVaultInitialized can
                // still return true at this point when only backups exist.
                throw new KMSXmlFileIOException("File not found : " + this.m_fileName, null);
            }

            string fileContents;
            try
            {
                using (TextReader tr = new StreamReader(this.m_fileName))
                {
                    fileContents = tr.ReadToEnd();
                    tr.Close();
                }
            }
            catch (IOException ex)
            {
                throw new KMSXmlFileIOException("Error reading xml file", ex);
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external references in the document are not fetched while it
                // loads.
                doc.XmlResolver = null;

                doc.LoadXml(fileContents);

                XmlNode root = doc.DocumentElement;

                // Created before the root check, so a document whose root is not KMS yields two
                // empty dictionaries rather than an error.
                currentDEKList = new Dictionary<int, int>();
                keyList = new Dictionary<int, IKeyData>();

                if (root.Name == TAG_ROOT)
                {
                    XmlNode keyListNode = root.SelectSingleNode(XPathMatchName(TAG_KEY_LIST));
                    if (keyListNode != null)
                    {
                        ReadCurrentDEKListNode(root, currentDEKList);
                    }

                    XmlNode currentDEKListNode = root.SelectSingleNode(XPathMatchName(TAG_CURRENTDEK_LIST));
                    if (currentDEKListNode != null)
                    {
                        ReadKeyListNode(root, keyList);
                    }
                }
            }
            catch (XmlException ex)
            {
                // Only XmlException is wrapped here. A duplicate ID makes Dictionary.Add throw
                // ArgumentException, and bad hex or a failed Validate throws
                // KMSXmlFileDataException; these pass through unchanged.
                throw new KMSXmlFileIOException("Error parsing xml file", ex);
            }

            // Hashes the trimmed text, so the trailing newline that WriteLine adds on write does
            // not make an unchanged store look changed.
            OriginalSignature = HashProvider.CreateHash(fileContents.Trim());

        }

        /// <summary>
        /// Writes key-related information to xml file.
        /// </summary> 
        /// <param name="currentDEKList">Content to be written</param>
        /// <param name="keyList">Content to be written</param>
        internal override void WriteFile(
           Dictionary<int, int> currentDEKList,
           Dictionary<int, IKeyData> keyList)
        {
            string xmlString;
            FileInfo fileInfo = null;

            try
            {
                // Serializing before touching the file means an XML error leaves the existing file
                // as it was.
                xmlString = ToXML(currentDEKList, keyList);
            }
            catch (XmlException ex)
            {
                throw new KMSXmlFileDataException("Error preparing xml", ex);
            }

            bool updateFile = true;

            // A null signature means no file content is known on this instance, so the file is
            // always written.
            if ((this.OriginalSignature != null))
            {
                // Trimmed the same way as in ReadFile, so both hashes come from the same text when
                // nothing changed.
                byte[] currentSignature = HashProvider.CreateHash(xmlString.Trim());

                if (!HashProvider.CompareHashes(this.OriginalSignature, currentSignature))
                {
                    // Content differs from what was read: the file has to be rewritten
                    fileInfo = new FileInfo(this.m_fileName);

                }
                else
                {
                    // Unchanged content skips the backup copy as well as the write.
                    updateFile = false;
                }


            }

            // Write to file
            if (updateFile)
            {
                try
                {
                    if (fileInfo != null)
                    {
                        // Removes only the read-only flag and keeps the other attributes, so
                        // StreamWriter can overwrite the file that the previous write left
                        // read-only.
                        File.SetAttributes(this.m_fileName, fileInfo.Attributes & ~FileAttributes.ReadOnly);
                    }
                    using (TextWriter tw = new StreamWriter(this.m_fileName))
                    {
                        tw.WriteLine(xmlString);
                        tw.Close();
                    }
                    // Updated only after the write succeeds, so a later call with the same content
                    // skips writing.
                    this.OriginalSignature = HashProvider.CreateHash(xmlString.Trim());
                    if (fileInfo == null)
                    {
                        // On a first write no FileInfo was taken yet, so one is created here to
                        // read the new file's attributes.
                        fileInfo = new FileInfo(this.m_fileName);
                    }
                    // The file stays read-only until the next changed write or InitializeKeyVault
                    // clears the flag.
                    File.SetAttributes(this.m_fileName, fileInfo.Attributes | FileAttributes.ReadOnly);
                }
                catch (IOException ex)
                {
                    throw new KMSXmlFileIOException("Error writing xml file", ex);
                }
                // Sits outside the try, so a backup failure surfaces as its own
                // KMSXmlFileIOException after the key file has already been written.
                CreateBackupCopy();
            }
        }

        /// <summary>
        /// Checks whether the key vault has been initialized or not
        /// </summary>
        /// <returns>true or false</returns>
        internal override bool IsKeyVaultInitialized()
        {
            // The key file counts first; when it is absent, any backup whose name ends with the
            // key file name counts too.
            bool isInitialized = File.Exists(this.m_fileName);

            if (!isInitialized)
            {
                isInitialized = Directory.Exists(BackupDirectory);
                if (isInitialized)
                {
                    // With a key file named keys.xml the pattern is *keys.xml, which matches the
                    // timestamp-prefixed names that CreateBackupCopy writes.
                    string[] backupVersions = Directory.GetFiles(
                        BackupDirectory, "*" + this.KeyStoreName, SearchOption.TopDirectoryOnly);

                    isInitialized = backupVersions.Length > 0;
                }
            }

            return isInitialized;
        }

        #endregion

        #region Private methods

        private void CreateBackupCopy()
        {
            string backupFileName = String.Empty;
            string backupFilePath = String.Empty;
            bool fileExists = true;

            try
            {
                // CreateDirectory does nothing when the folder already exists.
                string backupDirectory = BackupDirectory;
                Directory.CreateDirectory(backupDirectory);

                // Build backup file name with timestamp
                // Keep retrying with a fresh timestamp until
                // filename is unique
                // or 2 seconds have passed
                DateTime cutoff = DateTime.Now.AddSeconds(2);
                // Names carry the time to the millisecond, so two writes in the same millisecond
                // would collide; the loop retries until the clock moves on, for at most 2 seconds.
                do
                {
                    backupFileName = string.Format("{0}-{1}",
                        DateTime.Now.ToString("yyyyMMddHHmmssfff"), this.KeyStoreName);
                    backupFilePath = Path.Combine(backupDirectory, backupFileName);
                    fileExists = File.Exists(backupFilePath);
                }
                while (fileExists && DateTime.Now < cutoff);

                if (!fileExists)
                {
                    // Overwrite is allowed, but the loop has already checked that the target name
                    // is free.
                    File.Copy(this.m_fileName, backupFilePath, true);
                }
                else
                {
                    // Reached only if every name tried within 2 seconds already existed; the catch
                    // below wraps it like any other failure.
                    throw new FileNotFoundException();
                }
            }
            catch (Exception ex)
            {
                throw new KMSXmlFileIOException("Error making back up copy of xml file", ex);
            }
        }

        private static string ToXML(
          Dictionary<int, int> currentDEKList,
          Dictionary<int, IKeyData> keyList)
        {
            string xmlString = String.Empty;
            XmlDocument doc = new XmlDocument();
            // Keys is appended before CurrentDEKs, and both are written even when empty.
            XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, TAG_ROOT, DEFAULT_NAMESPACE);

            XmlNode keyListNode = CreateKeyListNode(doc, keyList);
            rootNode.AppendChild(keyListNode);

            XmlNode currentDEKListNode = CreateCurrentDEKListNode(doc, currentDEKList);
            rootNode.AppendChild(currentDEKListNode);

            doc.AppendChild(rootNode);

            // OuterXml has no XML declaration and no indentation, so the whole store is written as
            // one line.
            xmlString = doc.OuterXml;

            return xmlString;
        }

        #region Element Create Methods

        private static XmlNode NewIntNode(XmlDocument currentDoc, string nodeName, int nodeValue)
        {
            XmlNode currentNode = currentDoc.CreateNode(XmlNodeType.Element, nodeName, DEFAULT_NAMESPACE);
            currentNode.InnerXml = nodeValue.ToString();
            return currentNode;
        }

        private static XmlNode NewDateNode(XmlDocument currentDoc, string nodeName, DateTime? nodeValue)
        {
            XmlNode currentNode = currentDoc.CreateNode(XmlNodeType.Element, nodeName, DEFAULT_NAMESPACE);

            // A missing date becomes an empty element, which ReadDateNode turns back into
            // DateTime.MinValue.
            if (!(nodeValue.HasValue))
            {
                currentNode.InnerXml = String.Empty;
            }
            else
            {
                currentNode.InnerXml = nodeValue.Value.ToString("yyy-MM-dd");
            }
            return currentNode;
        }

        private static XmlNode NewBinaryNode(XmlDocument currentDoc, string nodeName, byte[] nodeValue)
        {
            XmlNode currentNode = currentDoc.CreateNode(XmlNodeType.Element, nodeName, DEFAULT_NAMESPACE);
            // An empty array gives an empty element; a null array makes ByteArray2HexString throw
            // on src.Length.
            currentNode.InnerXml = ByteArray2HexString(nodeValue);
            return currentNode;
        }

        // We want a human readable format in the xml file
        private static string ByteArray2HexString(byte[] src)
        {
            // Writes two uppercase hex digits per byte, so {0x0A, 0xFF} becomes 0AFF and the
            // builder capacity is exact.
            StringBuilder builder = new StringBuilder(src.Length * 2);

            for (int i = 0; i < src.Length; i++)
            {
                builder.Append(src[i].ToString("X2"));
            }

            return builder.ToString();
        }

        // We want a human readable format in the xml file
        private static byte[] HexString2ByteArray(string src)
        {
            // An odd length cannot be split into byte pairs, so it is rejected before any parsing.
            if ((src.Length % 2) == 1)
            {
                throw new KMSXmlFileDataException("Invalid HEX string", null);
            }

            // Each pair of characters fills one byte, so 0AFF gives {0x0A, 0xFF} and an empty
            // string gives an empty array.
            byte[] retBytes = new byte[src.Length / 2];

            for (int i = 0; i < retBytes.Length; i++)
            {
                byte theByte;
                // One pair that is not hex fails the whole value, and the full source string goes
                // into the message.
                if (!Byte.TryParse(src.Substring(i * 2, 2), NumberStyles.HexNumber, null, out theByte))
                {
                    string exMessage = string.Format("Error parsing binary data({0}", src);
                    throw new KMSXmlFileDataException(exMessage, null);
                }

                retBytes[i] = theByte;
            }

            return retBytes;
        }

        private static string XPathMatchName(string name)
        {
            // Matches any descendant, at any depth, whose qualified name equals the argument;
            // callers pass only the tag constants.
            return String.Format(".//*[name() = '{0}']", name);
        }

        private static XmlNode CreateElement(XmlDocument xmlDoc, string name)
        {
            return xmlDoc.CreateNode(XmlNodeType.Element, name, DEFAULT_NAMESPACE);
        }

        private static XmlNode CreateKeyNode(XmlDocument xmlDoc, KeyData keyData)
        {
            XmlNode keyNode = CreateElement(xmlDoc, TAG_KEY_RECORD);

            // Child order here sets the order in the file; the readers look children up by name,
            // so this order does not matter when reading.
            keyNode.AppendChild(NewIntNode(xmlDoc, TAG_KEYID, keyData.KeyID));
            keyNode.AppendChild(NewIntNode(xmlDoc, TAG_CATEGORYID, keyData.CategoryID));
            keyNode.AppendChild(NewIntNode(xmlDoc, TAG_PARENTKEYID, keyData.ParentKeyID));
            keyNode.AppendChild(NewBinaryNode(xmlDoc, TAG_KEY, keyData.Key));
            keyNode.AppendChild(NewBinaryNode(xmlDoc, TAG_IV, keyData.IV));
            keyNode.AppendChild(NewBinaryNode(xmlDoc, TAG_CHECKVALUE, keyData.CheckValue));
            keyNode.AppendChild(NewDateNode(xmlDoc, TAG_CREATIONDATE, keyData.CreationDate));

            return keyNode;
        }

        private static XmlNode CreateKeyListNode(XmlDocument xmlDoc, Dictionary<int, IKeyData> keyList)
        {
            XmlNode keyListNode = CreateElement(xmlDoc, TAG_KEY_LIST);

            // Records are written in dictionary enumeration order.
            foreach (IKeyData key in keyList.Values)
            {
                // The cast requires every value to be a KeyData; any other IKeyData implementation
                // throws InvalidCastException.
                XmlNode keyNode = CreateKeyNode(xmlDoc, (KeyData)key);
                keyListNode.AppendChild(keyNode);
            }

            return keyListNode;
        }

        private static XmlNode CreateCurrentDEKNode(XmlDocument xmlDoc, int categoryID, int keyID)
        {
            XmlNode currentDEKNode = CreateElement(xmlDoc, TAG_CURRENTDEK_RECORD);

            currentDEKNode.AppendChild(NewIntNode(xmlDoc, TAG_CATEGORYID, categoryID));
            currentDEKNode.AppendChild(NewIntNode(xmlDoc, TAG_KEYID, keyID));

            return currentDEKNode;
        }

        private static XmlNode CreateCurrentDEKListNode(XmlDocument xmlDoc, Dictionary<int, int> currentDEKList)
        {
            XmlNode currentDEKListNode = CreateElement(xmlDoc, TAG_CURRENTDEK_LIST);

            foreach (int categoryID in currentDEKList.Keys)
            {
                XmlNode currentDEKNode = CreateCurrentDEKNode(xmlDoc, categoryID, currentDEKList[categoryID]);
                currentDEKListNode.AppendChild(currentDEKNode);
            }

            return currentDEKListNode;
        }

        #endregion

        #region Private method to read values from the xml file

        private static string ReadStringNode(XmlNode parentNode, string nodeName)
        {
            // A missing child yields an empty string, not an error.
            string retValue = string.Empty;

            XmlNode node = parentNode.SelectSingleNode(XPathMatchName(nodeName));

            if (node != null)
            {
                retValue = node.InnerXml;
            }

            return retValue;
        }

        private static int ReadIntNode(XmlNode parentNode, string nodeName)
        {
            int intValue;
            string valueStr = ReadStringNode(parentNode, nodeName);
            // The TryParse result is ignored, so missing or unparsable text leaves intValue at 0.
            Int32.TryParse(valueStr, out intValue);
            return intValue;
        }

        private static DateTime ReadDateNode(XmlNode parentNode, string nodeName)
        {
            DateTime dateValue;
            string valueStr = ReadStringNode(parentNode, nodeName);
            // Missing or unparsable text leaves DateTime.MinValue, the same value KeyVaultSQL
            // returns for a null date.
            DateTime.TryParse(valueStr, out dateValue);
            return dateValue;
        }

        private static byte[] ReadBinaryNode(XmlNode parentNode, string nodeName)
        {
            string valueStr = ReadStringNode(parentNode, nodeName);
            // A missing element reads as an empty string and so yields an empty array.
            return HexString2ByteArray(valueStr);
        }

        private static void ReadKeyListNode(XmlNode parentNode, Dictionary<int, IKeyData> keyList)
        {
            XmlNode keyListNode = parentNode.SelectSingleNode(XPathMatchName(TAG_KEY_LIST));

            if (keyListNode != null)
            {
                // Searches descendants, so a KeyRecord is found at any depth below the Keys
                // element.
                XmlNodeList keyNodes = keyListNode.SelectNodes(XPathMatchName(TAG_KEY_RECORD));

                if (keyNodes != null)
                {
                    for (int i = 0; i < keyNodes.Count; i++)
                    {
                        KeyData keyData = new KeyData();

                        keyData.KeyID = ReadIntNode(keyNodes[i], KeyVaultXMLFileAdapter.TAG_KEYID);
                        keyData.CategoryID = ReadIntNode(keyNodes[i], TAG_CATEGORYID);
                        keyData.ParentKeyID = ReadIntNode(keyNodes[i], TAG_PARENTKEYID);
                        keyData.Key = ReadBinaryNode(keyNodes[i], TAG_KEY);
                        keyData.IV = ReadBinaryNode(keyNodes[i], TAG_IV);
                        keyData.CheckValue = ReadBinaryNode(keyNodes[i], TAG_CHECKVALUE);
                        keyData.CreationDate = ReadDateNode(keyNodes[i], TAG_CREATIONDATE);

                        // Every record must pass KeyData.Validate; the first failure stops the
                        // read, so the caller gets no partial list.
                        if (!keyData.Validate())
                        {
                            throw new KMSXmlFileDataException("Invalid data read from DB", null);
                        }

                        // A repeated KeyID makes Add throw ArgumentException.
                        keyList.Add(keyData.KeyID, keyData);
                    }
                }
            }
        }

        private static void ReadCurrentDEKListNode(XmlNode parentNode, Dictionary<int, int> currentDEKList)
        {
            XmlNode currentDEKListNode = parentNode.SelectSingleNode(XPathMatchName(TAG_CURRENTDEK_LIST));

            if (currentDEKListNode != null)
            {
                XmlNodeList currentDEKNodes = currentDEKListNode.SelectNodes(XPathMatchName(TAG_CURRENTDEK_RECORD));

                if (currentDEKNodes != null)
                {
                    for (int i = 0; i < currentDEKNodes.Count; i++)
                    {
                        int categoryID = ReadIntNode(currentDEKNodes[i], TAG_CATEGORYID);
                        int keyID = ReadIntNode(currentDEKNodes[i], TAG_KEYID);

                        // A repeated CategoryID throws ArgumentException here, and a missing one
                        // reads as 0.
                        currentDEKList.Add(categoryID, keyID);
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Private Properties

        private string KeyStoreDirectory
        {
            get
            {
                // For a bare file name this is an empty string, so the backup folder resolves
                // against the working directory.
                return Path.GetDirectoryName(this.m_fileName);
            }
        }

        private string BackupDirectory
        {
            get
            {
                return Path.Combine(this.KeyStoreDirectory, BACKUP_FOLDER);
            }
        }

        private string KeyStoreName
        {
            get
            {
                // Only the name part is returned; backup names end with it, and
                // IsKeyVaultInitialized matches on it.
                return Path.GetFileName(this.m_fileName);
            }
        }

        /// <summary>
        /// Set by ReadFile and after each write, and cleared when the vault is initialized. It
        /// holds the hash of the trimmed text as last read or written, which
        /// WriteFile uses to skip rewrites when nothing changed.
        /// </summary>
        private byte[] OriginalSignature
        {
            get;
            set;
        }

        #endregion
    }
}
