using System.Data;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BusinessLogic.Query
{
    /// <summary>
    /// A query manager that runs its executor at once on the company database, in a connection of
    /// its own.
    /// </summary>
    public abstract class StandardQueryManager : QueryManager
    {
        protected StandardQueryManager(QuerySettings settings)
            : base(settings)
        {
        }

        public override DataSet Execute()
        {
            using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(false))
            {
                return Execute(dbOperation);
            }
        }
    }

    /// <summary>
    /// A query manager whose executor fills its data set on a pool of the program's thread pool
    /// (the executors of 050's AsyncQueryExecutor take the pool).
    /// </summary>
    public abstract class AsyncQueryManager : QueryManager
    {
        protected ZenvatoThreadPool.ThreadPoolGroupIds m_TargetPool;

        protected AsyncQueryManager(ZenvatoThreadPool.ThreadPoolGroupIds targetPoolId, QuerySettings settings)
            : base(settings)
        {
            m_TargetPool = targetPoolId;
        }

        public override DataSet Execute()
        {
            return Execute(null);
        }
    }

    /// <summary>What a vendor search looks in (the vendor search box's choices).</summary>
    public enum VendorSearchType
    {
        VendorName,
        AlphaKey,
        ContactName,
        Phone,
        City,
        State,
        Zip,
        VendorType,
        PurchaseRepID,
        CustomField0,
        CustomField1,
        CustomField2,
        CustomField3,
        CustomField4,
    }

    /// <summary>What a customer search looks in.</summary>
    public enum CustomerSearchType
    {
        ContactName,
        Phone,
        City,
        State,
        Zip,
        SalesRepID,
        CustomField0,
        CustomField1,
        CustomField2,
        CustomField3,
        CustomField4,
    }
}
