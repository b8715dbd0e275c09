/*
 * Extension methods that turn any sequence of T into a DataTable by passing it to
 * ObjectShredder<T>.Shred, either with no target or with a caller-supplied table and LoadOption.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>
    /// To DataTable
    /// </summary>
    public static class CustomLINQtoDataSetMethods
    {

        public static DataTable CopyToDataTableAnonymous<T>(this IEnumerable<T> source)
        {
            return new ObjectShredder<T>().Shred(source, null, null);
        }

        /// <summary>
        /// The caller's table and options go to Shred unchanged, so any behaviour for a null table
        /// or options rests with Shred.
        /// </summary>
        public static DataTable CopyToDataTableAnonymous<T>(this IEnumerable<T> source, DataTable table, LoadOption? options)
        {
            return new ObjectShredder<T>().Shred(source, table, options);
        }
    }

}
