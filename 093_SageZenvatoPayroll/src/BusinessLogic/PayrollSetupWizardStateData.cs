using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// What the payroll setup wizard keeps between its runs for the open company (the page it was
    /// left on, the registrations it found): values by category and name, in a file of the
    /// company's data folder, written at each change.
    /// </summary>
    public sealed class PayrollSetupWizardStateData : IDisposable
    {
        private const string FileName = "PRWizardState.dat";

        private static PayrollSetupWizardStateData s_instance;

        private readonly string m_path;
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private PayrollSetupWizardStateData(string path)
        {
            m_path = path;
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length == 3)
                    {
                        m_values[Key(parts[0], parts[1])] = parts[2];
                    }
                }
            }
        }

        /// <summary>The state of the open company's wizard, read on first use.</summary>
        public static PayrollSetupWizardStateData Instance
        {
            get
            {
                string path = Path.Combine(CompanyContext.Instance.CompanyDataPath ?? string.Empty, FileName);
                if (s_instance == null || s_instance.m_path != path)
                {
                    s_instance = new PayrollSetupWizardStateData(path);
                }
                return s_instance;
            }
        }

        public int GetIntegerValue(string category, string name, int defaultValue)
        {
            int value;
            string text;
            return (m_values.TryGetValue(Key(category, name), out text) && int.TryParse(text, out value)) ? value : defaultValue;
        }

        public void SaveIntegerValue(string category, string name, int value)
        {
            SaveStringValue(category, name, value.ToString());
        }

        public string GetStringValue(string category, string name, string defaultValue)
        {
            string text;
            return m_values.TryGetValue(Key(category, name), out text) ? text : defaultValue;
        }

        public void SaveStringValue(string category, string name, string value)
        {
            m_values[Key(category, name)] = (value ?? string.Empty).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
            Write();
        }

        public void DeleteValue(string category, string name)
        {
            if (m_values.Remove(Key(category, name)))
            {
                Write();
            }
        }

        /// <summary>Lets go of the company's state (the next use reads it again).</summary>
        public void Dispose()
        {
            if (ReferenceEquals(s_instance, this))
            {
                s_instance = null;
            }
        }

        private static string Key(string category, string name)
        {
            return category + "\t" + name;
        }

        private void Write()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in m_values)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(m_path, lines.ToArray(), Encoding.UTF8);
        }
    }
}
