/*
 * Reads, updates and deletes name=value settings in a sectioned text file, opening the file again
 * on every call instead of keeping it in memory. Subclasses supply InternalLoad, which the
 * constructor calls with the path, and use the protected GetValue, SetValue and RemoveSetting
 * helpers. Section headers are lines that start with "[", and section and key names match without
 * regard to case. SetValue and RemoveSetting read every line, edit a list copy through the private
 * helpers, then write the whole file back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VelriNix
{
    public abstract class IniFileBase
    {
        protected abstract void InternalLoad(string path);

        /// <summary>
        /// The override of InternalLoad runs from here, before the subclass constructor body has
        /// run, so it cannot rely on anything that body sets.
        /// </summary>
        public IniFileBase(string path)
        {
            InternalLoad(path);
        }

        /// <summary>
        /// Lines above the first header count as category "", so passing "" finds keys outside any
        /// section. The first matching key wins and later duplicates are not read. A header must
        /// start at column one, so "  [A]" is treated as an ordinary line. The category is compared
        /// exactly as passed, so "[A]" does not match section A here.
        /// </summary>
        protected string GetValue(string path, string category, string name, string defaultValue = null)
        {
            var lines = File.ReadAllLines(path);

            string currentCategory = "";
            foreach (string line in lines)
            {
                if (line.StartsWith("["))                   // Look for section header
                {
                    currentCategory = line.Trim(new char[] { '[', ']' }).Trim();
                }
                else if (string.Compare(currentCategory, category, true) == 0)             // Find our category
                {
                    // The line is split on the first '=' only, so for "a=b=c" the value "b=c" is
                    // returned.
                    string[] parts = line.Trim().Split("=".ToCharArray(), 2);
                    if (parts.Length >= 2 && string.Compare(parts[0].Trim(), name, true) == 0)       // Find our name
                    {
                        return parts[1].Trim();                 // Found it
                    }
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// The first matching key's line is replaced, or a new line is added. The file must already
        /// exist, because ReadAllLines throws FileNotFoundException otherwise.
        /// </summary>
        protected void SetValue(string path, string category, string name, string value)
        {
            var lines = File.ReadAllLines(path);
            var newLines = getNewLines(category, name, value, lines.ToList());

            File.WriteAllLines(path, newLines);
        }

        protected void RemoveSetting(string path, string category, string name)
        {
            var lines = File.ReadAllLines(path);
            var newLines = getLinesWithoutSetting(category, name, lines.ToList());

            File.WriteAllLines(path, newLines);
        }

        private static List<string> getNewLines(string category, string name, string value, List<string> lines)
        {
            // Brackets are stripped from the category, so "[Main]" and "Main" name the same
            // section.
            category = category.Trim(new char[] { '[', ']' }).Trim();
            string currentCategory = "";
            // The existing line is replaced whole, so its spacing around '=' and the casing of its
            // key are lost.
            string newLine = name + "=" + value;

            int index = -1;
            // Holds the index of the last line seen inside the target section, so a new key goes
            // at the end of that section. Example: for "[A]","x=1","y=2","[B]" and key z in A it
            // ends at 2, and "z=..." is inserted at 3, just before "[B]".
            int lineAfterSectionHeader = -1;
            // The loop runs over a copy, so the list can be changed when a match is found.
            foreach (string line in lines.ToList())
            {
                index++;

                if (line.StartsWith("["))                   // Look for section header
                {
                    currentCategory = line.Trim(new char[] { '[', ']' }).Trim();
                }
                else if (string.Compare(currentCategory, category, true) == 0)             // Find our category
                {
                    lineAfterSectionHeader = index;
                    string[] parts = line.Trim().Split("=".ToCharArray());
                    if (parts.Length >= 2 && string.Compare(parts[0].Trim(), name, true) == 0)       // Find our name
                    {
                        lines[index] = newLine;
                        return lines;
                    }
                }
            }

            if (lineAfterSectionHeader > -1)
            {
                lines.Insert(lineAfterSectionHeader + 1, newLine);
                return lines;
            }

            // If no section with that name was found, a new header and the line are added at the
            // end of the file.
            lines.Add("[" + category + "]");
            lines.Add(newLine);
            return lines;
        }
        /// <summary>
        /// Removes only the first matching line and leaves the section header in place even if the
        /// section is now empty. When nothing matches, the list is returned unchanged.
        /// </summary>
        private static List<string> getLinesWithoutSetting(string category, string name, List<string> lines)
        {
            category = category.Trim(new char[] { '[', ']' }).Trim();
            string currentCategory = "";

            int index = -1;
            foreach (string line in lines.ToList())
            {
                index++;

                if (line.StartsWith("["))                   // Look for section header
                {
                    currentCategory = line.Trim(new char[] { '[', ']' }).Trim();
                }
                else if (string.Compare(currentCategory, category, true) == 0)             // Find our category
                {
                    string[] parts = line.Trim().Split("=".ToCharArray());
                    if (parts.Length >= 2 && string.Compare(parts[0].Trim(), name, true) == 0)       // Find our name
                    {
                        lines.RemoveAt(index);
                        return lines;
                    }
                }
            }

            return lines;
        }
    }
}
