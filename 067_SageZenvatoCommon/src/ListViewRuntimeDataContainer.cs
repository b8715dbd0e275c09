using System;
using System.Collections;
using Sage.Zenvato.DataTypes;
 
namespace Sage.Zenvato.Common
{
	#region ListView Filter DataType
 
	/// <summary>
	/// Class which holds information for list view filter group.
	/// </summary>
	public class ListViewQueryFilterGroup : CollectionBase
	{       
		//Holds whether to use OR operation to other filters or not
		private bool m_orToOtherFilters;
		
		/// <summary>
		/// Constructor for ListViewFilterGroup
		/// </summary>
		public ListViewQueryFilterGroup()
		{
		}
 
		/// <summary>
		/// Gets/Sets whether this group is combined with other filters using OR
		/// </summary>
		public bool OrToOtherFilters
		{
			get
			{
				// Defaults to false, so a new group is combined with the other filters by AND
				// unless this is set.
				return m_orToOtherFilters;
			}
			set
			{
				m_orToOtherFilters = value;
			}
		}
		/// <summary>
		/// Returning the item in the index from the collection
		/// </summary>
		public ListViewQueryFilterSettings this[int index]
		{
			get
			{
				// The "as" cast yields null, not an exception, when the slot holds a nested
				// ListViewQueryFilterGroup; use GetItem to reach those entries.
				return (List[index]) as ListViewQueryFilterSettings;
			}
			set
			{
				// The setter takes only filter settings, but Add and Insert also accept nested
				// groups, so one collection can hold both kinds.
				List[index] = value;
			}
		}
 
		#region Add, IndexOf, Insert, Contains, Remove
		/// This function adds an object to the collection class
		public int Add(ListViewQueryFilterSettings col)
		{
			// Returns the index the entry landed at; duplicates are accepted and stored again.
			return List.Add(col);
		}
		/// <summary>
		/// A group can be added to another group, so filters nest to any depth; nothing here stops
		/// a group from being added to itself, which would make a walk over the tree loop forever.
		/// </summary>
		public int Add(ListViewQueryFilterGroup col)
		{
			return List.Add(col);
		}
		/// This function returns the index of the object if found
		public int IndexOf(ListViewQueryFilterSettings col)
		{
			return List.IndexOf(col);
		}
		public int IndexOf(ListViewQueryFilterGroup col)
		{
			return List.IndexOf(col);
		}
 
		/// This function is used to add an object at a particular index
		public void Insert(int index, ListViewQueryFilterSettings col)
		{
			List.Insert(index, col);
		}
		public void Insert(int index, ListViewQueryFilterGroup col)
		{
			List.Insert(index, col);
		}
 
		/// This function removes an object from the collection list
		public void Remove(ListViewQueryFilterSettings col)
		{
			// Removes only the first matching entry, found by Equals; removing an entry that is
			// not present does nothing.
			List.Remove(col);
		}
		public void Remove(ListViewQueryFilterGroup col)
		{
			List.Remove(col);
		}

		/// This function checks whether the object exists in the collection
		public bool Contains(ListViewQueryFilterSettings col)
		{
			return List.Contains(col);
		}
		public bool Contains(ListViewQueryFilterGroup col)
		{
			return List.Contains(col);
		}
		#endregion //Add, IndexOf, Insert, Contains, Remove
 
		/// <summary>
		/// Get the item at the specified index
		/// </summary>
		public object GetItem(int index)
		{
			// Returns the raw entry, which may be either a ListViewQueryFilterSettings or a nested
			// ListViewQueryFilterGroup; callers must test the type.
			return List[index];
		}
	}
	#endregion  //ListView Filter DataType
 
	/// <summary>
	/// Base for the containers whose list readers support hiding inactive records; the flag is
	/// fixed at construction and has no setter.
	/// </summary>
	public class InactiveFilterRuntimeData : Sage.Zenvato.DataTypes.IActiveRecordsSelection
	{
		private bool m_showActiveRecordsOnly;
		public InactiveFilterRuntimeData(bool showActiveRecordsOnly)
		{
			m_showActiveRecordsOnly = showActiveRecordsOnly;
		}
		#region IActiveRecordsSelection Members
 
		public bool ShowActiveRecordsOnly
		{
			get
			{
				return m_showActiveRecordsOnly;
			}
		}
 
		#endregion
	}
 
	#region PURCHASE ORDER RUNTIME DATA CONTAINER
	/// <summary>
	/// Data maintained between RTObjectmanager at appdelegate and Zenvato API RTs
	/// </summary>
	public class PurchaseOrderRuntimeDataContainer
	{
		/// <summary>
		/// Constructor for purchase order runtime data
		/// </summary>
		/// <param name="isCashBasis"></param>
		public PurchaseOrderRuntimeDataContainer(bool isCashBasis)
		{
			this.m_IsCashBasis = isCashBasis;
		}
 
		/// <summary>
		/// Cash basis flag
		/// </summary>
		private bool m_IsCashBasis;
		public bool IsCashBasis
		{
			get
			{
				return this.m_IsCashBasis;
			}
		}
	}
	#endregion //PURCHASE ORDER RUNTIME DATA CONTAINER
 
	#region PURCHASE RUNTIME DATA CONTAINER
	/// <summary>
	/// Data maintained between RTObjectmanager at appdelegate and Zenvato API RTs
	/// </summary>
	public class PurchaseRuntimeDataContainer
	{
		/// <summary>
		/// Constructor for purchase runtime data
		/// </summary>
		/// <param name="isCashBasis"></param>
		/// <param name="workingDate"></param>
		public PurchaseRuntimeDataContainer(bool isCashBasis, DateTime workingDate)
		{
			this.m_IsCashBasis = isCashBasis;
			this.m_WorkingDate = workingDate;
		}
 
		/// <summary>
		/// Cash basis flag
		/// </summary>
		private bool m_IsCashBasis;
		public bool IsCashBasis
		{
			get
			{
				return this.m_IsCashBasis;
			}
		}
 
		private DateTime m_WorkingDate;
		public DateTime WorkingDate
		{
			get
			{
				return this.m_WorkingDate;
			}
		}
	}
	#endregion //PURCHASE RUNTIME DATA CONTAINER
 
	#region INVENTORY RUNTIME DATA CONTAINER
	/// <summary>
	/// Data maintained between RTObjectmanager at appdelegate and Zenvato API RTs
	/// </summary>
	/// Class inherits from InactiveFilterRuntimeData to pass the data about the inactive records to the Inventory list reader from the Inventory RTs
	public class InventoryRuntimeDataContainer : InactiveFilterRuntimeData
	{
		/// <summary>
		/// Constructor for inventory runtime data
		/// </summary>
		/// <param name="periodNo"></param>
		/// <param name="fromDate"></param>
		/// <param name="toDate"></param>
		/// <param name="isCostImpEnabled"></param>
		/// <param name="showOnlyActive"></param>
		public InventoryRuntimeDataContainer(uint periodNo, System.DateTime fromDate, System.DateTime toDate, bool isCostImpEnabled, bool showOnlyActive) : base(showOnlyActive)
		{
			// All values are fixed here and exposed read-only, so a changed range or period needs
			// a new container.
			this.m_periodNo = periodNo;
			this.m_fromDate = fromDate;
			this.m_toDate = toDate;
			this.m_isCostImpEnabled = isCostImpEnabled;

		}
 
		private System.DateTime m_fromDate;
		/// <summary>
		/// Date Range From Date
		/// </summary>
		public System.DateTime FromDate
		{
			get
			{
				return this.m_fromDate;
			}
		}
 
		/// <summary>
		/// Date Range To Date
		/// </summary>
		private System.DateTime m_toDate;
		public System.DateTime ToDate
		{
			get
			{
				return this.m_toDate;
			}
		}
 
		//Added for cost improvement
		private bool m_isCostImpEnabled;
		public bool IsCostImpEnabled
		{
			get
			{
				return this.m_isCostImpEnabled;
			}
		}


		/// <summary>
		/// Unsigned, so a negative period number cannot be stored.
		/// </summary>
		private uint m_periodNo;
		/// <summary>
		/// Period no for which data to be shown  as of date
		/// </summary>
		public uint PeriodNo
		{
			get
			{
				return this.m_periodNo;
			}
		}
	}
	#endregion //INVENTORY RUNTIME DATA CONTAINER
 
	#region VENDOR CREDIT MEMO RUNTIME DATA CONTAINER
	/// <summary>
	/// Data maintained between RTObjectmanager at appdelegate and Zenvato API RTs
	/// </summary>
	public class VendorCreditMemoRuntimeDataContainer
	{
		/// <summary>
		/// Constructor for Vendor Credit Memo Listview runtime data
		/// </summary>
		/// <param name="isCashBasis"></param>
		public VendorCreditMemoRuntimeDataContainer(bool isCashBasis)
		{
			this.m_IsCashBasis = isCashBasis;
		}
 
		/// <summary>
		/// Cash basis flag
		/// </summary>
		private bool m_IsCashBasis;
		public bool IsCashBasis
		{
			get
			{
				return this.m_IsCashBasis;
			}
		}
	}
	#endregion VENDOR CREDIT MEMO RUNTIME DATA CONTAINER
 
	#region Inventory Adjustment RUNTIME DATA CONTAINER
	/// <summary>
	/// Data maintained between RTObjectmanager at appdelegate and Zenvato API RTs
	/// </summary>
	public class InventoryAdjustmentRuntimeDataContainer
	{
		/// <summary>
		/// Constructor for inventory adjustment runtime data
		/// </summary>
		/// <param name="isCostImp"></param>
		public InventoryAdjustmentRuntimeDataContainer(bool isCostImp)
		{
			this.m_isCostImp = isCostImp;
		}
 
		/// <summary>
		/// Cost improvement flag
		/// </summary>
		private bool m_isCostImp;
		public bool IsCostImp
		{
			get
			{
				return this.m_isCostImp;
			}
		}
	}
	#endregion //Inventory Adjustment RUNTIME DATA CONTAINER
 
	#region VENDOR RUNTIME DATA CONTAINER
	/// <summary>
	/// Data maintained between RTObjectmanager at appdelegate and Zenvato API RTs
	/// </summary>
	public class VendorRuntimeDataContainer
	{
		/// <summary>
		/// Constructor for vendor runtime data
		/// </summary>
		/// <param name="asOfDate"></param>
		public VendorRuntimeDataContainer(DateTime asOfDate)
		{
			this.m_asOfDate = asOfDate;
		}
 
		/// <summary>
		/// As of Date runtime data
		/// </summary>
		private System.DateTime m_asOfDate;
		public System.DateTime AsOfDate
		{
			get
			{
				return this.m_asOfDate;
			}
		}
	}
	#endregion VENDOR RUNTIME DATA CONTAINER
 
	#region Job RUNTIME DATA CONTAINER
	/// <summary>
	/// Data maintained between RTObjectmanager at appdelegate and Zenvato API RTs
	/// </summary>
	/// Class inherits from InactiveFilterRuntimeData to pass the data about the inactive records to the Job list reader from the Job RTs
	public class JobsRuntimeDataContainer : InactiveFilterRuntimeData
	{
		#region Job RTs
 
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="isProgressBillingJobsEnabled"></param>
		public JobsRuntimeDataContainer(bool isProgressBillingJobsEnabled, DateTime ptToday, bool showactiveonly)
			:base(showactiveonly)
		{
			// The property name starts with a lowercase letter; keep it as is, since readers bind
			// to this exact name.
			this.m_isProgressBillingJobsEnabled = isProgressBillingJobsEnabled;
			this.m_ptToday = ptToday;
		}
 
		private bool m_isProgressBillingJobsEnabled;
		public bool isProgressBillingJobsEnabled
		{
			get { return m_isProgressBillingJobsEnabled; }
		}

        /// <summary>
        /// Today's date
        /// </summary>
		private DateTime m_ptToday;
		public DateTime PTToday
		{
			get { return m_ptToday; }
		}
		#endregion
	}
	#endregion //Job RUNTIME DATA CONTAINER
 
	#region CUSTOMER RUNTIME DATA CONTAINER
	/// <summary>
	/// Class inherits from InactiveFilterRuntimeData to pass the data about the inactive records to the Customer list reader from the Customer RTs
	/// This is to enable or disable the Add in popup listview
	/// </summary>
	public class CustomerRuntimeData : InactiveFilterRuntimeData
	{
		/// <summary>
		/// Constructor for customer runtime data
		/// </summary>
		/// <param name="asOfDate"></param>
		public CustomerRuntimeData(DateTime asOfDate, bool showActiveOnly)
			: base(showActiveOnly)
		{
			this.m_asOfDate = asOfDate;
		}
 
		private System.DateTime m_asOfDate;
		public System.DateTime AsOfDate
		{
			get
			{
				return this.m_asOfDate;
			}
		}
	}
	#endregion //CUSTOMER RUNTIME DATA CONTAINER
 
	#region BOM RUNTIME DATA CONTAINER
	/// <summary>
	/// Data maintained between RTObjectmanager at appdelegate and Zenvato API RTs
	/// </summary>
	public class BOMRuntimeDataContainer : InventoryRuntimeDataContainer
	{
		/// <summary>
		/// Constructor for BOM runtime data
		/// </summary>
		/// <param name="periodNo"></param>
		/// <param name="fromDate"></param>
		/// <param name="toDate"></param>
		/// <param name="isCostImpEnabled"></param>
		/// <param name="asOfDate"></param>
		/// <param name="minimumDate"></param>
		public BOMRuntimeDataContainer(uint periodNo, System.DateTime fromDate, System.DateTime toDate, bool isCostImpEnabled, DateTime asOfDate, DateTime minimumDate)
			: base(periodNo, fromDate, toDate, isCostImpEnabled, false)
		{
			this.m_asOfDate = asOfDate;
			this.m_minimumDate = minimumDate;
		}

		private System.DateTime m_asOfDate;
		/// <summary>
		/// As of Date for which data to be shown
		/// </summary>
		public System.DateTime AsOfDate
		{
			get
			{
				return this.m_asOfDate;
			}
		}
		private System.DateTime m_minimumDate;
		/// <summary>
		/// Minimum date for BOM RTs
		/// </summary>
		public System.DateTime MinimumDate
		{
			get
			{
				return this.m_minimumDate;
			}
		}
	}
	#endregion //BOM RUNTIME DATA CONTAINER
 
	#region CONTACT WITH CUSTOMER DETAIL RUNTIME DATA CONTAINER
	public class ContactWithCustomerDetailRuntimeDataContainer
	{
		public ContactWithCustomerDetailRuntimeDataContainer()
		{
		}
 
		/// <summary>
		/// Unlike the other containers, these are settable auto-properties, so the values can
		/// change after construction and all start as null or false.
		/// </summary>
		public String FieldName { get; set; }
		/// <summary>
		/// Null until assigned; readers should not assume an empty list.
		/// </summary>
		public ArrayList FieldValues { get; set; }
		public bool IsListViewFilterSet { get; set; }
		public String FilterString { get; set; }
 
	}
	#endregion
}
