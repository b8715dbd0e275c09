/*
 * Represents a sales order journal entry on top of OrderDHO, adding six scalar attributes and a
 * detail list that is created on first access. The constructor sets the journal type, extended
 * type and journal extension to sales-order values. All added properties and the detail list
 * report group 0, so IsPropertyLoaded checks HasGroupBeenLoaded for them and passes any other name
 * to the base class. Clone copies the base state and rebuilds the detail list only if it was
 * already created.
 */
using System;
using System.Diagnostics;
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	///<summary>
	///Sales Order DHO
	///Description: Sales Orders are journal entries and DocumentTransaction (Journal) DHO does most of the stuff specific to transactions.
	///Added Attributes: 
	///	GoodThruDate
	///	EmpRecordNumber
	///	Comment
	///	Comment2
	///	CustomerInvoiceNo
	///	Comment3
	///
	///Added Collections: 
	///	SalesOrderDetails	- SalesOrderDetailDHO
	///</summary>
	[Serializable]
	public class SalesOrderDHO : OrderDHO
	{
		public SalesOrderDHO() : base()
		{
			this.JournalKey.Journal = JournalType.SalesOrders;
			this.ExtendedType = JournalTypesEx.XJTUnused;
			this.JournalEx = JournalExType.SalesOrderEx;	
		}

		public override KeyInfoBase Key
		{
			get
			{
				// A new key object is built on every read, so identity always follows the current
				// JournalGUID.
				return new KeyInfo<Guid>(this.JournalGUID);
			}
		}

		#region Attribute Properties

		/// <summary>
		/// Null means no good-thru date has been set.
		/// </summary>
		private DateTime? m_goodThruDate = null;
		public DateTime? GoodThruDate
		{
			[DebuggerStepThrough] get { return m_goodThruDate; }
			[DebuggerStepThrough] set { m_goodThruDate = value; }
		}

		private int m_empRecordNumber = 0;
		public int EmpRecordNumber
		{
			[DebuggerStepThrough] get { return m_empRecordNumber; }
			[DebuggerStepThrough] set { m_empRecordNumber = value; }
		}

		private string m_comment = String.Empty;
		public string Comment
		{
			[DebuggerStepThrough] get { return m_comment; }
			[DebuggerStepThrough] set { m_comment = value; }
		}

		private string m_comment2 = String.Empty;
		public string Comment2
		{
			[DebuggerStepThrough] get { return m_comment2; }
			[DebuggerStepThrough] set { m_comment2 = value; }
		}

		private string m_customerInvoiceNo = String.Empty;
		public string CustomerInvoiceNo
		{
			[DebuggerStepThrough] get { return m_customerInvoiceNo; }
			[DebuggerStepThrough] set { m_customerInvoiceNo = value; }
		}

		private string m_comment3 = String.Empty;
		public string Comment3
		{
			[DebuggerStepThrough] get { return m_comment3; }
			[DebuggerStepThrough] set { m_comment3 = value; }
		}

		#endregion  //Attribute Properties

		#region Collection Properties
		public bool HasSalesOrderDetailsBeenLoaded
		{
			// This becomes true only once SalesOrderDetails has been read or Clone has copied a
			// list; reading it here never creates the list.
			get { return (m_salesOrderDetails != null); }
		}
		EntityDHOList m_salesOrderDetails;
		public EntityDHOList SalesOrderDetails
		{
			get
			{
				// The data source is given this DHO as its owner.
				if (m_salesOrderDetails == null)
					m_salesOrderDetails = new EntityDHOList(new SalesOrderDetailDHODataSource(this));
				return m_salesOrderDetails;
			}
		}

		#endregion //Collection Properties

		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "GoodThruDate":
				case "EmpRecordNumber":
				case "Comment":
				case "Comment2":
				case "CustomerInvoiceNo":
				case "Comment3":
				case "SalesOrderDetails":
					// Every name listed here shares group 0; any other name falls through to -1.
					return 0;
			}
			return -1;
		}

		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = this.GetGroupNumber(propertyName);
			// see if the property should go in a different group
			if (groupNumber >= 0)
				return this.HasGroupBeenLoaded(groupNumber);
			return base.IsPropertyLoaded(propertyName);
		}

		public override object Clone()
		{
			SalesOrderDHO dho = (SalesOrderDHO)base.Clone();
			// clone collections
			if (m_salesOrderDetails != null)
			{
				// The new data source is bound to the clone rather than to this instance, so the
				// copied rows belong to the clone.
				SalesOrderDetailDHODataSource dataSource = new SalesOrderDetailDHODataSource(dho, false);
				dho.m_salesOrderDetails = new EntityDHOList(dataSource);
				dho.m_salesOrderDetails.CopyFrom(m_salesOrderDetails);
			}
			return dho;
		}
	}
}
