using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This class is the DHO for a MiniSalesTaxCode.  It holds just enough information to allow for updates from Reports to Zenvato Complete
	/// </summary>
	[Serializable]
	public class MiniSalesTaxCodeDHO : ZenvatoDHO
	{
		#region instance variables

		/// <summary>
		/// Null until first read; SalesTaxAuthorities then fills five empty strings.
		/// </summary>
		private string[] m_salesTaxAuthorities;
		private Guid m_guid;
		private string m_id = string.Empty;
		private string m_description = string.Empty;

		#endregion

		#region public constructor(s)

		/// <summary>
		/// Basic constructor
		/// </summary>
		public MiniSalesTaxCodeDHO()
		{
		}

		#endregion

		#region overridden base class methods

		///<summary>
		/// Gets the key for the DHO
		///</summary>
		public override KeyInfoBase Key
		{
			// Reading Key may assign a new Guid through the Guid getter.
			get { return new KeyInfo<Guid>(Guid); }
		}

		#endregion

		#region properties

		///<summary>
		///This property represents the ID of this sales tax code.
		///</summary>
		public string ID
		{
			[DebuggerStepThrough]
			get { return m_id; }
			[DebuggerStepThrough]
			set { m_id = value; }
		}

		///<summary>
		///Gets/Sets the description of the sales tax code.
		///</summary>
		public string Description
		{
			[DebuggerStepThrough]
			get { return m_description; }
			[DebuggerStepThrough]
			set { m_description = value; }
		}

		///<summary>
		///This property represents the sales tax authorities for this sales tax code.
		///</summary>
		public string[] SalesTaxAuthorities
		{
			get
			{
				if (m_salesTaxAuthorities == null)
				{
					// Five slots, one per TaxAuthority1..5 column. The loader writes indexes 0 to
					// 4, so a shorter array set through the setter would fail on load.
					m_salesTaxAuthorities = new string[5];
					for (int i = 0; i < 5; ++i)
						m_salesTaxAuthorities[i] = string.Empty;
				}
				return m_salesTaxAuthorities;
			}
			[DebuggerStepThrough]
			set { m_salesTaxAuthorities = value; }
		}

		/// <summary>
		/// Gets/Sets the Guid for this item.
		/// </summary>
		public Guid Guid
		{
			get
			{
				// An empty Guid is replaced with a new one on first read, so this property never
				// returns Guid.Empty.
				if (m_guid == Guid.Empty)
					m_guid = Guid.NewGuid();

				return m_guid;
			}
			[DebuggerStepThrough]
			set { m_guid = value; }
		}

		#endregion

		/// <summary>
		/// Method to get the group number for the specific property.  This is used 
		/// for delay loading of data.
		/// </summary>
		/// <param name="propertyName">The name of the property to be loaded.</param>
		/// <returns>The number of the group containing the given property.</returns>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "ID":
				case "Description":
				case "SalesTaxAuthorities":
				case "Guid":
				case "Revision":
					return 0;

				// If we don't handle it, call it the default group because we should
				// already have that information handled.
				default:
					// A negative group sends IsPropertyLoaded to the base class instead of the
					// group state.
					return -1;
			}
		}

		/// <summary>
		/// Since some property's on an item will trigger the loading of additional groups, 
		/// we cannot trust just the load state of the group.  This method checks to see if
		/// a property has been loaded.
		/// </summary>
		/// <param name="propertyName">The name of the property to verify.</param>
		/// <returns>Boolean indicating if the property is loaded or not.</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			if (groupNumber >= 0)
				return HasGroupBeenLoaded(groupNumber);
			else
				return base.IsPropertyLoaded(propertyName);
		}

		/// <summary>
		/// Clone this object, creating a new object with all the same properties
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			MiniSalesTaxCodeDHO newDHO = (MiniSalesTaxCodeDHO)base.Clone();

			// Copies the array so the clone and the original do not share authority slots.
			if (m_salesTaxAuthorities != null)
				newDHO.m_salesTaxAuthorities = (string[])m_salesTaxAuthorities.Clone();

			return newDHO;
		}
	}
}
