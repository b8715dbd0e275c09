using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    static class RevisionExtension
    {
        /// <summary>
        /// Converts the revision number, if available to a type int without throwing an exception.  
        /// </summary>
        /// <param name="revision"></param>
        /// <returns>The revision number as an int, or zero if not available.</returns>
        public static uint ToInt(this Revision revision)
        {
            // Any other Revision kind maps to 0 rather than throwing.
            if(revision is IntRevision intRevision)
            {
                return intRevision.RevisionNumber;
            }

            return 0;
          
        }
    }
}
