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
    public abstract partial class OrderDetail : TransactionDetail, ILineItemInventoryDetail
    {
        public OrderDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public OrderDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public OrderDetail(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public OrderDetail(OrderDetailDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public OrderDetail(ITracksChanges parent, string parentPropertyName, OrderDetailDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new OrderDetailDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as OrderDetailDHO; }
        }

        public decimal AmountReceived
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.AmountReceived; }
            set
            {
                if (AmountReceived != value)
                {
                    PrePropertySet("AmountReceived", AmountReceived, value);
                    try
                    {
                        MyDHO.AmountReceived = value;
                    }
                    finally
                    {
                        PostPropertySet("AmountReceived", value);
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

        public decimal QtyReceived
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.QtyReceived; }
            set
            {
                if (QtyReceived != value)
                {
                    PrePropertySet("QtyReceived", QtyReceived, value);
                    try
                    {
                        MyDHO.QtyReceived = value;
                    }
                    finally
                    {
                        PostPropertySet("QtyReceived", value);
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

        public decimal StockingQtyReceived
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.StockingQtyReceived; }
            set
            {
                if (StockingQtyReceived != value)
                {
                    PrePropertySet("StockingQtyReceived", StockingQtyReceived, value);
                    try
                    {
                        MyDHO.StockingQtyReceived = value;
                    }
                    finally
                    {
                        PostPropertySet("StockingQtyReceived", value);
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

        public System.Guid UnitMeasureGuid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.UnitMeasureGuid; }
            set
            {
                if (!object.Equals(UnitMeasureGuid, value))
                {
                    PrePropertySet("UnitMeasureGuid", UnitMeasureGuid, value);
                    try
                    {
                        MyDHO.UnitMeasureGuid = value;
                    }
                    finally
                    {
                        PostPropertySet("UnitMeasureGuid", value);
                    }
                }
            }
        }

    }
}
