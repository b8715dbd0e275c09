/*
 * Loads recent proposals for a hidden sub-query. It lists active customers and loads each
 * customer's proposals newest date first, optionally only those saved after the previous sync
 * point. It keeps at most five per customer in one combined list, which a ProposalReader then
 * reads.
 */
using Sage.Data.Exchange.Model;
using Sage.Data.Exchange.SyveVik.Properties;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using System;

namespace Sage.Data.Exchange.SyveVik.Queries
{
    public class TrxProposalQuery : EntityListQuery<ProposalList, Zenvato.Domain.Entities.Proposal>
    {
        #region Construction

        public TrxProposalQuery(IDataSyncAppService adapter) : base(adapter)
        { }

        #endregion

        protected override ProposalList GetAndLoadList(Company company, QueryDeltaState stateBefore)
        {
            CustomerList customers = company.Factories.CustomerFactory.List();
            // Inactive customers are skipped, so their proposals are never returned.
            LoadModifiers lmodifiers = LoadModifiers.Create();
            lmodifiers.Filters = FilterExpression.Equal(FilterExpression.Constant(false),
                    FilterExpression.Property("Customer.IsInactive"));
            customers.Load(lmodifiers);

            // This is the combined result, filled customer by customer in the order the customer
            // list was loaded.
            ProposalList proposals = GetList(company);

            foreach (Zenvato.Domain.Entities.Customer customer in customers)
            {
                // Each customer gets its own list, so the cap of five applies per customer.
                ProposalList list = GetList(company);
                LoadList(list, stateBefore, customer);

                // Keeps min(count, 5) rows: 9 proposals give the 5 newest by Date, and 4 give all
                // 4.
                if (list.Count > 5)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        proposals.Add(list[i]);
                    }
                }
                else
                {
                    foreach (Zenvato.Domain.Entities.Proposal entity in list)
                    {
                        proposals.Add(entity);
                    }
                }
            }

            return proposals;
        }

        protected override ProposalList GetList(Company company)
        {
            return company.Factories.ProposalFactory.List();
        }

        protected override ListReader<ProposalList, Zenvato.Domain.Entities.Proposal> GetReader(ProposalList list, QueryDeltaState stateBefore)
        {
            // The reader receives the same state object that LoadList may have retyped.
            return new ProposalReader(this, list, stateBefore);
        }

        protected override void LoadList(ProposalList list, QueryDeltaState stateBefore, Zenvato.Domain.Entities.Customer customer)
        {
            LoadModifiers lmodifiers = LoadModifiers.Create();
            // Descending Date order puts the newest proposals first for the five-row cap.
            lmodifiers.Sorts.Add(SortExpression.OrderByDescending("Proposal.Date"));
            lmodifiers.Filters = FilterExpression.Equal(
                FilterExpression.Property("Proposal.CustomerReference"),
                FilterExpression.Constant(customer.Key));
            // Without a stored Value there is no LastSavedAt filter, and every proposal of the
            // customer is loaded.
            if (stateBefore != null && !string.IsNullOrEmpty(stateBefore.Value))
            {
                // Retypes the stored value as DateTime so that GetValue yields a date to compare
                // with LastSavedAt. This mutates the caller's state object.
                stateBefore.TypeValue = typeof(DateTime).FullName;
                lmodifiers.Filters = FilterExpression.AndAlso(
                        lmodifiers.Filters,
                        FilterExpression.GreaterThan(
                            FilterExpression.Property("Proposal.LastSavedAt"),
                            FilterExpression.Constant(stateBefore.GetValue()))
                        );
            }

            list.Load(lmodifiers);
        }

        #region Schema

        protected override string OnGetName()
        {
            return "TrxProposal";
        }

        protected override string SchemaName
        {
            get { return "proposal"; }
        }

        #endregion

        #region Query Traits

        protected override bool OnGetHidden()
        {
            return true;
        }

        protected override bool OnGetIsSubQueryOnly()
        {
            return true;
        }

        #endregion
    }
}
