using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of <see cref="GJEntry"/> entities (all of the company's), to which new ones are added and saved.</summary>
    [BindableEntityList(typeof(GJEntry))]
    public class GJEntryList : ZenvatoEntityList
    {
        public GJEntryList()
            : base(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.GJEntryDHODataSource()))
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return GJEntry.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new GJEntry(this, "Data", (GJEntryDHO)dho);
        }

        public int Add(GJEntry entity)
        {
            return ListInterface.Add(entity);
        }

        public new GJEntry this[int index]
        {
            get { return (GJEntry)ListInterface[index]; }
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
            get { return GJEntryDLO.Instance; }
        }
    }
}
