using System;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.DataTypes;
namespace Sage.Zenvato.DataAccess
{
	///<summary>Data Hold Object for the LSGLEntryDetail database table.</summary>
    [Serializable]
    public class GJEntryDetailDHO : TransactionDetailDHO

    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public GJEntryDetailDHO()
        {
            // Journal starts at the enum's default value and does not depend on whatever the base
            // class sets.
            Journal = default(JournalType);
        }





		/// <summary>
		/// Get the primary key for this class.
		/// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                // This entity is identified by its GUID, not by a numeric record number.
                return new KeyInfo<Guid>(GUID);
            }
        }

        public override int GetGroupNumber(string propertyName)
        {
            // No property belongs to a group, so IsPropertyLoaded always falls through to the base
            // class.
            return -1;
        }

        /// <summary>
        /// This method determines whether or not the property has been loaded
        /// </summary>
        /// <param name="propertyName">The property being checked</param>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNum = GetGroupNumber(propertyName);
            if (groupNum >= 0)
            {
                return HasGroupBeenLoaded(groupNum);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName); //no group number so we use base behavior (i.e. return false)
            }
        }

        ///<summary>
        ///Makes a shallow copy of this DHO.
        ///</summary>
        ///<returns>
        ///A shallow copy of this DHO.
        ///</returns>
        public override object Clone()
        {
            GJEntryDetailDHO newDHO = base.Clone() as GJEntryDetailDHO;
            // Adds no deep copies of its own, so any reference fields stay shared with the
            // original.
            return newDHO;
        }
	}
}
