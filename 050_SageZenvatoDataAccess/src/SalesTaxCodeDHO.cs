using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes;
using Sage.Collaboration;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Data Holder Object class for the Sales Tax Code Entity objects.
	/// </summary>
	[Serializable]
	public class SalesTaxCodeDHO : MaintenanceDHO
	{
		#region Constructors
		/// <summary>
		/// Parameterless constructor
		/// </summary>
		public SalesTaxCodeDHO()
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

	#region Guid

		/// <summary>
		/// The database generated key.
		/// </summary>
		public override Guid Guid
		{
			// Never returns Guid.Empty: the first read of an unsaved record creates a new Guid and
			// keeps it, so later reads and Key stay consistent.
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

	#region SalesTaxAuthorities

		/// <summary>
		/// SalesTaxAuthorities.
		/// </summary>
		public  string[] SalesTaxAuthorities
		{
			// On first read this gives five empty authority slots, never nulls. An array set from
			// outside keeps whatever length and contents it has, and setting null brings back the
			// five defaults on the next read.
			get
			{
				// chk for NULL
				if (this.m_salesTaxAuthorities == null)
				{
					this.m_salesTaxAuthorities = new string[5];
					for (int i=0; i<5; i++)
					{
						this.m_salesTaxAuthorities[ i ] = String.Empty;
					}
				}

				return this.m_salesTaxAuthorities;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_salesTaxAuthorities = value;
			}
		}
		#endregion

	#region TaxFreight

		/// <summary>
		/// TaxFreight.
		/// </summary>
		public  bool TaxFreight
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_taxFreight;
			}

			[DebuggerStepThrough]
			set
			{
				this.m_taxFreight = value;
			}
		}
		#endregion
	#endregion


		#region Property Names & Types
		/// <summary>
		/// This method returns the group number a property belongs to.  This will help determine
		/// if a property can be loaded lazily with this entity.
		/// </summary>
		/// <param name="propertyName">Name of property to get group number for.</param>
		/// <returns>The group number (index) or -1 if property doesn't exist.</returns>
		
		public override int GetGroupNumber (string propertyName)
		{
			// All properties are in group 0; names not listed return -1 and IsPropertyLoaded asks
			// the base class.
			switch ( propertyName )
			{
				case "Description":
					return 0;
				case "Guid":
					return 0;
				case "ID":
					return 0;
				case "Revision":
					return 0;
				case "SalesTaxAuthorities":
					return 0;
				case "TaxFreight":
					return 0;
				default:
					return ( -1 );
			}
		}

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
            // The base copy would share the array, so it is copied here. Copying the array alone
            // is enough, since its strings cannot be changed in place. A null array stays null and
            // gets its defaults on the clone's first read.
            SalesTaxCodeDHO clone = (SalesTaxCodeDHO)base.Clone();

            #region Child DHO Collections

            if (m_salesTaxAuthorities != null)
			{
				clone.m_salesTaxAuthorities = (string[])m_salesTaxAuthorities.Clone ();
			}

			#endregion

			return clone;
		}
        #endregion

		#region Data Members
		private Guid m_Guid;
		private string[] m_salesTaxAuthorities;
		private bool m_taxFreight;
		private string m_description;
		private string m_id;
		#endregion

	}

}
