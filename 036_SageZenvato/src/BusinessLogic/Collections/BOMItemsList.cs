using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// A list of <see cref="BOMItems"/> entities: all of them (parameterless), or over a DHO list given.
    /// </summary>
    [BindableEntityList(typeof(BOMItems))]
    public class BOMItemsList : ZenvatoEntityList
    {
        public BOMItemsList()
            : this(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.BOMItemsDHODataSource()))
        {
        }

        public BOMItemsList(EntityDHOList dhos) : base(dhos)
        {
        }

        protected override System.Enum EnumFromPropertyName(string propertyName)
        {
            return BOMItems.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new BOMItems(this, "Data", (BOMItemsDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            // The DHO list was made over a data source bound to the parent's DHO.
        }

        public int Add(BOMItems entity)
        {
            return ListInterface.Add(entity);
        }

        public void Remove(BOMItems entity)
        {
            ListInterface.Remove(entity);
        }

        public new BOMItems this[int index]
        {
            get { return (BOMItems)ListInterface[index]; }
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
            get { return BOMItemsDLO.Instance; }
        }
    }
}
