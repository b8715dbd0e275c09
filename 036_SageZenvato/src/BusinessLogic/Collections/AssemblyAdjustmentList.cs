using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// A list of <see cref="AssemblyAdjustment"/> entities: all of them (parameterless), or over a DHO list given.
    /// </summary>
    [BindableEntityList(typeof(AssemblyAdjustment))]
    public class AssemblyAdjustmentList : ZenvatoEntityList
    {
        public AssemblyAdjustmentList()
            : this(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.AssemblyAdjustmentDHODataSource()))
        {
        }

        public AssemblyAdjustmentList(EntityDHOList dhos) : base(dhos)
        {
        }

        protected override System.Enum EnumFromPropertyName(string propertyName)
        {
            return AssemblyAdjustment.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new AssemblyAdjustment(this, "Data", (AssemblyAdjustmentDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            // The DHO list was made over a data source bound to the parent's DHO.
        }

        public int Add(AssemblyAdjustment entity)
        {
            return ListInterface.Add(entity);
        }

        public void Remove(AssemblyAdjustment entity)
        {
            ListInterface.Remove(entity);
        }

        public new AssemblyAdjustment this[int index]
        {
            get { return (AssemblyAdjustment)ListInterface[index]; }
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
            get { return AssemblyAdjustmentDLO.Instance; }
        }
    }
}
