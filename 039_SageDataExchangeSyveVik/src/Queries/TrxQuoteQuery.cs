/*
 * Builds a quote feed that keeps at most five quotes for each active customer and marks itself
 * hidden and sub-query-only. GetAndLoadList loads customers whose IsInactive is false, then runs
 * LoadList once per customer on a fresh list from GetList. LoadList sorts that customer's quotes
 * by date, newest first, and can limit them to quotes saved after the delta timestamp. The
 * surviving quotes go into one combined list, and QuoteReader reads it.
 */
using System;
using System.Linq;
using Sage.Data.Exchange.Model;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Data.Exchange.SyveVik.Queries
{
	/// <summary>
	/// Custom Semantic for Quote Documents.
	/// </summary>
	public class TrxQuoteQuery : EntityListQuery<QuoteList, Quote>
    {
		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="adapter"></param>
		public TrxQuoteQuery(IDataSyncAppService adapter)
            : base(adapter)
        {
        }

        protected override QuoteList GetAndLoadList(Company company, QueryDeltaState stateBefore)
	    {
	        CustomerList refList = company.Factories.CustomerFactory.List();
	        LoadModifiers loadModifier = LoadModifiers.Create();
	        // The constant false is matched against Customer.IsInactive, so inactive customers
	        // produce no quotes at all.
	        loadModifier.Filters = FilterExpression.Equal(FilterExpression.Constant(false), FilterExpression.Property("Customer.IsInactive"));
	        refList.Load(loadModifier);
        
            QuoteList returnList = GetList(company);
            foreach (var objRef in refList)
            {
                QuoteList list;
                list = GetList(company);

                LoadList(list, stateBefore, objRef);

                // Keeps only the first five quotes, which are the five newest under the
                // date-descending sort; a customer with 7 quotes adds indices 0 to 4.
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

        protected override QuoteList GetList(Company company)
	    {
            return company.Factories.QuoteFactory.List();
	    }

        protected override void LoadList(QuoteList list, QueryDeltaState stateBefore, Customer customer)
        {
            LoadModifiers loader = LoadModifiers.Create();
            loader.Sorts.Add(SortExpression.OrderByDescending("Quote.Date"));
            loader.Filters = FilterExpression.Equal(FilterExpression.Property("Quote.CustomerReference"), FilterExpression.Constant(customer.Key));
            // A null state or an empty Value skips delta filtering and loads all of the customer's
            // quotes.
            if (stateBefore != null && !String.IsNullOrEmpty(stateBefore.Value))
            {
                // The state's TypeValue is overwritten with the DateTime type name before GetValue
                // is read here.
                stateBefore.TypeValue = typeof(DateTime).ToString();
                // A strict greater-than on LastSavedAt excludes any quote whose save time equals
                // the stored value.
                loader.Filters = FilterExpression.AndAlso(loader.Filters,
                                                          FilterExpression.GreaterThan(
                                                              FilterExpression.Property("Quote.LastSavedAt"),
                                                              FilterExpression.Constant(stateBefore.GetValue())));
            }

            list.Load(loader);
        }

        protected override ListReader<QuoteList, Quote> GetReader(QuoteList list, QueryDeltaState stateBefore)
		{
			return new QuoteReader(this, list, stateBefore);
		}

		protected override string OnGetName()
		{
            return "TrxQuote";
		}

		protected override string SchemaName
		{
			get { return "quote"; }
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
