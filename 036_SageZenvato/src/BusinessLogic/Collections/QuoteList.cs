using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of <see cref="Quote"/> entities (all of the company's), to which new ones are added and saved.</summary>
    [BindableEntityList(typeof(Quote))]
    public class QuoteList : ZenvatoEntityList
    {
        public QuoteList()
            : base(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.QuoteDHODataSource()))
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return Quote.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new Quote(this, "Data", (QuoteDHO)dho);
        }

        public int Add(Quote entity)
        {
            return ListInterface.Add(entity);
        }

        public new Quote this[int index]
        {
            get { return (Quote)ListInterface[index]; }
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
            get { return QuoteDLO.Instance; }
        }
    }
}
