using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This is the main extended DHO Class for Quote.
	/// </summary>
	[Serializable]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Naturally this class is highly coupled with other related classes")]
	public class QuoteDHO : InvoiceDHO
	{
		private EntityDHOList m_journalQuoteDetails;

		private System.Nullable<DateTime> m_goodThruDate = null;

		private int m_empRecordNumber;

		private string m_comment = string.Empty;

		private string m_comment3 = string.Empty;

		/// <summary>
		/// Default Constructor for the QuoteDHO.
		/// </summary>
		public QuoteDHO()
			: base()
		{
			// Every quote lives in the sales journal and is told apart from invoices by
			// JournalExType.Quote.
			this.JournalKey.Journal = JournalType.Sales;
			this.JournalEx = JournalExType.JournalQuoteEx;
		}

		/// <summary>
		/// This property overrides the default Key, and gives us back a guid based key.
		/// </summary>
		public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
		{
			// Quotes are identified by their journal GUID rather than the base key. A new KeyInfo
			// is built on each call.
			get { return new KeyInfo<Guid>(this.JournalGUID); }
		}

		public string Comment
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_comment; }

			[System.Diagnostics.DebuggerStepThrough]
			set { m_comment = value; }
		}

		public System.Nullable<DateTime> GoodThruDate
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_goodThruDate; }

			[System.Diagnostics.DebuggerStepThrough]
			set { m_goodThruDate = value; }
		}

		public int EmpRecordNumber
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_empRecordNumber; }

			[System.Diagnostics.DebuggerStepThrough]
			set { m_empRecordNumber = value; }
		}

		public string Comment3
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_comment3; }

			[System.Diagnostics.DebuggerStepThrough]
			set { m_comment3 = value; }
		}

		/// <summary>
		/// Gets whether the JournalQuoteDetails property has been loaded.
		/// </summary>
		public bool HasJournalQuoteDetailsBeenLoaded
		{
			// This reports whether the detail list has been created without creating it, unlike
			// JournalQuoteDetails.
			get { return (null != m_journalQuoteDetails); }
		}

		/// <summary>
		/// Returns the JournalQuoteDetails.
		/// </summary>
		public EntityDHOList JournalQuoteDetails
		{
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "It is used by the DataBinderStateManager class.")]
			get
			{
				// The detail list is created on first access through a data source bound to this
				// quote. After that the same list instance is returned.
				if (null == m_journalQuoteDetails)
				{
					QuoteDetailDHODataSource dataSource = new QuoteDetailDHODataSource(this);
					m_journalQuoteDetails = new EntityDHOList(dataSource);
				}

				return m_journalQuoteDetails;
			}
		}
		/// <summary>Returns the Property's Group number that it resides in.</summary>
		/// <param name="propertyName">Name of the property to check.</param>
		/// <returns>The group number that the property resides in..</returns>
		/// <remarks>Returns -1 if property is not found.</remarks>
		public override int GetGroupNumber(string propertyName)
		{
			// All quote-specific properties, including the lazily loaded details, belong to group
			// 0. Names not listed return -1.
			switch (propertyName)
			{
				case "Comment":
				case "JournalQuoteDetails":
                case "GoodThruDate":
				case "EmpRecordNumber":
				case "Comment3":
				{
					return 0;
				}
				default:
				{
					break;
				}
			}

			return -1;
		}

		/// <summary>
		/// Determines if the property is loaded.
		/// </summary>
		/// <param name="propertyName">Name of the property that requires checking.</param>
		/// <returns>A boolean signifying if the property is loaded or not.</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			// Quote properties are loaded when their group is. A name outside this class is
			// answered by the base class.
			if(0 <= groupNumber)
			{
				return base.HasGroupBeenLoaded(groupNumber);
			}
			return base.IsPropertyLoaded(propertyName);
		}


		/// <summary>
		/// Returns a clone of the current instance.
		/// </summary>
		/// <returns>Clone of the current item.</returns>
		public override object Clone()
		{
			QuoteDHO dho = (QuoteDHO)base.Clone();
			// Details are copied only if they were loaded. Otherwise the clone's field stays null
			// and the clone loads its own details on first access.
			if(null != m_journalQuoteDetails)
			{
				QuoteDetailDHODataSource dataSource = new QuoteDetailDHODataSource(this, false);
			// The clone gets its own list filled by copying, so edits to one quote's details do
			// not change the other's list.
			dho.m_journalQuoteDetails = new EntityDHOList(dataSource);
				dho.m_journalQuoteDetails.CopyFrom(m_journalQuoteDetails);
			}
			return dho;
		}
	}
}
