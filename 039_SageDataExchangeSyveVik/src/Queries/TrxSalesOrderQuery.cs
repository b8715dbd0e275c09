/*
 * Builds a sales order feed that keeps at most five orders for each active customer and marks
 * itself hidden and sub-query-only. GetAndLoadList first loads customers whose IsInactive is
 * false. For each customer it takes a fresh list from GetList and lets LoadList fill it with that
 * customer's orders, newest date first. When a delta state holds a value, LoadList keeps only
 * orders saved after it. The kept orders are gathered into one list, and SalesOrderReader reads
 * it.
 */
using System;
using System.Collections.Generic;
using Sage.Data.Exchange.Model;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Data.Exchange.SyveVik.Queries
{
	/// <summary>
	/// Custom Semantic for all Sales Order Documents
	/// </summary>
	public class TrxSalesOrderQuery : EntityListQuery<SalesOrderList, SalesOrder>
    {
		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="adapter"></param>
		public TrxSalesOrderQuery(IDataSyncAppService adapter)
            : base(adapter)
        {
        }

        protected override SalesOrderList GetAndLoadList(Company company, QueryDeltaState stateBefore)
	    {

	        CustomerList refList = company.Factories.CustomerFactory.List();
	        LoadModifiers loadModifier = LoadModifiers.Create();
	        // Puts false on the left of the equality with IsInactive, so only active customers are
	        // visited.
	        loadModifier.Filters = FilterExpression.Equal(FilterExpression.Constant(false), FilterExpression.Property("Customer.IsInactive"));
	        refList.Load(loadModifier);

            SalesOrderList returnList = GetList(company);
            foreach (var objRef in refList)
            {
                SalesOrderList list;
                list = GetList(company);

                LoadList(list, stateBefore, objRef);

                // More than five orders keeps only indices 0 to 4, which are the newest because of
                // the descending sort; five or fewer are all kept, so 5 orders add 5 and 9 orders
                // also add 5.
                if (list.Count > 5)
                {
                    for (int loopCnt = 0; loopCnt < 5; loopCnt++)
                    {
                        returnList.Add(list[loopCnt]);
                    }
                }
                else
                {
                    foreach (var entityRef in list)
                    {
                        returnList.Add(entityRef);
                    }
                }
            }
            return returnList;

	    }

        protected override SalesOrderList GetList(Company company)
	    {
            return company.Factories.SalesOrderFactory.List();
	    }

        protected override void LoadList(SalesOrderList list, QueryDeltaState stateBefore, Customer customer)
        {
            LoadModifiers loader = LoadModifiers.Create();
            loader.Sorts.Add(SortExpression.OrderByDescending("SalesOrder.Date"));
            loader.Filters = FilterExpression.Equal(FilterExpression.Property("SalesOrder.CustomerReference"), FilterExpression.Constant(customer.Key));
            // Delta filtering runs only when the prior state is non-null and its Value is
            // non-empty; otherwise the full order history for the customer loads.
            if (stateBefore != null && !String.IsNullOrEmpty(stateBefore.Value))
            {
                // Marks the stored value as a DateTime on the shared state object before GetValue
                // feeds the comparison below.
                stateBefore.TypeValue = typeof(DateTime).ToString();
                // Combines the customer match with LastSavedAt strictly after the prior value, so
                // an order saved exactly at that value is not returned again.
                loader.Filters = FilterExpression.AndAlso(loader.Filters,
                                                          FilterExpression.GreaterThan(
                                                              FilterExpression.Property("SalesOrder.LastSavedAt"),
                                                              FilterExpression.Constant(stateBefore.GetValue())));
            }

            list.Load(loader);
        }

        protected override ListReader<SalesOrderList, SalesOrder> GetReader(SalesOrderList list, QueryDeltaState stateBefore)
		{
			return new SalesOrderReader(this, list, stateBefore);
		}

		protected override string OnGetName()
		{
            return "TrxSalesOrder";
		}

		protected override string SchemaName
		{
			get { return "salesOrder"; }
		}

		protected override bool OnGetHidden()
		{
			return true;
		}

		protected override bool OnGetIsSubQueryOnly()
		{
			return true;
		}
    }
}
