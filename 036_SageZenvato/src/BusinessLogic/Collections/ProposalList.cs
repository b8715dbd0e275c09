using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of <see cref="Proposal"/> entities (all of the company's), to which new ones are added and saved.</summary>
    [BindableEntityList(typeof(Proposal))]
    public class ProposalList : ZenvatoEntityList
    {
        public ProposalList()
            : base(new EntityDHOList(new ProposalDHODataSource()))
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return Proposal.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new Proposal(this, "Data", (ProposalDHO)dho);
        }

        public int Add(Proposal entity)
        {
            return ListInterface.Add(entity);
        }

        public new Proposal this[int index]
        {
            get { return (Proposal)ListInterface[index]; }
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
            get { return ProposalDLO.Instance; }
        }

        /// <summary>
        /// The proposals of the company (the data layer holds no data source of its own for them):
        /// every row of the DLO's table, unfiltered.
        /// </summary>
        private class ProposalDHODataSource : DHODataSource
        {
            public ProposalDHODataSource() : base(false) { }

            protected override Type ItemType
            {
                get { return typeof(ProposalDHO); }
            }

            protected override EntityDLO DLO
            {
                get { return ProposalDLO.Instance; }
            }
        }
    }
}
