// Sage.Zenvato.Common.Logging.LogCategoryType: the program log's categories under the names 090 writes with
// (the categories themselves are 086's LogFile.LogCategory).
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Common.Logging
{
    public static class LogCategoryType
    {
        public const LogFile.LogCategory AIDocCapture = LogFile.LogCategory.AIDocCapture;
    }
}
