/*
 * Reads and writes a single object as XML, either in a plain file or in an isolated storage file,
 * and uses that to keep a persistent store of string settings. ObjectXMLSerializer keeps a path
 * and an optional isolated storage folder; its Load and Save calls open a reader or writer from
 * those two values, then run an XmlSerializer over it. LearningSystemIsoStorage holds a static
 * string dictionary and a serializer bound to a fixed file in the per-user, per-assembly store.
 * InitLsIsoStore must run before any other member, because StoreString and GetString use the
 * dictionary without a null check, and each StoreString rewrites the whole file.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace Sage.InProductGuide.Utilities
{
    /// <summary>
    /// Path and IsolatedStorageFolder must be set before Load or Save; a null folder makes the path
    /// a normal file system path.
    /// </summary>
    public class ObjectXMLSerializer<T> where T : class
    {
        private string _path;
        private IsolatedStorageFile _isolatedStorageFolder;

        /// <summary>
        /// Leaves both fields null, so the properties must be assigned before any load or save.
        /// </summary>
        public ObjectXMLSerializer()
        {
        }

        public ObjectXMLSerializer(string path, IsolatedStorageFile isolatedStorageDirectory)
        {
            _path = path;
            _isolatedStorageFolder = isolatedStorageDirectory;
        }

        #region Properties 

        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
            }
        }

        public IsolatedStorageFile IsolatedStorageFolder
        {
            get
            {
                return _isolatedStorageFolder;
            }
            set
            {
                _isolatedStorageFolder = value;
            }
        }

        #endregion Properties 

        #region Public functions 

        /// <summary>
        /// Load the Object stored in isolatred storage with XML Format.
        /// </summary>
        /// <returns>Generic typed Object stored in Isolated Storage.</returns>
        public T Load()
        {
            // IOException, such as a missing file, is rethrown to the caller, while any other
            // SystemException, for example malformed XML reported by XmlSerializer, yields null.
            // IOException derives from SystemException, so it is caught first.
            try
            {
                T tempObject = LoadFromDocumentFormat(null);
                return tempObject;
            }
            catch (IOException ex)
            {
                throw ex;
            }
            catch (SystemException)
            {
                return null;
            }
        }

        /// <summary>
        /// Load the Object store into isolatred storage with XML Format.
        /// </summary>
        /// <returns>From Isolated Storage</returns>
        public T Load(Type[] extraTypes)
        {
            try
            {
                T tempObject = LoadFromDocumentFormat(extraTypes);
                return tempObject;
            }
            catch (IOException ex)
            {
                throw ex;
            }
            catch (SystemException)
            {
                return null;
            }
        }

        /// <summary>
        /// Save the Object into isolated storage with XML Format.
        /// </summary>
        /// <param name="serializableObject">Object to be saved in Isolated Storage</param>
        /// <returns>bool denoteing success of save operation</returns>
        public bool Save(T serializableObject)
        {
            try
            {
                SaveToDocumentFormat(serializableObject, null);
                return true;
            }
            catch (IOException ex)
            {
                throw ex;
            }
            catch (SystemException)
            {
                // A false result covers non-IO failures only; IO failures still propagate as
                // exceptions.
                return false;
            }
        }

        /// <summary>
        /// Save the Object into Isolated Storage with XML Format.
        /// </summary>
        /// <param name="serializableObject">Object to be saved.</param>
        /// <returns>bool denoteing success of save operation</returns>
        public bool Save(T serializableObject, Type[] extraTypes)
        {
            try
            {
                SaveToDocumentFormat(serializableObject, extraTypes);
                return true;
            }
            catch (IOException ex)
            {
                throw ex;
            }
            catch (SystemException)
            {
                return false;
            }
        }

        #endregion Public functions 

        #region Private Functions 

        /// <summary>
        /// create serialized that would be responsible for is writing and reading xml file
        /// </summary>
        /// <returns>XmlSerializer Created object</returns>
        private static XmlSerializer CreateXmlSerializer(Type[] extraTypes)
        {
            Type typeOfObject = typeof(T);
            XmlSerializer serializer = null;

            // Extra types let the serializer handle derived types that T's own declaration does
            // not name.
            if (extraTypes != null)
            {
                serializer = new XmlSerializer(typeOfObject, extraTypes);
            }
            else
            {
                serializer = new XmlSerializer(typeOfObject);
            }

            return serializer;
        }

        /// <summary>
        /// create textreader that would be responsible for reading xml file 
        /// </summary>
        /// <returns>Text reader</returns>
        private static TextReader CreateTextReaderForDocument(string path, IsolatedStorageFile isolatedStorageFolder)
        {
            TextReader textReader = null;

            // With no isolated storage folder the path is opened directly on disk.
            if (isolatedStorageFolder == null)
            {
                textReader = new StreamReader(path);
            }
            else
            {
                // FileMode.Open throws if the file does not exist, which Load passes on as an
                // IOException.
                textReader = new StreamReader(
                    new IsolatedStorageFileStream(path, FileMode.Open, isolatedStorageFolder));
            }

            return textReader;
        }

        /// <summary>
        /// Load the Object stored in isolated storage with XML Format.
        /// </summary>
        private T LoadFromDocumentFormat(Type[] extraTypes)
        {
            T deserializedObject = null;

            // The reader is created outside the try block, so a failure to open leaves nothing to
            // close.
            TextReader xmlTextReader = CreateTextReaderForDocument(Path, IsolatedStorageFolder);

            try
            {
                XmlSerializer serializer = CreateXmlSerializer(extraTypes);
                deserializedObject = serializer.Deserialize(xmlTextReader) as T;
                xmlTextReader.Close();

                return deserializedObject;
            }
            catch (SystemException ex)
            {
                // The reader is closed before the exception is passed on, so the file handle is
                // not held after a failed parse.
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }

                throw ex;
            }
        }

        /// <summary>
        /// create textwritter that would be responsible for writing to xml file
        /// </summary>
        /// <returns>TextWriter</returns>
        private static TextWriter CreateTextWriterForDocument(string path, IsolatedStorageFile isolatedStorageFolder)
        {
            TextWriter textWriter = null;

            // StreamWriter with append set to false replaces any existing file content.
            if (isolatedStorageFolder == null)
            {
                textWriter = new StreamWriter(path, false);
            }
            else
            {
                // FileMode.Create creates the file or truncates an existing one, so an interrupted
                // write can leave a partial file.
                textWriter = new StreamWriter(
                    new IsolatedStorageFileStream(path, FileMode.Create, isolatedStorageFolder));
            }

            return textWriter;
        }

        /// <summary>
        /// Save the Object to file with XML Format. This function deletes older data  in the file also.
        /// </summary>
        private void SaveToDocumentFormat(T serializableObject, Type[] extraTypes)
        {
            // The writer is created before the serializer, so the old contents are already cleared
            // even if serializer construction then fails.
            TextWriter xmlTextWriter = CreateTextWriterForDocument(Path, IsolatedStorageFolder);

            try
            {
                XmlSerializer serializer = CreateXmlSerializer(extraTypes);
                serializer.Serialize(xmlTextWriter, serializableObject);
                xmlTextWriter.Close();
            }
            catch (SystemException ex)
            {
                if (xmlTextWriter != null)
                {
                    xmlTextWriter.Close();
                }

                throw ex;
            }
        }

        #endregion Private Functions 
    }

    /// <summary>
    /// These XmlInclude attributes declare primitive types for XML serialization on this static
    /// class.
    /// </summary>
    [XmlInclude(typeof(long))]
    [XmlInclude(typeof(string))]
    [XmlInclude(typeof(int))]
    [XmlInclude(typeof(long))]
    [XmlInclude(typeof(float))]
    [XmlInclude(typeof(double))]
    [XmlInclude(typeof(DateTime))]
    [XmlInclude(typeof(char))]
    [XmlInclude(typeof(decimal))]
    [XmlInclude(typeof(ushort))]
    [XmlInclude(typeof(uint))]
    [XmlInclude(typeof(ulong))]
    [XmlInclude(typeof(bool))]
    [XmlInclude(typeof(short))]
    public static class LearningSystemIsoStorage
    {
        /// <summary>
        /// Panel states are persisted as their Description text, not their member names. For
        /// example, Button is stored as "ShowAsButton".
        /// </summary>
        public enum WindowPanelStatus
        {
            [System.ComponentModel.Description("None")]
            None,
            [System.ComponentModel.Description("ShowAsButton")]
            Button,
            [System.ComponentModel.Description("ShowAsWindow")]
            Window
        }


        /// <summary>
        /// Shared, process-wide state that holds every key and value; it is null until
        /// InitLsIsoStore runs.
        /// </summary>
        private static MelmeNex.Old.Interfaces.SerializableDictionary<string, string> _LsStatusDictionay;
        private static IsolatedStorageFile isoStoreFile;
        private static ObjectXMLSerializer<MelmeNex.Old.Interfaces.SerializableDictionary<string, string>> serializer;

        /// <summary>
        /// Serves as both the file name in isolated storage and the pattern used to test whether
        /// that file exists.
        /// </summary>
        public static string LsIsoStoreFileName()
        {
            return "ZenvatoLearningSystemsOptions.dat";
        }

        public static void InitLsIsoStore()
        {
            // The User and Assembly scope gives a store separate for each user and each calling
            // assembly.
            isoStoreFile = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
            serializer = new ObjectXMLSerializer<MelmeNex.Old.Interfaces.SerializableDictionary<string, string>>(LsIsoStoreFileName(), isoStoreFile);
            // GetFileNames with the exact name as its pattern returns one entry when the file
            // exists and none otherwise.
            if (isoStoreFile.GetFileNames(LsIsoStoreFileName()).Length > 0)
            {
                try
                {
                    // An IOException while loading is ignored and leaves the dictionary null.
                    // Malformed XML also gives null, through Load's own catch.
                    _LsStatusDictionay = serializer.Load();
                }
                catch (System.IO.IOException)
                {
                }
            }
            // When the file is missing, unreadable or unparsable, a fresh dictionary is created
            // and saved, overwriting whatever file was there.
            if (_LsStatusDictionay == null)
            {
                _LsStatusDictionay = new MelmeNex.Old.Interfaces.SerializableDictionary<string, string>();
                // The timestamp is written in the current culture's date format.
                _LsStatusDictionay.Add("firstrun", DateTime.Now.ToString());
                Save();
            }
        }

        /// <summary>
        /// Returns None for any failure or any stored value that matches no description.
        /// </summary>
        public static WindowPanelStatus GetWindowPanelStatus(string WindowIdentity)
        {
            try
            {
                // A key that has never been stored is created by GetString with the value "True".
                // That value matches no description, so a first call returns None and leaves
                // "Panel_" plus the identity set to "True" in the file.
                string textFromIsoStore = GetString("Panel_" + WindowIdentity);
                string[] PossibleValues = Enum.GetNames(typeof(WindowPanelStatus));
                for (int i = 0; i < PossibleValues.Length; i++)
                {
                    System.Reflection.FieldInfo fi = typeof(WindowPanelStatus).GetField(PossibleValues[i]);
                    System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
                    // The comparison is case-sensitive, so "showasbutton" would not match Button.
                    if (String.Compare(attributes[0].Description, textFromIsoStore) == 0)
                        return (WindowPanelStatus)Enum.Parse(typeof(WindowPanelStatus), fi.Name);
                }
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
            }
            return WindowPanelStatus.None;
        }

        /// <summary>
        /// A call such as SetWindowPanelStatus("Help", Window) stores "Panel_Help" as
        /// "ShowAsWindow". Any exception, including one raised because InitLsIsoStore was not
        /// called first, is swallowed.
        /// </summary>
        public static void SetWindowPanelStatus(string WindowIdentity, WindowPanelStatus NewStatus)
        {
            try
            {
                Type type = NewStatus.GetType();
                System.Reflection.FieldInfo fi = type.GetField(NewStatus.ToString());
                System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
                // attributes[0] relies on every enum member carrying exactly one Description
                // attribute.
                StoreString("Panel_" + WindowIdentity, attributes[0].Description);
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
            }
        }

        public static void StoreString(string key, string value)
        {
            // Removing before adding replaces an existing value instead of throwing on a duplicate
            // key.
            if (_LsStatusDictionay.ContainsKey(key))
                _LsStatusDictionay.Remove(key);
            _LsStatusDictionay.Add(key, value);
            // Each store writes the entire dictionary to disk. Save's bool result is discarded,
            // and IO errors propagate to the caller.
            Save();
        }

        /// <summary>
        /// Reads have a side effect: a missing key is stored and saved, so the first read of any
        /// key triggers a disk write.
        /// </summary>
        public static string GetString(string key)
        {
            string rv = String.Empty;
            if (_LsStatusDictionay.ContainsKey(key))
            {
                rv = _LsStatusDictionay[key];
            }
            else
            {
                // The default is the text of bool true, which is "True".
                rv = (true).ToString();
                StoreString(key, rv);
            }
            return rv;
        }

        private static void Save()
        {
            serializer.Save(_LsStatusDictionay);
        }

        /// <summary>
        /// Replaces the in-memory dictionary with the file contents, which can be null when the
        /// file holds malformed XML.
        /// </summary>
        private static void Load()
        {
            _LsStatusDictionay = serializer.Load();
        }
    }
}
