/*
 * Holds one link between a permission guid and a role guid for the data access layer. Its Key
 * wraps RoleGuid alone, so two links with the same role produce equal key values. Both properties
 * belong to load group 0. IsPropertyLoaded maps a property name to its group through
 * GetGroupNumber and asks whether that group was loaded; it hands any other name to the base
 * class.
 */
using System;
using System.Diagnostics;

using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Summary description for UserRole DHO
	/// </summary>
	[Serializable]
	public class UserRoleDHO : ZenvatoDHO
	{

        public UserRoleDHO()
            : base()
		{

		}

		/// <summary>
		/// Gets the value for the Key property of this entity.  Used to locate this
		/// entity in the EntityCache.
		/// </summary>
		public override KeyInfoBase Key
		{
			get { return new KeyInfo<Guid>(RoleGuid); }
		}

        #region Properties

        private Guid m_permissGuid;

        public Guid PermissGuid
 		{
			[DebuggerStepThrough]
			get { return m_permissGuid; }
			[DebuggerStepThrough]
            set { m_permissGuid = value; }
		}

        private Guid m_roleGuid;

        public Guid RoleGuid
 		{
			[DebuggerStepThrough]
			get { return m_roleGuid; }
			[DebuggerStepThrough]
            set { m_roleGuid = value; }
		}

        #endregion

        public override int GetGroupNumber(string propertyName)
        {
            // -1 marks a name outside this class's groups, which is what makes IsPropertyLoaded
            // fall back to the base check.
            int groupNumber = -1;

            switch (propertyName)
            {
                case "PermissGuid":
                case "RoleGuid":
                    {
                        groupNumber = 0;
                    } break;
            }

            return groupNumber;
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                // For example, "RoleGuid" maps to group 0, so once group 0 is loaded both
                // properties report as loaded.
                return HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);
            }
        }

        #region ICloneable Members

		/// <summary>
		/// Does member-wise copy
		/// </summary>
        public override object Clone()
        {
            // No fields are added beyond the base copy; the cast only returns the derived type.
            UserRoleDHO dho = (UserRoleDHO)base.Clone();

            return dho;
        }

        #endregion
    }
}
