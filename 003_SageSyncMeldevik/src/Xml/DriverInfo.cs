/*
 * Property classes for a result, which holds status, severity and errors, and for a sync GUID with
 * its list of drivers. Drivers and Errors are named List subclasses.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Sage.Sync.Meldevik.Xml
{
    public sealed class Drivers : System.Collections.Generic.List<Driver> {}

    public sealed class Errors : System.Collections.Generic.List<Error> {}

    public sealed class ResultInfo
    {
        /// <summary>
        /// Every new ResultInfo gets an empty Errors list, so errors can be added without a null
        /// check. DriverInfo sets no such default, so its Drivers starts null.
        /// </summary>
        public ResultInfo()
        {
            this.Errors = new Errors();
        }

        public int Status { get; set; }

        public int Severity { get; set; }

        public Errors Errors { get; set; }
    }

    public sealed class Error
    {
        public string ErrorId { get; set; }

        public string ErrorDescription { get; set; }

        public string CallStack { get; set; }

        public string Source { get; set; }
    }

    public sealed class DriverInfo
    {
        public string SyncGuid { get; set; }

        public Drivers Drivers { get; set; }
    }

    public sealed class Driver
    {
        public string Type { get; set; }

        public string ProgId { get; set; }

        public string Action { get; set; }

        public string Version { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Prints all five fields on one line, for example "Type=A ProgId=B Action=C Version=1
        /// Description=D". A null field prints as empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Type={0} ProgId={1} Action={2} Version={3} Description={4}",
                Type, ProgId, Action, Version, Description);
        }
    }
}
