using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.DataTypes;
using Sage.Collaboration;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Data Holder Object class for the Sales Tax Authority Entity objects.
	/// </summary>
	[Serializable]
	public class SalesTaxAuthorityDHO : MaintenanceDHO
	{
		#region Constructors
		/// <summary>
		/// Parameterless constructor
		/// </summary>
		public SalesTaxAuthorityDHO()
		{
			this.m_description = String.Empty;
			this.m_id = String.Empty;
		}

		#endregion

		#region Key Related
		/// <summary>
		/// The key is always the Guid, so reading Key on a new record assigns its identity through
		/// the Guid getter.
		/// </summary>
		public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
		{
			get
			{
				return (new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>(this.Guid));
			}
		}
		#endregion

		#region Properties Get/Set

	#region Description

		/// <summary>
		/// Description.
		/// </summary>
		public  string Description
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_description;
			}

			[DebuggerStepThrough]
			set
			{
				this.m_description = value;
			}
		}
	#endregion

	#region GLAcntNumber

		/// <summary>
		/// GLAcntNumber.
		/// </summary>
		public  int GLAcntNumber
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_gLAcntNumber;
			}

			[DebuggerStepThrough]
			set
			{
				this.m_gLAcntNumber = value;
			}
		}
	#endregion

	#region Guid

		/// <summary>
		/// The database generated key.
		/// </summary>
		public override Guid Guid
		{
			// Never returns Guid.Empty: the first read of an unsaved record creates a new Guid and
			// keeps it, so later reads, Key and the insert all see the same value.
			get
			{
				// if we don't have a unique ID yet. generate one now.
				if (this.m_Guid == Guid.Empty)
				{
					this.m_Guid = Guid.NewGuid();
				}

				return this.m_Guid;
			}
			[DebuggerStepThrough]
			set
			{
				// Used when a row is read, which replaces any Guid made by an earlier read.
				this.m_Guid = value;
			}
		}
	#endregion

	#region ID

		/// <summary>
		/// ID.
		/// </summary>
		public override string ID
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_id;
			}

			[DebuggerStepThrough]
			set
			{
				this.m_id = value;
            }
        }
        #endregion

        #region Added New Property
        private int m_VendorRecordNumber;

        /// <summary>
        /// VendorRecordNumber.
        /// </summary>	        
        public int VendorRecordNumber
        {
            [DebuggerStepThrough]
            get
            {
                return m_VendorRecordNumber;
            }

            [DebuggerStepThrough]
            set
            {
                this.m_VendorRecordNumber = value;
            }
        }
        #endregion


        #region Added New Property
        private DateTime m_lastModified;

        /// <summary>
        /// LastModified.
        /// </summary>	        
        public DateTime LastModified
        {
            [DebuggerStepThrough]
            get
            {
                return m_lastModified;
            }

            [DebuggerStepThrough]
            set
            {
                this.m_lastModified = value;
            }
        }
        #endregion

	#region Rate

		/// <summary>
		/// Rate.
		/// </summary>
		public  SalesTaxRateData Rate
		{
			// Created on first read, so callers and the data layer can set Rate.Rate1 and the like
			// without a null check.
			get
			{
				if(this.m_rate == null)
				{
					this.m_rate = new SalesTaxRateData();
				}

				return this.m_rate;
			}

			[DebuggerStepThrough]
			set
			{
				// A null set here is replaced by a fresh default object on the next read.
				this.m_rate = value;
			}
		}
		private SalesTaxRateData m_rate;
	#endregion
	#endregion


		#region Property Names & Types
		/// <summary>
		/// This method returns the group number a property belongs to.  This will help determine
		/// if a property can be loaded lazily with this entity.
		/// </summary>
		/// <param name="propertyName">Name of property to get group number for.</param>
		/// <returns>The group number (index) or -1 if property doesn't exist.</returns>

		public override int GetGroupNumber(string propertyName)
		{
			// Every stored property is in group 0, so one select loads all of them. A name added
			// here must also be read in the data layer's group 0 fill, or it will count as loaded
			// without being read.
			switch ( propertyName )
			{
				case "Description":
					return 0;
				case "GLAcntNumber":
					return 0;
				case "Guid":
					return 0;
				case "ID":
					return 0;
				case "Rate":
					return 0;
				case "Revision":
					return 0;
				case "VendorRecordNumber":
					return 0;
				case "LastModified":
					return 0;
				default:
					return ( -1 );
			}
		}

		/// <summary>
		/// Names outside this entity's groups fall back to the base class.
		/// </summary>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = this.GetGroupNumber(propertyName);

			if (groupNumber >= 0)
			{
				return this.HasGroupBeenLoaded(groupNumber);
			}
			else
			{
				return base.IsPropertyLoaded(propertyName);
			}
		}
		#endregion
        #region Clone
		/// <summary>
		/// Clone (deep copy) this object.
		/// </summary>
		/// <returns>Deep copy of this DHO.</returns>		

        public override object Clone()
        {
            // The base copy leaves m_rate shared with the original, so it is cloned here. A null
            // m_rate stays null and is created on the clone's first read.
            SalesTaxAuthorityDHO clone = (SalesTaxAuthorityDHO)base.Clone();

            #region Child DHO Collections

            if (this.m_rate != null)
			{
				clone.m_rate = ( SalesTaxRateData ) m_rate.Clone();
			}
           
			#endregion

			return clone;
		}
        #endregion

		#region Data Members
		private int m_gLAcntNumber;
		private Guid m_Guid;
		private string m_description;
		private string m_id;
		#endregion

	}

}
