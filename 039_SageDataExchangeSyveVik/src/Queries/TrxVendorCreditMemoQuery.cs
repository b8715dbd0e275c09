/*
 * Builds a vendor credit memo feed that keeps at most five memos for each active vendor and
 * reports itself as hidden and sub-query-only. GetAndLoadList loads the vendors whose IsInactive
 * is false. For each vendor it takes a fresh list from GetList, and LoadList fills it with that
 * vendor's memos, newest date first, optionally limited to memos saved after the delta timestamp.
 * The memos kept for all vendors are gathered into one list, and VendorCreditMemoReader reads it.
 */
using System;
using System.Collections.Generic;
using Sage.Data.Exchange.Model;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Data.Exchange.SyveVik.Queries
{
	public class TrxVendorCreditMemoQuery : EntityListQuery<VendorCreditMemoList, VendorCreditMemo>
    {
		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="adapter"></param>
		public TrxVendorCreditMemoQuery(IDataSyncAppService adapter)
            : base(adapter)
        {
        }

        protected override VendorCreditMemoList GetAndLoadList(Company company, QueryDeltaState stateBefore)
	    {
	        VendorList refList = company.Factories.VendorFactory.List();
	        LoadModifiers loadModifier = LoadModifiers.Create();
	        // Matching constant false against Vendor.IsInactive restricts the outer loop to active
	        // vendors.
	        loadModifier.Filters = FilterExpression.Equal(FilterExpression.Constant(false), FilterExpression.Property("Vendor.IsInactive"));
	        refList.Load(loadModifier);
        
            // The combined list collects each vendor's kept memos, in the order the vendors are
            // enumerated.
            VendorCreditMemoList returnList = GetList(company);
            foreach (var objRef in refList)
            {
                VendorCreditMemoList list;
                VendorCreditMemoList listSentToVendor;
                VendorCreditMemoList listProposalNotAccepted;
                list = GetList(company);
                listSentToVendor = GetList(company);
                listProposalNotAccepted = GetList(company);

                LoadList(list, stateBefore, objRef);

                // Above five memos only indices 0 to 4 are added, which are the five latest by
                // date; for example, 6 memos add 5 and 2 memos add both.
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

        protected override VendorCreditMemoList GetList(Company company)
	    {
            return company.Factories.VendorCreditMemoFactory.List();
	    }

        protected override void LoadList(VendorCreditMemoList list, QueryDeltaState stateBefore, Vendor vendor)
        {
            LoadModifiers loader = LoadModifiers.Create();
            loader.Sorts.Add(SortExpression.OrderByDescending("VendorCreditMemo.Date"));
            loader.Filters = FilterExpression.Equal(FilterExpression.Property("VendorCreditMemo.VendorReference"), FilterExpression.Constant(vendor.Key));
            // Without a prior state, or with an empty Value, no LastSavedAt limit is added and all
            // of the vendor's memos load.
            if (stateBefore != null && !String.IsNullOrEmpty(stateBefore.Value))
            {
                // TypeValue on the shared state is set to the DateTime type name before GetValue
                // supplies the comparison constant.
                stateBefore.TypeValue = typeof(DateTime).ToString();
                // The greater-than is strict, so a memo whose LastSavedAt equals the stored value
                // is skipped.
                loader.Filters = FilterExpression.AndAlso(loader.Filters,
                                                          FilterExpression.GreaterThan(
                                                              FilterExpression.Property("VendorCreditMemo.LastSavedAt"),
                                                              FilterExpression.Constant(stateBefore.GetValue())));
            }

            list.Load(loader);
        }

        /// <summary>
        /// The reader is bound to this query and the same delta state that LoadList used.
        /// </summary>
        protected override ListReader<VendorCreditMemoList, VendorCreditMemo> GetReader(VendorCreditMemoList list, QueryDeltaState stateBefore)
		{
			return new VendorCreditMemoReader(this, list, stateBefore);
		}

		protected override string OnGetName()
		{
            return "TrxVendorCreditMemo";
		}

		protected override string SchemaName
		{
			get { return "vendorCreditMemo"; }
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
