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
    public abstract partial class AccountingInvoice : Invoice
    {
        public AccountingInvoice()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AccountingInvoice(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AccountingInvoice(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AccountingInvoice(AccountingInvoiceDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public AccountingInvoice(ITracksChanges parent, string parentPropertyName, AccountingInvoiceDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new AccountingInvoiceDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as AccountingInvoiceDHO; }
        }

        public DateTime? DateDue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DateDue; }
            set
            {
                if (DateDue != value)
                {
                    PrePropertySet("DateDue", DateDue, value);
                    try
                    {
                        MyDHO.DateDue = value;
                    }
                    finally
                    {
                        PostPropertySet("DateDue", value);
                    }
                }
            }
        }

    }
}
