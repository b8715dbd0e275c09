using System;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Holds the data of a vendor credit memo and its details.
	/// </summary>
	[Serializable]
	public class VendorCreditMemoDHO : PurchaseInvoiceDHO
	{
		private EntityDHOList m_vendorCreditMemoDetails;

		#region Public Constructors

		/// <summary>
		/// Constructs an VendorCreditMemoDHO.
		/// </summary>
		public VendorCreditMemoDHO()
		{
			// Each new credit memo starts with the credit memo journal type, extended type and
			// journal-ex values, and the ledger module 'P'.
			JournalKey.Journal = JournalType.Purchase;
			ExtendedType = JournalTypesEx.XJTVendorCreditMemo;
			JournalEx = JournalExType.VendorCreditMemoEx;
			LedgerKey.Module = 'P';
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the key of the DHO that can be used as an index into a dictionary.
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
				// Return an object that represents the key based on the
				// combined key type of all child classes.
				return new KeyInfo<Guid>(JournalGUID);
			}
		}

		#region VendorCreditMemoDetails Collection
		/// <summary>
		/// A boolean indicating whether the lines association with this
		/// vendorCreditMemo has been loaded (or created if the vendorCreditMemo has
		/// not yet been saved) in memory.
		/// </summary>
		public Boolean HasVendorCreditMemoDetailsBeenLoaded
		{
			// False until the VendorCreditMemoDetails getter is first read; reading that property
			// creates the list, after which this returns true.
			get { return (m_vendorCreditMemoDetails != null); }
		}

		/// <summary>
		/// Gets the details for this vendorCreditMemo, typically many rows representing
		/// the many lines of the vendorCreditMemo.
		/// </summary>
		public EntityDHOList VendorCreditMemoDetails
		{
			get
			{
				if (m_vendorCreditMemoDetails == null)
				{
					// The list is created on first read, with a data source bound to this memo.
					m_vendorCreditMemoDetails = new EntityDHOList(
						new VendorCreditMemoDetailDHODataSource(this));
				}

				return m_vendorCreditMemoDetails;
			}
		}
		#endregion

		/// <summary>
		/// Get the group number that corresponds to this property.
		/// </summary>
		/// <returns>The group number or -1 for unknown properties.</returns>
		public override Int32 GetGroupNumber(String propertyName)
		{
			// Only VendorCreditMemoDetails belongs to a group (0); -1 makes IsPropertyLoaded defer
			// to the base class.
			if (propertyName == "VendorCreditMemoDetails")
			{
				return 0;
			}

			return (-1);
		}

		/// <summary>
		/// Indicates whether the given property is loaded in this DHO.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		/// <returns>Whether the property is loaded.</returns>
		public override Boolean IsPropertyLoaded(String propertyName)
		{
			Int32 groupNumber = GetGroupNumber(propertyName);

			if (groupNumber >= 0)
			{
				return (HasGroupBeenLoaded(groupNumber));
			}

			return (base.IsPropertyLoaded(propertyName));
		}

		/// <summary>
		/// Creates a copy of this instance of VendorCreditMemoDHO.
		/// </summary>
		/// <returns>A shallow copy of this instance of VendorCreditMemoDHO.</returns>
		public override object Clone()
		{
			VendorCreditMemoDHO result = (VendorCreditMemoDHO)base.Clone();

			// The clone gets its own list with a data source built for it instead of sharing this
			// list, and CopyFrom fills it with this memo's lines; a list that was never loaded
			// stays unloaded in the copy as well.
			if (m_vendorCreditMemoDetails != null)
			{
				VendorCreditMemoDetailDHODataSource source =
					new VendorCreditMemoDetailDHODataSource(result, false);
				result.m_vendorCreditMemoDetails = new EntityDHOList(source);

				result.m_vendorCreditMemoDetails.CopyFrom(m_vendorCreditMemoDetails);
			}

			return result;
		}

		#endregion
	}
}
