/*
 * Extends an accounting invoice holder with sales-specific fields and a detail-line list. The
 * constructor tags each instance as a sales journal entry. The detail list is created lazily on
 * first read. The class's own properties map to load group 0, so IsPropertyLoaded checks that
 * group before deferring to the base class. Clone copies detail lines only when they were loaded.
 */
using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	[Serializable()]
	public class SalesInvoiceDHO : AccountingInvoiceDHO
	{
		#region Fields
		private int m_empRecordNumber;
		private string m_comment = String.Empty;
		private string m_comment3 = String.Empty;
		private string m_quoteIDForSales = String.Empty;
		private string m_returnAuthorization = String.Empty;
		private EntityDHOList m_salesInvoiceDetails = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Runs after the base constructor, so every new instance is tagged with the sales journal,
		/// the sales invoice journal type and ledger module 'R'.
		/// </summary>
		public SalesInvoiceDHO()
			: base()
		{
			this.JournalKey.Journal = JournalType.Sales;
			this.JournalEx = JournalExType.SalesInvoiceEx;
			this.LedgerKey.Module = 'R';
		}
		#endregion

		#region Properties

		/// <summary>
		/// Builds a new key from the current JournalGUID on each read, so the key follows any later
		/// change to that GUID.
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
				return new KeyInfo<Guid>(this.JournalGUID);
			}
		}

		public string Comment
		{
			[DebuggerStepThrough()]
			get
			{
				return this.m_comment;
			}
			[DebuggerStepThrough()]
			set
			{
				this.m_comment = value;
			}
		}

		public string Comment3
		{
			[DebuggerStepThrough()]
			get
			{
				return this.m_comment3;
			}
			[DebuggerStepThrough()]
			set
			{
				this.m_comment3 = value;

			}
		}

		public int EmpRecordNumber
		{
			[DebuggerStepThrough()]
			get
			{
				return this.m_empRecordNumber;
			}
			[DebuggerStepThrough()]
			set
			{
				this.m_empRecordNumber = value;
			}
		}

		public string QuoteIDForSales
		{
			[DebuggerStepThrough()]
			get
			{
				return this.m_quoteIDForSales;
			}
			[DebuggerStepThrough()]
			set
			{
				this.m_quoteIDForSales = value;
			}
		}

		public string ReturnAuthorization
		{
			[DebuggerStepThrough()]
			get
			{
				return this.m_returnAuthorization;
			}
			[DebuggerStepThrough()]
			set
			{
				this.m_returnAuthorization = value;
			}
		}

		/// <summary>
		/// Becomes true once SalesInvoiceDetails has been read, or once Clone has copied loaded
		/// lines into a clone.
		/// </summary>
		public bool HasSalesInvoiceDetailsBeenLoaded
		{
			get { return this.m_salesInvoiceDetails != null; }
		}

		public EntityDHOList SalesInvoiceDetails
		{
			get
			{
				// The list is created on first access, with a data source that owns this instance;
				// later reads return the same list.
				if (this.m_salesInvoiceDetails == null)
				{
					this.m_salesInvoiceDetails = new EntityDHOList(new SalesInvoiceDetailDHODataSource(this));
				}

				return this.m_salesInvoiceDetails;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// For example, "Comment3" gives 0 and an unlisted name gives -1, which sends the lookup to
		/// the base class. A null name also falls to the default case.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			int groupNumber;

			switch (propertyName)
			{
				case "Comment":
				case "Comment3":
				case "EmpRecordNumber":
				case "QuoteIDForSales":
				case "ReturnAuthorization":
				case "SalesInvoiceDetails":
					groupNumber = 0;
					break;
				default:
					groupNumber = -1;
					break;
			}

			return groupNumber;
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


		public override object Clone()
		{
			// The cast requires base.Clone to produce a SalesInvoiceDHO; otherwise it throws
			// InvalidCastException.
			SalesInvoiceDHO cloned = (SalesInvoiceDHO)base.Clone();

			if (this.m_salesInvoiceDetails != null)
			{
				// The clone's list is built from a data source over the clone, then filled by
				// copying the loaded lines; when none were loaded the clone's list stays null.
				SalesInvoiceDetailDHODataSource ds =
					new SalesInvoiceDetailDHODataSource(cloned, false);
				cloned.m_salesInvoiceDetails = new EntityDHOList(ds);
				cloned.m_salesInvoiceDetails.CopyFrom(this.m_salesInvoiceDetails);
			}

			return cloned;
		}

		#endregion
	}
}
