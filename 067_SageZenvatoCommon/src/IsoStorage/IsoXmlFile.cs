using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Sage.Zenvato.Common.IsoStorage
{
    /// <summary>
    /// Reads and writes one XML record of a fixed type to a named file in a data store.
    /// </summary>
    public class IsoXmlFile
    {
        // e.g.  For a fixed shema file - new IsoXmlFile("setinfo.txt", typeof(SettingsRecord));

        // IPAPlugin should simply wrap this up and be done with it.
        internal IsoXmlFile(string filename, Type recordType, IsoDataStore dataStore)
        {
            // Validate our inputs
            if (string.IsNullOrEmpty(filename))
                throw new ArgumentNullException("IsoFile> No filename for file");

            // RecordType must have a public parameterless constructor for XmlSerializer.
            if (recordType == null)
                throw new ArgumentNullException("IsoFile> No type for file");

            // Does not derive
            if (recordType is IXmlSerializableRecord)
                throw new System.ArgumentException("IsoFile> Needs to derive from IXmlSerializableRecord");

            if (dataStore == null)
                throw new ArgumentNullException("IsoFile> Need a datastore");
            
            // Assign the given connection
            this.FileName = filename;
            // All three values are fixed after construction.
            this.RecordType = recordType;
            this.DataStore = dataStore;
        }

        protected string FileName { get; private set; }
        protected Type RecordType { get; private set; }

        internal IsoDataStore DataStore { get; private set; }

        internal IXmlSerializableRecord ReadAll()
        {
            // A null stream is allowed in using, so the null check inside still runs.
            using (var stream = DataStore.GetFileStreamForRead(this.FileName))
            {
                if (stream == null)
                    return null;

                using (StreamReader reader = new StreamReader(stream))
                {
                    try
                    {
                        // This requires a parameterless constructor or you will explain
                        // the return of a null object.
                        XmlSerializer xmlMembers = new XmlSerializer(this.RecordType);
                        // Returns null when the result is not an IXmlSerializableRecord. Other
                        // errors that XmlSerializer wraps in InvalidOperationException are not
                        // caught here and reach the caller.
                        return xmlMembers.Deserialize(reader) as IXmlSerializableRecord;
                    }
                    catch (InvalidOperationException ex)
                    {
                        // Malformed XML arrives wrapped by the serializer.
                        if (!(ex.InnerException is XmlException))
                            throw;
                        return null;
                    }
                    catch (XmlException)
                    {
                        // Malformed XML is treated like a missing file.
                        return null;
                    }
                    finally
                    {
                        // Closing twice is harmless, because the using blocks dispose the same
                        // objects again.
                        reader.Close();
                        stream.Close();
                    }
                }
            }
        }

        internal void WriteAll(IXmlSerializableRecord record)
        {
            using (var stream = DataStore.GetFileStreamForWrite(this.FileName))
            {
                if (stream == null)
                    throw new NullReferenceException("IsoXmlFile> File was not opened for write.");

                using (StreamWriter writer = new StreamWriter(stream))
                {
                    try
                    {
                        // This requires a parameterless constructor or you will explain
                        // the return of a null object.
                        XmlSerializer xmlMembers = new XmlSerializer(this.RecordType);
                        // record is serialized as RecordType, so it must be of that type or a
                        // subtype.
                        xmlMembers.Serialize(writer, record);
                    }
                    catch (XmlException)
                    {
                        // Only XmlException is swallowed. Other serializer errors propagate after
                        // the finally block runs.
                        return;
                    }
                    finally
                    {
                        writer.Close();
                        stream.Close();
                    }
                }

            }
        }
    }
}
