/*
 * Loads recent customer credit memos for a hidden sub-query. It lists active customers and loads
 * each customer's credit memos newest date first, optionally only those saved after the previous
 * sync point. It keeps at most five per customer in one combined list. A CustomerCreditMemoReader
 * then reads that list and receives the same delta state object that LoadList has adjusted.
 */
using Sage.Data.Exchange.Model;
using Sage.Data.Exchange.SyveVik.Properties;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using System;

namespace Sage.Data.Exchange.SyveVik.Queries
{
    public class TrxCustomerCreditMemoQuery : EntityListQuery<CustomerCreditMemoList, Zenvato.Domain.Entities.CustomerCreditMemo>
    {
        #region Construction

        public TrxCustomerCreditMemoQuery(IDataSyncAppService adapter) : base(adapter)
        { }

        #endregion

        protected override CustomerCreditMemoList GetAndLoadList(Company company, QueryDeltaState stateBefore)
        {
            CustomerList customers = company.Factories.CustomerFactory.List();
            // Only customers whose IsInactive is false are visited, so memos of inactive customers
            // are never returned.
            LoadModifiers lmodifiers = LoadModifiers.Create();
            lmodifiers.Filters = FilterExpression.Equal(FilterExpression.Constant(false),
                    FilterExpression.Property("Customer.IsInactive"));
            customers.Load(lmodifiers);

            CustomerCreditMemoList creditMemos = GetList(company);

            foreach (Zenvato.Domain.Entities.Customer customer in customers)
            {
                // A fresh list for each customer makes the five-row cap apply per customer rather
                // than across all customers.
                CustomerCreditMemoList list = GetList(company);
                LoadList(list, stateBefore, customer);

                // Takes min(count, 5) rows. A customer with 8 memos contributes its 5 newest by
                // Date, and one with 3 contributes all 3.
                if (list.Count > 5)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        creditMemos.Add(list[i]);
                    }
                }
                else
                {
                    foreach (Zenvato.Domain.Entities.CustomerCreditMemo entity in list)
                    {
                        creditMemos.Add(entity);
                    }
                }
            }

            return creditMemos;
        }

        protected override CustomerCreditMemoList GetList(Company company)
        {
            return company.Factories.CustomerCreditMemoFactory.List();
        }

        protected override void LoadList(CustomerCreditMemoList list, QueryDeltaState stateBefore, Zenvato.Domain.Entities.Customer customer)
        {
            LoadModifiers lmodifiers = LoadModifiers.Create();
            // Sorting by Date descending is what makes the first five rows the newest ones.
            lmodifiers.Sorts.Add(SortExpression.OrderByDescending("CustomerCreditMemo.Date"));
            lmodifiers.Filters = FilterExpression.Equal(
                FilterExpression.Property("CustomerCreditMemo.CustomerReference"),
                FilterExpression.Constant(customer.Key));
            // A null state or an empty Value means there was no previous sync, so every memo of
            // the customer is loaded.
            if (stateBefore != null && !string.IsNullOrEmpty(stateBefore.Value))
            {
                // Sets the type so GetValue reads the stored string as a DateTime. This changes
                // the caller's state object for every later call as well.
                stateBefore.TypeValue = typeof(DateTime).FullName;
                lmodifiers.Filters = FilterExpression.AndAlso(
                        lmodifiers.Filters,
                        FilterExpression.GreaterThan(
                            FilterExpression.Property("CustomerCreditMemo.LastSavedAt"),
                            FilterExpression.Constant(stateBefore.GetValue()))
                        );
            }

            list.Load(lmodifiers);
        }

        /// <summary>
        /// The combined list and the possibly retyped state go to a CustomerCreditMemoReader.
        /// </summary>
        protected override ListReader<CustomerCreditMemoList, Zenvato.Domain.Entities.CustomerCreditMemo> GetReader(CustomerCreditMemoList list, QueryDeltaState stateBefore)
        {
            return new CustomerCreditMemoReader(this, list, stateBefore);
        }

        #region Schema

        protected override string OnGetName()
        {
            return "TrxCustomerCreditMemo";
        }

        protected override string SchemaName
        {
            get { return "customerCreditMemo"; }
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
