/*
 * Turns settings text into a list of rows, each a list of trimmed tab-separated fields; carriage
 * returns are dropped, and blank lines and lines starting with // are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Forms = System.Windows.Forms;
namespace BribeVio
{
    public static class SettingsFileReader
    {
        public static List<List<string>> ParseSettingsFile(string text)
        {
            var lines = text.Replace("\r", "").Split("\n".ToCharArray()).ToList();
            lines.RemoveAll(l => l.Trim().StartsWith("//"));
            return (from l in lines
                    where l.Trim() != ""
                    select (from f in l.Split("\t".ToCharArray())
                            select f.Trim()).ToList()).ToList();
        }


    }
}
