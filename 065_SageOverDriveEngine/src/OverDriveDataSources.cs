/*
 * A top-level container that groups every configured data source with global update settings and a
 * modification timestamp.
 */
using System;
using System.Collections.Generic;

namespace Sage.OverDrive.Engine
{
    public class OverDriveDataSources
    {
        public List<OverDriveDataSource> DataSources { get; set; }
        public bool AllowBackgroundUpdates { get; set; }
        public List<DateTime> UpdateCheckTimes { get; set; }
        public DateTime LastModified { get; set; }
    }
}
