/*
 * Holds the worker's debug, staged and mode options; Create returns debug and staged both off with
 * an empty mode.
 */
using System.Runtime.InteropServices;

namespace Sage.Core.Pendo
{
    [Guid("015F3EC1-790F-486B-BFB5-4C4E1573E167")]
    [ComDefaultInterface(typeof(IOPSettings))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class OPSettings : IOPSettings
    {
        internal static OPSettings Create()
        {
            return new OPSettings(false, false);
        }

        public string Mode { get; set; } = "";

        public OPSettings(bool isDebug, bool isStaged, string mode = "")
        {
            IsDebug = isDebug;
            IsStaged = isStaged;
            Mode = mode;
        }

        public bool IsDebug { get; set; }

        public bool IsStaged { get; set; }

        public bool IsModePP { get { return Mode.EqualsInvariant("pp") || Mode.EqualsInvariant("preprod"); } }

        public bool IsModeQA { get { return Mode.EqualsInvariant("qa"); } }

        /// <summary>
        /// An empty or null mode counts as production, so default settings give IsModePROD true and
        /// the PP and QA checks false. Both "pp" and "preprod" select PP.
        /// </summary>
        public bool IsModePROD { get { return string.IsNullOrEmpty(Mode) || Mode.EqualsInvariant("prod"); } }
    }
}
