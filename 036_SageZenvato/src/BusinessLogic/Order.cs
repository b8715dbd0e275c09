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
    public abstract partial class Order : Transaction
    {
        public Order()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Order(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Order(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Order(OrderDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public Order(ITracksChanges parent, string parentPropertyName, OrderDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new OrderDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as OrderDHO; }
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

        public DateTime? Discountdate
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

        public int DropShipRecordNumber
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

        public ushort POSOisClosed
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.POSOisClosed; }
            set
            {
                if (POSOisClosed != value)
                {
                    PrePropertySet("POSOisClosed", POSOisClosed, value);
                    try
                    {
                        MyDHO.POSOisClosed = value;
                    }
                    finally
                    {
                        PostPropertySet("POSOisClosed", value);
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

        public DateTime? ShipByDate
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

        public DateTime? ShipDate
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

    }
}
