using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// A list of <see cref="AssemblyAdjustmentDetail"/> entities over the DHO list its parent holds.
    /// </summary>
    [BindableEntityList(typeof(AssemblyAdjustmentDetail))]
    public class AssemblyAdjustmentDetailList : ZenvatoEntityList
    {
        public AssemblyAdjustmentDetailList(EntityDHOList dhos) : base(dhos)
        {
        }

        protected override System.Enum EnumFromPropertyName(string propertyName)
        {
            return AssemblyAdjustmentDetail.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new AssemblyAdjustmentDetail(this, "Data", (AssemblyAdjustmentDetailDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            // The DHO list was made over a data source bound to the parent's DHO.
        }

        public int Add(AssemblyAdjustmentDetail entity)
        {
            return ListInterface.Add(entity);
        }

        public void Remove(AssemblyAdjustmentDetail entity)
        {
            ListInterface.Remove(entity);
        }

        public new AssemblyAdjustmentDetail this[int index]
        {
            get { return (AssemblyAdjustmentDetail)ListInterface[index]; }
            set { ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return AssemblyAdjustmentDetailDLO.Instance; }
        }
    }
}
