using System;
using System.IO;
using System.Xml.Linq;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Win32;

namespace ZenvatoBackup
{
    /// <summary>
    /// One automatic backup configuration: which company to back up, where to, as which user and
    /// with which options. Kept as a .ptc file, an XML document with one element per setting:
    /// &lt;BackupConfig&gt;&lt;CompanyPath&gt;...&lt;/CompanyPath&gt;...&lt;/BackupConfig&gt;. A partial configuration
    /// (the -StartWith argument) holds some of the elements, in that document or, as the program's backup menu
    /// sends it, in &lt;AutomaticBackup&gt;&lt;Company&gt;...&lt;/Company&gt;&lt;/AutomaticBackup&gt;.
    /// </summary>
    public class BackupConfig
    {
        private const string ROOT = "BackupConfig";
        private string m_backupPath = string.Empty;

        public BackupConfig()
        {
            CompanyPath = string.Empty;
            CompanyName = string.Empty;
            CompanyGuid = string.Empty;
            DBNServer = string.Empty;
            DBN = string.Empty;
            UserId = string.Empty;
            Password = string.Empty;
            PasswordConfirm = string.Empty;
            Suffix = string.Empty;
            IncludeCompanyName = true;
            BackupExistMode = BackupExistModeEnum.Rename;
        }

        /// <summary>Reads the configuration file; a missing or unreadable file throws.</summary>
        public BackupConfig(string fileName)
            : this()
        {
            LoadFile(fileName);
        }

        public string CompanyPath { get; set; }
        public string CompanyName { get; set; }
        public string CompanyGuid { get; set; }
        public string DBNServer { get; set; }
        public string DBN { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public string PasswordConfirm { get; set; }
        public bool IncludeCompanyName { get; set; }
        public bool IncludeArchives { get; set; }
        public bool IncludeAttachments { get; set; }
        public bool LogoutBeforeBackup { get; set; }
        public BackupExistModeEnum BackupExistMode { get; set; }

        /// <summary>The suffix added to the backup file name when a file of that name exists (Rename).</summary>
        public string Suffix { get; set; }

        /// <summary>The folder the backup goes to, always ending in a separator (callers append the file name).</summary>
        public string BackupPath
        {
            get { return m_backupPath; }
            set
            {
                m_backupPath = value ?? string.Empty;
                if (m_backupPath.Length > 0 && !m_backupPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    m_backupPath += Path.DirectorySeparatorChar;
                }
            }
        }

        public void LoadFile(string fileName)
        {
            Load(XDocument.Load(fileName).Root);
        }

        /// <summary>Takes the settings that the partial document holds; the others stay as they are.</summary>
        public void LoadPartial(string partial)
        {
            XElement root = XDocument.Parse(partial).Root;
            Load(root.Name == "AutomaticBackup" ? new XElement(ROOT, root.Elements("Company").Elements()) : root);
        }

        public void Save(string fileName)
        {
            new XDocument(new XElement(ROOT,
                new XElement("CompanyPath", CompanyPath),
                new XElement("CompanyName", CompanyName),
                new XElement("CompanyGuid", CompanyGuid),
                new XElement("DBNServer", DBNServer),
                new XElement("DBN", DBN),
                new XElement("BackupPath", BackupPath),
                new XElement("UserId", UserId),
                new XElement("Password", Password),
                new XElement("IncludeCompanyName", IncludeCompanyName),
                new XElement("IncludeArchives", IncludeArchives),
                new XElement("IncludeAttachments", IncludeAttachments),
                new XElement("LogoutBeforeBackup", LogoutBeforeBackup),
                new XElement("BackupExistMode", BackupExistMode))).Save(fileName);
        }

        public BackupConfig Clone()
        {
            return (BackupConfig)MemberwiseClone();
        }

        /// <summary>Two configurations are equal when every saved setting is.</summary>
        public override bool Equals(object obj)
        {
            BackupConfig other = obj as BackupConfig;
            return other != null
                && CompanyPath == other.CompanyPath && CompanyName == other.CompanyName
                && BackupPath == other.BackupPath && UserId == other.UserId && Password == other.Password
                && IncludeCompanyName == other.IncludeCompanyName && IncludeArchives == other.IncludeArchives
                && IncludeAttachments == other.IncludeAttachments && LogoutBeforeBackup == other.LogoutBeforeBackup
                && BackupExistMode == other.BackupExistMode;
        }

        public override int GetHashCode()
        {
            return (CompanyPath + "|" + BackupPath).GetHashCode();
        }

        /// <summary>The path as the scheduled task must see it: a mapped drive becomes its UNC path.</summary>
        public static string MakeUNCPath(string path)
        {
            string unc = Win32UNC.GetUNCPath(path);
            return string.IsNullOrEmpty(unc) ? path : unc;
        }

        private void Load(XElement root)
        {
            if (root == null || root.Name != ROOT)
            {
                throw new InvalidDataException("Not a backup configuration.");
            }
            foreach (XElement e in root.Elements())
            {
                string v = e.Value;
                switch (e.Name.LocalName)
                {
                    case "CompanyPath": CompanyPath = v; break;
                    case "CompanyName": CompanyName = v; break;
                    case "CompanyGuid": CompanyGuid = v; break;
                    case "DBNServer": DBNServer = v; break;
                    case "DBN": DBN = v; break;
                    case "BackupPath": BackupPath = v; break;
                    case "UserId": UserId = v; break;
                    case "Password": Password = v; PasswordConfirm = v; break;
                    case "IncludeCompanyName": IncludeCompanyName = bool.Parse(v); break;
                    case "IncludeArchives": IncludeArchives = bool.Parse(v); break;
                    case "IncludeAttachments": IncludeAttachments = bool.Parse(v); break;
                    case "LogoutBeforeBackup": LogoutBeforeBackup = bool.Parse(v); break;
                    case "BackupExistMode": BackupExistMode = (BackupExistModeEnum)Enum.Parse(typeof(BackupExistModeEnum), v, true); break;
                }
            }
        }
    }
}
