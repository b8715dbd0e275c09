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
    public abstract partial class AccountingInvoiceDetail : InvoiceDetail
    {
        public AccountingInvoiceDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AccountingInvoiceDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AccountingInvoiceDetail(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AccountingInvoiceDetail(AccountingInvoiceDetailDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public AccountingInvoiceDetail(ITracksChanges parent, string parentPropertyName, AccountingInvoiceDetailDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new AccountingInvoiceDetailDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as AccountingInvoiceDetailDHO; }
        }

    }
}
