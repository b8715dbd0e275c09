using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// A list of <see cref="InventoryAdjustment"/> entities: all of them (parameterless), or over a DHO list given.
    /// </summary>
    [BindableEntityList(typeof(InventoryAdjustment))]
    public class InventoryAdjustmentList : ZenvatoEntityList
    {
        public InventoryAdjustmentList()
            : this(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.InventoryAdjustmentDHODataSource()))
        {
        }

        public InventoryAdjustmentList(EntityDHOList dhos) : base(dhos)
        {
        }

        protected override System.Enum EnumFromPropertyName(string propertyName)
        {
            return InventoryAdjustment.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new InventoryAdjustment(this, "Data", (InventoryAdjustmentDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            // The DHO list was made over a data source bound to the parent's DHO.
        }

        public int Add(InventoryAdjustment entity)
        {
            return ListInterface.Add(entity);
        }

        public void Remove(InventoryAdjustment entity)
        {
            ListInterface.Remove(entity);
        }

        public new InventoryAdjustment this[int index]
        {
            get { return (InventoryAdjustment)ListInterface[index]; }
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
            get { return InventoryAdjustmentDLO.Instance; }
        }
    }
}
