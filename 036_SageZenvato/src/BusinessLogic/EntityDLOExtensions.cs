using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// Key translation of the table classes, as the entities call it on their DLO.
    /// </summary>
    public static class EntityDLOExtensions
    {
        /// <summary>
        /// The record that one key (an ID, a record number) finds, named by its other key: the
        /// record is read and the key of the requested kind is taken from it.
        /// </summary>
        public static T TranslateKeyTo<T>(this EntityDLO dlo, KeyInfoBase fromKey, DbOperationContext dbOperation)
            where T : KeyInfoBase, new()
        {
            EntityDHO dho = dlo.Load(fromKey, dbOperation);
            T key = dho.Key as T;
            if (key == null)
            {
                throw new ArgumentException("The record's key is not a " + typeof(T).Name + ".", "T");
            }
            return key;
        }
    }
}
