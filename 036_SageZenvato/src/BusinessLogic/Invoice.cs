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
    public abstract partial class Invoice : Transaction
    {
        public Invoice()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Invoice(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Invoice(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Invoice(InvoiceDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public Invoice(ITracksChanges parent, string parentPropertyName, InvoiceDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new InvoiceDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as InvoiceDHO; }
        }

        public decimal AmountPaid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.AmountPaid; }
            set
            {
                if (AmountPaid != value)
                {
                    PrePropertySet("AmountPaid", AmountPaid, value);
                    try
                    {
                        MyDHO.AmountPaid = value;
                    }
                    finally
                    {
                        PostPropertySet("AmountPaid", value);
                    }
                }
            }
        }

        public string Comment2
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Comment2; }
            set
            {
                if (Comment2 != value)
                {
                    PrePropertySet("Comment2", Comment2, value);
                    try
                    {
                        MyDHO.Comment2 = value;
                    }
                    finally
                    {
                        PostPropertySet("Comment2", value);
                    }
                }
            }
        }

        public Nullable<DateTime> CompletedDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CompletedDate; }
            set
            {
                if (CompletedDate != value)
                {
                    PrePropertySet("CompletedDate", CompletedDate, value);
                    try
                    {
                        MyDHO.CompletedDate = value;
                    }
                    finally
                    {
                        PostPropertySet("CompletedDate", value);
                    }
                }
            }
        }

        public string CustomerInvoiceNo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomerInvoiceNo; }
            set
            {
                if (CustomerInvoiceNo != value)
                {
                    PrePropertySet("CustomerInvoiceNo", CustomerInvoiceNo, value);
                    try
                    {
                        MyDHO.CustomerInvoiceNo = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomerInvoiceNo", value);
                    }
                }
            }
        }

        public string CustomerSONo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomerSONo; }
            set
            {
                if (CustomerSONo != value)
                {
                    PrePropertySet("CustomerSONo", CustomerSONo, value);
                    try
                    {
                        MyDHO.CustomerSONo = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomerSONo", value);
                    }
                }
            }
        }

        public decimal DiscountAmount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DiscountAmount; }
            set
            {
                if (DiscountAmount != value)
                {
                    PrePropertySet("DiscountAmount", DiscountAmount, value);
                    try
                    {
                        MyDHO.DiscountAmount = value;
                    }
                    finally
                    {
                        PostPropertySet("DiscountAmount", value);
                    }
                }
            }
        }

        public Nullable<DateTime> Discountdate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Discountdate; }
            set
            {
                if (Discountdate != value)
                {
                    PrePropertySet("Discountdate", Discountdate, value);
                    try
                    {
                        MyDHO.Discountdate = value;
                    }
                    finally
                    {
                        PostPropertySet("Discountdate", value);
                    }
                }
            }
        }

        public uint DropShipRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DropShipRecordNumber; }
            set
            {
                if (DropShipRecordNumber != value)
                {
                    PrePropertySet("DropShipRecordNumber", DropShipRecordNumber, value);
                    try
                    {
                        MyDHO.DropShipRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("DropShipRecordNumber", value);
                    }
                }
            }
        }

        public ushort HasPartner
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.HasPartner; }
            set
            {
                if (HasPartner != value)
                {
                    PrePropertySet("HasPartner", HasPartner, value);
                    try
                    {
                        MyDHO.HasPartner = value;
                    }
                    finally
                    {
                        PostPropertySet("HasPartner", value);
                    }
                }
            }
        }

        public string INV_POSOOrderNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.INV_POSOOrderNumber; }
            set
            {
                if (INV_POSOOrderNumber != value)
                {
                    PrePropertySet("INV_POSOOrderNumber", INV_POSOOrderNumber, value);
                    try
                    {
                        MyDHO.INV_POSOOrderNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("INV_POSOOrderNumber", value);
                    }
                }
            }
        }

        public ushort IsDropShip
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.IsDropShip; }
            set
            {
                if (IsDropShip != value)
                {
                    PrePropertySet("IsDropShip", IsDropShip, value);
                    try
                    {
                        MyDHO.IsDropShip = value;
                    }
                    finally
                    {
                        PostPropertySet("IsDropShip", value);
                    }
                }
            }
        }

        public Nullable<DateTime> LastActivityDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastActivityDate; }
            set
            {
                if (LastActivityDate != value)
                {
                    PrePropertySet("LastActivityDate", LastActivityDate, value);
                    try
                    {
                        MyDHO.LastActivityDate = value;
                    }
                    finally
                    {
                        PostPropertySet("LastActivityDate", value);
                    }
                }
            }
        }

        public uint LastUsedDistNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastUsedDistNumber; }
            set
            {
                if (LastUsedDistNumber != value)
                {
                    PrePropertySet("LastUsedDistNumber", LastUsedDistNumber, value);
                    try
                    {
                        MyDHO.LastUsedDistNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("LastUsedDistNumber", value);
                    }
                }
            }
        }

        public ushort PrintCommentAtEnd
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PrintCommentAtEnd; }
            set
            {
                if (PrintCommentAtEnd != value)
                {
                    PrePropertySet("PrintCommentAtEnd", PrintCommentAtEnd, value);
                    try
                    {
                        MyDHO.PrintCommentAtEnd = value;
                    }
                    finally
                    {
                        PostPropertySet("PrintCommentAtEnd", value);
                    }
                }
            }
        }

        public string PurchOrder
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PurchOrder; }
            set
            {
                if (PurchOrder != value)
                {
                    PrePropertySet("PurchOrder", PurchOrder, value);
                    try
                    {
                        MyDHO.PurchOrder = value;
                    }
                    finally
                    {
                        PostPropertySet("PurchOrder", value);
                    }
                }
            }
        }

        public Nullable<DateTime> ShipByDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ShipByDate; }
            set
            {
                if (ShipByDate != value)
                {
                    PrePropertySet("ShipByDate", ShipByDate, value);
                    try
                    {
                        MyDHO.ShipByDate = value;
                    }
                    finally
                    {
                        PostPropertySet("ShipByDate", value);
                    }
                }
            }
        }

        public Nullable<DateTime> ShipDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ShipDate; }
            set
            {
                if (ShipDate != value)
                {
                    PrePropertySet("ShipDate", ShipDate, value);
                    try
                    {
                        MyDHO.ShipDate = value;
                    }
                    finally
                    {
                        PostPropertySet("ShipDate", value);
                    }
                }
            }
        }

        public string ShipVia
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ShipVia; }
            set
            {
                if (ShipVia != value)
                {
                    PrePropertySet("ShipVia", ShipVia, value);
                    try
                    {
                        MyDHO.ShipVia = value;
                    }
                    finally
                    {
                        PostPropertySet("ShipVia", value);
                    }
                }
            }
        }

        private NameAndAddress m_mainAddress;
        public NameAndAddress MainAddress
        {
            get
            {
                if (m_mainAddress == null || m_mainAddress.Data != MyDHO.MainAddress)
                    m_mainAddress = new NameAndAddress(this, "MainAddress", MyDHO.MainAddress);
                return m_mainAddress;
            }
            set
            {
                if (m_mainAddress != value)
                {
                    PrePropertySet("MainAddress", MainAddress, value);
                    try
                    {
                        m_mainAddress = value;
                        if (m_mainAddress != null)
                        {
                            m_mainAddress.SetParentInfo(this, "MainAddress");
                            MyDHO.MainAddress = m_mainAddress.Data;
                        }
                        else
                        {
                            MyDHO.MainAddress = null;
                        }
                    }
                    finally
                    {
                        PostPropertySet("MainAddress", value);
                    }
                }
            }
        }

        private NameAndAddress m_shipTo;
        public NameAndAddress ShipTo
        {
            get
            {
                if (m_shipTo == null || m_shipTo.Data != MyDHO.ShipTo)
                    m_shipTo = new NameAndAddress(this, "ShipTo", MyDHO.ShipTo);
                return m_shipTo;
            }
            set
            {
                if (m_shipTo != value)
                {
                    PrePropertySet("ShipTo", ShipTo, value);
                    try
                    {
                        m_shipTo = value;
                        if (m_shipTo != null)
                        {
                            m_shipTo.SetParentInfo(this, "ShipTo");
                            MyDHO.ShipTo = m_shipTo.Data;
                        }
                        else
                        {
                            MyDHO.ShipTo = null;
                        }
                    }
                    finally
                    {
                        PostPropertySet("ShipTo", value);
                    }
                }
            }
        }

        public string TermsDescription
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.TermsDescription; }
            set
            {
                if (TermsDescription != value)
                {
                    PrePropertySet("TermsDescription", TermsDescription, value);
                    try
                    {
                        MyDHO.TermsDescription = value;
                    }
                    finally
                    {
                        PostPropertySet("TermsDescription", value);
                    }
                }
            }
        }

    }
}
