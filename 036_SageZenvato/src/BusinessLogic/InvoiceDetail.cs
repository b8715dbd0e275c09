using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
    public abstract partial class InvoiceDetail : TransactionDetail, ILineItemInventoryDetail
    {
        public InvoiceDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public InvoiceDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public InvoiceDetail(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public InvoiceDetail(InvoiceDetailDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public InvoiceDetail(ITracksChanges parent, string parentPropertyName, InvoiceDetailDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new InvoiceDetailDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as InvoiceDetailDHO; }
        }

        public string InvNumForThisTrx
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.InvNumForThisTrx; }
            set
            {
                if (InvNumForThisTrx != value)
                {
                    PrePropertySet("InvNumForThisTrx", InvNumForThisTrx, value);
                    try
                    {
                        MyDHO.InvNumForThisTrx = value;
                    }
                    finally
                    {
                        PostPropertySet("InvNumForThisTrx", value);
                    }
                }
            }
        }

        public int ItemRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ItemRecordNumber; }
            set
            {
                if (ItemRecordNumber != value)
                {
                    PrePropertySet("ItemRecordNumber", ItemRecordNumber, value);
                    try
                    {
                        MyDHO.ItemRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("ItemRecordNumber", value);
                    }
                }
            }
        }

        /// <summary>The kind of transaction the row this line is linked to belongs to (NoneEx without a link).</summary>
        public JournalExType AnotherTrxJournalExType
        {
            get
            {
                if (LinkToAnotherTrx == 0)
                {
                    return JournalExType.NoneEx;
                }
                switch (LinkJournalRowEx)
                {
                    case JournalRowExType.SalesOrderRow:
                        return JournalExType.SalesOrderEx;
                    case JournalRowExType.ProposalRow:
                        return JournalExType.ProposalEx;
                    case JournalRowExType.QuoteRow:
                        return JournalExType.JournalQuoteEx;
                    case JournalRowExType.PurchaseOrderRow:
                        return JournalExType.PurchaseOrderEx;
                    case JournalRowExType.SalesInvoiceSalesRow:
                    case JournalRowExType.SalesInvoiceSalesOrderRow:
                    case JournalRowExType.SalesInvoiceProposalRow:
                    case JournalRowExType.SalesInvoiceRetainageRow:
                        return JournalExType.SalesInvoiceEx;
                    case JournalRowExType.CustomerCreditMemoSalesRow:
                    case JournalRowExType.CustomerCreditMemoInvoiceRow:
                    case JournalRowExType.CustomerCreditMemoRetainageRow:
                        return JournalExType.CustomerCreditMemoEx;
                    case JournalRowExType.PurchaseInvoicePurchasesRow:
                    case JournalRowExType.PurchaseInvoicePurchaseOrderRow:
                    case JournalRowExType.PurchaseInvoiceRetainageRow:
                        return JournalExType.PurchaseEx;
                    case JournalRowExType.VendorCreditMemoPurchasesRow:
                    case JournalRowExType.VendorCreditMemoInvoiceRow:
                    case JournalRowExType.VendorCreditMemoRetainageRow:
                        return JournalExType.VendorCreditMemoEx;
                    default:
                        return JournalExType.NoneEx;
                }
            }
        }

        /// <summary>
        /// The key of the row this line is linked to (row LinkToAnotherTrxIndex of transaction
        /// LinkToAnotherTrx); null without a link or when that row is gone.
        /// </summary>
        public KeyInfoBase AnotherTrxDetailKey
        {
            get
            {
                if (LinkToAnotherTrx == 0)
                {
                    return null;
                }
                using (DbOperationContext operation = DbManager.Instance.GetOperationContext(true))
                {
                    System.Data.IDbCommand command = operation.CreateCommand();
                    command.CommandText = "SELECT rGUID FROM JrnlRow WHERE PostOrder = ? AND RowNumber = ?";
                    foreach (object value in new object[] { LinkToAnotherTrx, (int)LinkToAnotherTrxIndex })
                    {
                        System.Data.IDbDataParameter param = command.CreateParameter();
                        param.Value = value;
                        command.Parameters.Add(param);
                    }
                    object guid = command.ExecuteScalar();
                    if (guid == null || guid is DBNull)
                    {
                        return null;
                    }
                    return new KeyInfo<Guid>(guid is Guid ? (Guid)guid : new Guid((byte[])guid));
                }
            }
        }

        public int LinkToAnotherTrx
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LinkToAnotherTrx; }
            set
            {
                if (LinkToAnotherTrx != value)
                {
                    PrePropertySet("LinkToAnotherTrx", LinkToAnotherTrx, value);
                    try
                    {
                        MyDHO.LinkToAnotherTrx = value;
                    }
                    finally
                    {
                        PostPropertySet("LinkToAnotherTrx", value);
                    }
                }
            }
        }

        public uint LinkToAnotherTrxIndex
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LinkToAnotherTrxIndex; }
            set
            {
                if (LinkToAnotherTrxIndex != value)
                {
                    PrePropertySet("LinkToAnotherTrxIndex", LinkToAnotherTrxIndex, value);
                    try
                    {
                        MyDHO.LinkToAnotherTrxIndex = value;
                    }
                    finally
                    {
                        PostPropertySet("LinkToAnotherTrxIndex", value);
                    }
                }
            }
        }

        public decimal Quantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Quantity; }
            set
            {
                if (Quantity != value)
                {
                    PrePropertySet("Quantity", Quantity, value);
                    try
                    {
                        MyDHO.Quantity = value;
                    }
                    finally
                    {
                        PostPropertySet("Quantity", value);
                    }
                }
            }
        }

        public decimal StockingQuantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.StockingQuantity; }
            set
            {
                if (StockingQuantity != value)
                {
                    PrePropertySet("StockingQuantity", StockingQuantity, value);
                    try
                    {
                        MyDHO.StockingQuantity = value;
                    }
                    finally
                    {
                        PostPropertySet("StockingQuantity", value);
                    }
                }
            }
        }

        public decimal StockingUnitPrice
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.StockingUnitPrice; }
            set
            {
                if (StockingUnitPrice != value)
                {
                    PrePropertySet("StockingUnitPrice", StockingUnitPrice, value);
                    try
                    {
                        MyDHO.StockingUnitPrice = value;
                    }
                    finally
                    {
                        PostPropertySet("StockingUnitPrice", value);
                    }
                }
            }
        }

        public decimal UnitPrice
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.UnitPrice; }
            set
            {
                if (UnitPrice != value)
                {
                    PrePropertySet("UnitPrice", UnitPrice, value);
                    try
                    {
                        MyDHO.UnitPrice = value;
                    }
                    finally
                    {
                        PostPropertySet("UnitPrice", value);
                    }
                }
            }
        }

        public Guid UnitMeasureGuID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.UnitMeasureGuID; }
            set
            {
                if (UnitMeasureGuID != value)
                {
                    PrePropertySet("UnitMeasureGuID", UnitMeasureGuID, value);
                    try
                    {
                        MyDHO.UnitMeasureGuID = value;
                    }
                    finally
                    {
                        PostPropertySet("UnitMeasureGuID", value);
                    }
                }
            }
        }

    }
}
