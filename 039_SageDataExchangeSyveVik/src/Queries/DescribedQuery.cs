/*
 * Gives data queries a schema description, found by the name each derived query supplies, and
 * reports delta support when that description names a delta property. AccountExtensions adds an
 * account balance for today, which ReflectionHelper can reach as the method term
 * EndOfDayBalance().
 */
using System;
using Newtonsoft.Json;
using Sage.Data.Exchange.Model;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Data.Exchange.SyveVik.Queries
{
    public static class AccountExtensions
    {
        /// <summary>
        /// Returns the ending balance as of today's date, or zero when that lookup throws any
        /// exception.
        /// </summary>
        public static decimal EndOfDayBalance(this Account account)
        {
            try
            {
                return account.GetEndingBalance(DateTime.Today);
            }
            catch
            {
                return Decimal.Zero;
            }
        }
    }
    public abstract class DescribedQuery : DataQuery
    {
        protected abstract string SchemaName { get; }

        public SchemaDescription SchemaDesc
        {
            get
            {
                // Looked up on first read and then cached; it stays null while no description
                // matches SchemaName, so the search repeats on later reads.
                if (_schemaDescription == null)
                {
                    _schemaDescription = SchemaDescription.SchemaDescriptions.Find(s => s.Name == SchemaName);
                }
                return _schemaDescription;
            }
        }

        protected override DataQueryCapabilities OnGetCapabilities()
        {
            var schemaDescription = SchemaDesc;

            DataQueryCapabilities result = base.OnGetCapabilities();
            // A non-empty DeltaProperty ORs the Delta flag into the base capabilities; otherwise
            // the base value is returned unchanged.
            if (!string.IsNullOrEmpty(schemaDescription.DeltaProperty))
            {
                result |= DataQueryCapabilities.Delta;
            }

            return result;
        }

        private SchemaDescription _schemaDescription;
    }
}
