using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using ICSharpCode.SharpZipLib.Zip;

namespace ErrorReport
{
    /// <summary>
    /// Gathers what support needs into the zip: the configuration, Settings.INI, Support.INI, the product's
    /// logs, the company's files and its data (AUF) file, and the system-requirements report.
    /// </summary>
    public class GatherFiles
    {
        /// <summary>Runs on the gather thread; the progress bar is moved through its dispatcher.</summary>
        public void GatherAllFiles(string zipPath, ZipOutputStream zipOutput, FilePathsFunction filePath, ProgressBar progress)
        {
            Gather(zipPath, zipOutput, filePath, percent => progress.Dispatcher.Invoke(() => progress.Value = percent));
        }

        /// <summary>The files gathered, in order, each under its folder's name in the zip.</summary>
        public static List<Tuple<string, string>> FilesToGather(FilePathsFunction filePath)
        {
            var files = new List<Tuple<string, string>>
            {
                Tuple.Create("Config/" + Path.GetFileName(filePath.ConfigFile), filePath.ConfigFile),
                Tuple.Create("LocalAppData/Settings.INI", Path.Combine(filePath.LocalAppDataDir(), "Settings.INI")),
                Tuple.Create("ProgramFiles/Support.INI", Path.Combine(filePath.ProgramFiles(), "Support.INI")),
            };
            if (Directory.Exists(filePath.ProgramData()))
                files.AddRange(Directory.GetFiles(filePath.ProgramData(), "*.log").OrderBy(f => f).Select(f => Tuple.Create("ProgramData/" + Path.GetFileName(f), f)));
            if (filePath.CompanyDir() != "" && Directory.Exists(filePath.CompanyDir()))
                files.AddRange(Directory.GetFiles(filePath.CompanyDir()).OrderBy(f => f).Select(f => Tuple.Create("Company/" + Path.GetFileName(f), f)));
            if (filePath.AufFile() != "")
                files.Add(Tuple.Create("Data/" + Path.GetFileName(filePath.AufFile()), filePath.AufFile()));
            // Those that exist, each file once.
            return files.Where(f => File.Exists(f.Item2)).GroupBy(f => Path.GetFullPath(f.Item2)).Select(g => g.First()).ToList();
        }

        static bool SamePath(string a, string b) => b != null && string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), StringComparison.OrdinalIgnoreCase);

        /// <summary>Writes the gathered files and the report into the zip; progress gets 0 to 100.</summary>
        public static void Gather(string zipPath, ZipOutputStream zipOutput, FilePathsFunction filePath, Action<int> progress)
        {
            List<Tuple<string, string>> files = FilesToGather(filePath).Where(f => !SamePath(f.Item2, zipPath)).ToList();
            for (int i = 0; i < files.Count; i++)
            {
                try
                {
                    using (FileStream source = new FileStream(files[i].Item2, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        zipOutput.PutNextEntry(new ZipEntry(files[i].Item1) { DateTime = File.GetLastWriteTime(files[i].Item2) });
                        source.CopyTo(zipOutput);
                        zipOutput.CloseEntry();
                    }
                }
                catch (IOException e)
                {
                    filePath.LogToFile("Gather: " + files[i].Item2 + ": " + e.Message);
                }
                progress?.Invoke((i + 1) * 100 / (files.Count + 1));
            }
            byte[] report = Encoding.UTF8.GetBytes(filePath.GetRequirementsValues());
            zipOutput.PutNextEntry(new ZipEntry("SystemRequirements.txt") { DateTime = DateTime.Now });
            zipOutput.Write(report, 0, report.Length);
            zipOutput.CloseEntry();
            progress?.Invoke(100);
        }
    }
}
