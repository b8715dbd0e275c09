using System;
using System.Collections;
using System.Data;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>
    /// The detail lists of one parent row, the way VendorCreditMemoDetailDHODataSource and the other
    /// detail sources here do it: rows whose link column holds the parent's key, none for a parent
    /// not yet saved (key 0), every row when no parent is given.
    /// </summary>
    public abstract class ChildDHODataSource : DHODataSource
    {
        private readonly string m_linkColumn;
        private int m_parentKey;
        private bool m_hasParent;

        protected ChildDHODataSource(string linkColumn, bool async)
            : base(async)
        {
            m_linkColumn = linkColumn;
        }

        protected ChildDHODataSource(string linkColumn, int parentKey, bool async)
            : this(linkColumn, async)
        {
            m_parentKey = parentKey;
            m_hasParent = true;
        }

        public override bool IsForNewParent
        {
            get { return m_hasParent && m_parentKey == 0; }
        }

        public override bool HasAParent
        {
            get { return m_hasParent; }
        }

        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasParent)
            {
                if (!isFirstClause)
                    builder.Append(" AND (");
                builder.Append(" " + m_linkColumn + " = ?");
                EntityDLO.AddParameter(command, false, ":" + m_linkColumn, DbType.Int32, m_parentKey);
                if (!isFirstClause)
                    builder.Append(")");
            }
        }

        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            if (IsForNewParent)
                return new ArrayList();
            if (!m_hasParent)
                return base.GetAllData(filter);
            try
            {
                this.Operation.Open();
                return DLO.LoadChildrenOf(new KeyInfo<int>(m_parentKey), new string[] { m_linkColumn }, this.Operation);
            }
            finally
            {
                this.ReleaseOperation();
            }
        }
    }

    /// <summary>Detail lines of a quote (QuoteDHO.QuoteDetails).</summary>
    public class QuoteDetailDHODataSource : ChildDHODataSource
    {
        public QuoteDetailDHODataSource(QuoteDHO parent) : this(parent, false) { }
        public QuoteDetailDHODataSource(QuoteDHO parent, bool async) : base("PostOrder", parent.PostOrder, async) { }
        protected override Type ItemType { get { return typeof(QuoteDetailDHO); } }
        protected override EntityDLO DLO { get { return QuoteDetailDLO.Instance; } }
    }

    /// <summary>Detail lines of a sales order.</summary>
    public class SalesOrderDetailDHODataSource : ChildDHODataSource
    {
        public SalesOrderDetailDHODataSource(SalesOrderDHO parent) : this(parent, false) { }
        public SalesOrderDetailDHODataSource(SalesOrderDHO parent, bool async) : base("PostOrder", parent.PostOrder, async) { }
        protected override Type ItemType { get { return typeof(SalesOrderDetailDHO); } }
        protected override EntityDLO DLO { get { return SalesOrderDetailDLO.Instance; } }
    }

    /// <summary>Detail lines of a sales invoice.</summary>
    public class SalesInvoiceDetailDHODataSource : ChildDHODataSource
    {
        public SalesInvoiceDetailDHODataSource(SalesInvoiceDHO parent) : this(parent, false) { }
        public SalesInvoiceDetailDHODataSource(SalesInvoiceDHO parent, bool async) : base("PostOrder", parent.PostOrder, async) { }
        protected override Type ItemType { get { return typeof(SalesInvoiceDetailDHO); } }
        protected override EntityDLO DLO { get { return SalesInvoiceDetailDLO.Instance; } }
    }

    /// <summary>Detail lines of a purchase invoice.</summary>
    public class PurchaseInvoiceDetailDHODataSource : ChildDHODataSource
    {
        public PurchaseInvoiceDetailDHODataSource(PurchaseInvoiceDHO parent) : this(parent, false) { }
        public PurchaseInvoiceDetailDHODataSource(PurchaseInvoiceDHO parent, bool async) : base("PostOrder", parent.PostOrder, async) { }
        protected override Type ItemType { get { return typeof(PurchaseInvoiceDetailDHO); } }
        protected override EntityDLO DLO { get { return PurchaseInvoiceDetailDLO.Instance; } }
    }

    /// <summary>Detail lines of a proposal.</summary>
    public class ProposalDetailDHODataSource : ChildDHODataSource
    {
        public ProposalDetailDHODataSource(ProposalDHO parent) : this(parent, false) { }
        public ProposalDetailDHODataSource(ProposalDHO parent, bool async) : base("PostOrder", parent.PostOrder, async) { }
        protected override Type ItemType { get { return typeof(ProposalDetailDHO); } }
        protected override EntityDLO DLO { get { return ProposalDetailDLO.Instance; } }
    }

    /// <summary>Detail lines of a purchase order.</summary>
    public class PurchaseOrderDetailDHODataSource : ChildDHODataSource
    {
        public PurchaseOrderDetailDHODataSource(PurchaseOrderDHO parent) : this(parent, false) { }
        public PurchaseOrderDetailDHODataSource(PurchaseOrderDHO parent, bool async) : base("PostOrder", parent.PostOrder, async) { }
        protected override Type ItemType { get { return typeof(PurchaseOrderDetailDHO); } }
        protected override EntityDLO DLO { get { return PurchaseOrderDetailDLO.Instance; } }
    }

    /// <summary>An employee's raise history (EmployeeDHO.RaiseHistoryList), linked by EmpRecordNumber.</summary>
    public class RaiseHistoryDHODataSource : ChildDHODataSource
    {
        public RaiseHistoryDHODataSource(EmployeeDHO parent) : this(parent, false) { }
        public RaiseHistoryDHODataSource(EmployeeDHO parent, bool async) : base("EmpRecordNumber", parent.RecordNumber, async) { }
        protected override Type ItemType { get { return typeof(RaiseHistoryDHO); } }
        protected override EntityDLO DLO { get { return RaiseHistoryDLO.Instance; } }
    }
}
