using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>The advice message history rows, loaded by a filter.</summary>
    [BindableEntityList(typeof(AdviceMessageHistory))]
    public class AdviceMessageHistoryList : ZenvatoEntityList
    {
        public AdviceMessageHistoryList() : this(new EntityDHOList(new AdviceMessageHistoryDHODataSource())) { }

        public AdviceMessageHistoryList(EntityDHOList dhos) : base(dhos) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return AdviceMessageHistory.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new AdviceMessageHistory(this, "Data", (AdviceMessageHistoryDHO)dho);
        }

        public new AdviceMessageHistory this[int index]
        {
            get { return (AdviceMessageHistory)base.ListInterface[index]; }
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
            get { return AdviceMessageHistoryDLO.Instance; }
        }
    }
}
