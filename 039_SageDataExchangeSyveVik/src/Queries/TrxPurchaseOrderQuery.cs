/*
 * Builds a purchase order feed that takes at most five orders from each active vendor and reports
 * itself as hidden and sub-query-only. GetAndLoadList loads the active vendors. For each vendor it
 * asks GetList for a fresh factory list, and LoadList fills that list with the vendor's orders
 * sorted by date, newest first, optionally limited to orders saved after the delta timestamp. The
 * orders it keeps go into one combined list, and GetReader wraps that list in a
 * PurchaseOrderReader.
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
	/// Custom Semantic adapter for Purchase Order Documents
	/// </summary>
	public class TrxPurchaseOrderQuery : EntityListQuery<PurchaseOrderList, PurchaseOrder>
    {
		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="adapter"></param>
		public TrxPurchaseOrderQuery(IDataSyncAppService adapter)
            : base(adapter)
        {
        }

        protected override PurchaseOrderList GetAndLoadList(Company company, QueryDeltaState stateBefore)
	    {
	        VendorList refList = company.Factories.VendorFactory.List();
	        LoadModifiers loadModifier = LoadModifiers.Create();
	        // Comparing constant false with IsInactive loads only vendors whose IsInactive is
	        // false.
	        loadModifier.Filters = FilterExpression.Equal(FilterExpression.Constant(false), FilterExpression.Property("Vendor.IsInactive"));
	        refList.Load(loadModifier);
        
            // The combined result receives each vendor's kept orders, in the order the vendors are
            // enumerated.
            PurchaseOrderList returnList = GetList(company);
            foreach (var objRef in refList)
            {
                PurchaseOrderList list;
                PurchaseOrderList listSentToVendor;
                PurchaseOrderList listProposalNotAccepted;
                list = GetList(company);
                listSentToVendor = GetList(company);
                listProposalNotAccepted = GetList(company);

                LoadList(list, stateBefore, objRef);

                // Caps each vendor at five orders, which are its most recent because LoadList
                // sorts by date descending; for example, 8 loaded orders add indices 0 to 4, while
                // 3 loaded orders add all three.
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

        protected override PurchaseOrderList GetList(Company company)
	    {
            return company.Factories.PurchaseOrderFactory.List();
	    }

        protected override void LoadList(PurchaseOrderList list, QueryDeltaState stateBefore, Vendor vendor)
        {
            LoadModifiers loader = LoadModifiers.Create();
            loader.Sorts.Add(SortExpression.OrderByDescending("PurchaseOrder.Date"));
            loader.Filters = FilterExpression.Equal(FilterExpression.Property("PurchaseOrder.VendorReference"), FilterExpression.Constant(vendor.Key));
            // Delta filtering applies only when a prior state exists and its Value is non-empty;
            // otherwise every order for the vendor is loaded.
            if (stateBefore != null && !String.IsNullOrEmpty(stateBefore.Value))
            {
                // Sets the DateTime type name on the shared state object before GetValue is called
                // for the LastSavedAt comparison.
                stateBefore.TypeValue = typeof(DateTime).ToString();
                // Requires a vendor match and a LastSavedAt strictly greater than the prior value,
                // so an order saved exactly at that instant is left out.
                loader.Filters = FilterExpression.AndAlso(loader.Filters,
                                                          FilterExpression.GreaterThan(
                                                              FilterExpression.Property("PurchaseOrder.LastSavedAt"),
                                                              FilterExpression.Constant(stateBefore.GetValue())));
            }

            list.Load(loader);
        }

        /// <summary>
        /// Each list handed to the reader is read through a PurchaseOrderReader that is tied to
        /// this query and the same delta state.
        /// </summary>
        protected override ListReader<PurchaseOrderList, PurchaseOrder> GetReader(PurchaseOrderList list, QueryDeltaState stateBefore)
		{
			return new PurchaseOrderReader(this, list, stateBefore);
		}

		protected override string OnGetName()
		{
            return "TrxPurchaseOrder";
		}

		protected override string SchemaName
		{
			get { return "purchaseOrder"; }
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
