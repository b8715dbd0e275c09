using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sage.Zenvato.DataTypes.Open;

namespace Sage.Zenvato.BusinessLogic.Open
{
    /// <summary>
    /// The company data sets of one folder (the Open Company window's folder list): the companies of the
    /// database server (CompanyDirectory, the engine's database directory) whose data folder is the folder
    /// itself or one of its sub-folders, by name. The last-modified time is that of the data set's company
    /// file. The include choice (same version, same flavour) would narrow by the data sets' version and
    /// flavour, which the engine's directory does not give (DatabaseInfo's Version and FlavorCode stay
    /// empty), so every data set found is listed.
    /// </summary>
    public class DirectoryCompanyPathList
    {
        private const string COMPANY_FILE = "COMPANY.DAT";

        private readonly string m_path;
        private readonly CompanyInclude m_includes;

        public DirectoryCompanyPathList(string path, CompanyInclude includes)
        {
            m_path = path;
            m_includes = includes;
        }

        public List<CompanyPathInfo> GetCompanyPaths()
        {
            string folder = Normalize(m_path);
            var companies = new List<CompanyPathInfo>();
            foreach (DatabaseInfo info in CompanyDirectory.Instance.GetCompanyList(CompanyContext.DBServer))
            {
                string dataPath = Normalize(info.DbPath);
                if (!string.Equals(dataPath, folder, StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(Normalize(Path.GetDirectoryName(dataPath)), folder, StringComparison.OrdinalIgnoreCase))
                    continue;
                companies.Add(new CompanyPathInfo
                {
                    Name = info.CompanyName,
                    Path = info.DbPath,
                    Guid = info.CompanyGuid,
                    LastModified = File.GetLastWriteTime(Path.Combine(info.DbPath, COMPANY_FILE)),
                });
            }
            return companies.OrderBy(c => c.Name, StringComparer.CurrentCultureIgnoreCase).ToList();
        }

        private static string Normalize(string path)
        {
            return string.IsNullOrEmpty(path) ? string.Empty : Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }
    }
}
