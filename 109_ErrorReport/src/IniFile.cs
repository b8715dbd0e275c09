using System;
using System.Collections.Generic;
using System.IO;

namespace ErrorReport
{
    /// <summary>
    /// An INI file of the forms product ([SECTION] lines, then key=value lines). Sections and keys match
    /// without regard to case, as the Windows profile functions do; writing keeps the other lines as they are.
    /// </summary>
    public class IniFile
    {
        readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        /// <summary>The value of the key, or "" when the file, section or key is missing.</summary>
        public string Read(string section, string key)
        {
            List<string> lines = Lines();
            int at = Find(lines, section, key);
            return at < 0 ? "" : lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
        }

        public bool KeyExists(string section, string key)
        {
            return Find(Lines(), section, key) >= 0;
        }

        /// <summary>Sets the key, adding the section and the key when they are missing.</summary>
        public void Write(string section, string key, string value)
        {
            List<string> lines = Lines();
            int at = Find(lines, section, key);
            if (at >= 0)
            {
                lines[at] = key + "=" + value;
            }
            else
            {
                int start = SectionStart(lines, section);
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                else
                {
                    int end = start + 1;
                    while (end < lines.Count && !lines[end].TrimStart().StartsWith("[")) end++;
                    while (end > start + 1 && lines[end - 1].Trim() == "") end--;
                    lines.Insert(end, key + "=" + value);
                }
            }
            File.WriteAllLines(path, lines);
        }

        public void DeleteKey(string section, string key)
        {
            List<string> lines = Lines();
            int at = Find(lines, section, key);
            if (at >= 0)
            {
                lines.RemoveAt(at);
                File.WriteAllLines(path, lines);
            }
        }

        List<string> Lines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        static int SectionStart(List<string> lines, string section)
        {
            return lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
        }

        static int Find(List<string> lines, string section, string key)
        {
            int start = SectionStart(lines, section);
            if (start < 0) return -1;
            for (int i = start + 1; i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
