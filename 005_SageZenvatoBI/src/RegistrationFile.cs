using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BI
{
    /// <summary>
    /// The BI add-on's licence store on this machine: the licence of each product flavour (its
    /// RegistrationData: activation code, first and last use, registration dates), the flavours whose
    /// report selector ran before any licence existed, and the password of the add-on's read-only
    /// database login. Kept as XML (RegistrationSerializationData) in the program's common data folder.
    /// Opened writable, the file stays locked against other writers until the store is disposed.
    /// Beside it the machine data keeps each flavour's first and last use once seen, so a licence
    /// entry taken out of the file does not start a new trial.
    /// </summary>
    public class RegistrationFile : IDisposable
    {
        private static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(RegistrationSerializationData));
        private readonly FileStream m_stream;
        private readonly RegistrationSerializationData m_data;

        public RegistrationFile() : this(false) { }

        public RegistrationFile(bool writable)
        {
            Directory.CreateDirectory(Folder);
            if (writable)
            {
                m_stream = new FileStream(FilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                m_data = Read(m_stream);
            }
            else
            {
                m_data = File.Exists(FilePath) ? ReadFile(FilePath) : new RegistrationSerializationData();
            }
        }

        private static string Folder
        {
            get { return Path.Combine(ZenvatoPaths.BaseProgramDataPath, "BI"); }
        }

        private static string FilePath
        {
            get { return Path.Combine(Folder, "Registration.xml"); }
        }

        private static string MachineFilePath
        {
            get { return Path.Combine(Folder, "Machine.xml"); }
        }

        public bool ContainsKey(string flavor)
        {
            return Find(m_data, flavor) != null;
        }

        /// <summary>A copy of the flavour's licence (null when there is none).</summary>
        public RegistrationData this[string flavor]
        {
            get
            {
                RegistrationData data = Find(m_data, flavor);
                return data == null ? null : (RegistrationData)data.Clone();
            }
        }

        /// <summary>Puts the licence in place of the flavour's one (or adds it).</summary>
        public void Update(RegistrationData data)
        {
            m_data.Licences = Replace(m_data.Licences, data);
        }

        public string ODBCPassword
        {
            get { return m_data.ODBCPassword ?? string.Empty; }
        }

        /// <summary>True when the report selector of this product ran while it had no licence.</summary>
        public bool ReportSelectorLaunched
        {
            get { return Launched.Contains(FlavorManager.GetProductID()); }
        }

        /// <summary>Records that the report selector of this product ran; false when it was recorded already.</summary>
        public bool AddReportSelectorLaunch()
        {
            List<string> launched = Launched;
            string flavor = FlavorManager.GetProductID();
            if (launched.Contains(flavor))
                return false;
            launched.Add(flavor);
            m_data.SelectorLaunchedInFlavors = launched.ToArray();
            return true;
        }

        public void RemoveReportSelectorLaunch()
        {
            List<string> launched = Launched;
            if (launched.Remove(FlavorManager.GetProductID()))
                m_data.SelectorLaunchedInFlavors = launched.ToArray();
        }

        private List<string> Launched
        {
            get { return new List<string>(m_data.SelectorLaunchedInFlavors ?? new string[0]); }
        }

        /// <summary>Writes the store (opened writable) and notes each licence's use in the machine data.</summary>
        public void Save()
        {
            if (m_stream == null)
                throw new InvalidOperationException("The registration file was opened read-only.");
            m_stream.SetLength(0);
            s_serializer.Serialize(m_stream, m_data);
            m_stream.Flush();

            RegistrationSerializationData machine = File.Exists(MachineFilePath) ? ReadFile(MachineFilePath) : new RegistrationSerializationData();
            foreach (RegistrationData data in m_data.Licences ?? new RegistrationData[0])
            {
                RegistrationData known = Find(machine, data.Flavor);
                RegistrationData noted = (RegistrationData)data.Clone();
                // The first use once seen is kept: a later, reset one doesn't replace it.
                if (known != null && known.FirstUse != DateTime.MinValue && known.FirstUse < noted.FirstUse)
                    noted.FirstUse = known.FirstUse;
                machine.Licences = Replace(machine.Licences, noted);
            }
            using (FileStream stream = new FileStream(MachineFilePath, FileMode.Create, FileAccess.Write))
                s_serializer.Serialize(stream, machine);
        }

        /// <summary>Fills a new licence with what this machine noted of the flavour before: its first and last use.</summary>
        public static void ReadMachineData(RegistrationData data)
        {
            if (!File.Exists(MachineFilePath))
                return;
            RegistrationData known = Find(ReadFile(MachineFilePath), data.Flavor);
            if (known != null)
            {
                data.FirstUse = known.FirstUse;
                data.LastUse = known.LastUse;
            }
        }

        public void Dispose()
        {
            if (m_stream != null)
                m_stream.Dispose();
        }

        private static RegistrationData Find(RegistrationSerializationData data, string flavor)
        {
            foreach (RegistrationData licence in data.Licences ?? new RegistrationData[0])
            {
                if (string.Equals(licence.Flavor, flavor, StringComparison.OrdinalIgnoreCase))
                    return licence;
            }
            return null;
        }

        private static RegistrationData[] Replace(RegistrationData[] licences, RegistrationData data)
        {
            List<RegistrationData> list = new List<RegistrationData>(licences ?? new RegistrationData[0]);
            list.RemoveAll(l => string.Equals(l.Flavor, data.Flavor, StringComparison.OrdinalIgnoreCase));
            list.Add((RegistrationData)data.Clone());
            return list.ToArray();
        }

        private static RegistrationSerializationData ReadFile(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return Read(stream);
        }

        private static RegistrationSerializationData Read(Stream stream)
        {
            if (stream.Length == 0)
                return new RegistrationSerializationData();
            stream.Position = 0;
            return (RegistrationSerializationData)s_serializer.Deserialize(stream);
        }
    }
}
