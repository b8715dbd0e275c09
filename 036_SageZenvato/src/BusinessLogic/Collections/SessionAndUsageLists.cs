using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>The company's product-usage records.</summary>
    [BindableEntityList(typeof(PEPUsage))]
    public class PEPUsageList : ZenvatoEntityList
    {
        public PEPUsageList() : this(new EntityDHOList(new PEPUsageDHODataSource())) { }

        public PEPUsageList(EntityDHOList dhos) : base(dhos) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return PEPUsage.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new PEPUsage(this, "Data", (PEPUsageDHO)dho);
        }

        public new PEPUsage this[int index]
        {
            get { return (PEPUsage)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return PEPUsageDLO.Instance; }
        }
    }

    /// <summary>The logons to companies (global database).</summary>
    [BindableEntityList(typeof(LogonSession))]
    public class LogonSessionList : ZenvatoEntityList
    {
        public LogonSessionList() : this(new EntityDHOList(new LogonSessionDHODataSource())) { }

        public LogonSessionList(EntityDHOList dhos) : base(dhos) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return (PropertyEnums.LogonSessionProperty)Enum.Parse(typeof(PropertyEnums.LogonSessionProperty), propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new LogonSession(this, "Data", (LogonSessionDHO)dho);
        }

        public new LogonSession this[int index]
        {
            get { return (LogonSession)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return LogonSessionDLO.Instance; }
        }
    }
}
