/*
 * Mutable property bag with no logic, carrying two versions, a setup file name, a required flag
 * and a URL string.
 */
using System;

namespace Sage.Zenvato.ClientSync.DataTypes
{
    internal class UpdateInfo
    {
        public Version TargetVersion { get; set; }
        public Version UpdateVersion { get; set; }
        public string SetupFileName { get; set; }
        public bool Required { get; set; }
        public string AboutUrl { get; set; }
    }
}
