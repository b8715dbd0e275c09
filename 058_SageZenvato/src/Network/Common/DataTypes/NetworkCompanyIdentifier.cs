/*
 * Identifies a company by GUID and file URI, with an equality that ignores FullSync and the folder
 * part of the path. Two instances are equal when their Ids match and the last path component of
 * each URI is the same, ignoring case. The hash code combines the same two parts, so it agrees
 * with Equals.
 */
using System;
using System.IO;

namespace Sage.Zenvato.Network.Common.DataTypes
{
    [Serializable()]
    public class NetworkCompanyIdentifier
    {
        /// <summary>
        /// GUID for the company
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Company file URI
        /// </summary>
        public Uri UniversalIdentifier { get; set; }
        /// <summary>
        /// Flag on whether to forcefully sync all transactions regardless of the lastUpdated timestamp
        /// </summary>
        public bool FullSync { get; set; }

        public override bool Equals(object obj)
        {
            bool result = false;
            if (obj is NetworkCompanyIdentifier nco)
            {
                result = Id == nco.Id;
                if (result)
                {
                    string fileNameOne = Path.GetFileName(UniversalIdentifier.LocalPath.TrimEnd(Path.DirectorySeparatorChar));
                    string fileNameTwo = Path.GetFileName(nco.UniversalIdentifier.LocalPath.TrimEnd(Path.DirectorySeparatorChar));
                    result = String.Equals(fileNameOne, fileNameTwo, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            return result;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode() + StringComparer.InvariantCultureIgnoreCase.GetHashCode(Path.GetFileName(UniversalIdentifier.LocalPath.TrimEnd(Path.DirectorySeparatorChar)));
        }

        public override string ToString()
        {
            return $"Id:{Id}, Uri:{UniversalIdentifier}";
        }
    }
}
