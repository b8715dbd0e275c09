/*
 * Maps the "Cost Code List" view straight onto the CostCode table, using unaliased columns and a
 * fixed FROM. When HideInactiveItems in the DefaultsAccount preference group is on, inactive cost
 * codes are filtered out, just as in the account map.
 */
using System.Collections.Generic;

using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
	public class ListViewCostCodeMap : ListViewBaseMapper
	{
		public ListViewCostCodeMap() : base()
		{
			this.ViewName = "Cost Code List";
		}
		public override void AddStandardFilters(ListViewQueryFilterContainer filter)
		{
			Preference preference = Preference.HideInactiveItems;
			PreferenceGroup group = PreferenceGroup.DefaultsAccount;
			bool showOnlyActive = MachineUserPreferences.GetValue(group, preference, false);
			if (showOnlyActive == true) 
			{
				// The filter uses the schema column name CostIsInactive, not the view name
				// IsInactive.
				filter.Add(new ListViewQueryFilterSettings("CostIsInactive", " = 0"));
			}

		}

		public override string FromField
		{
			get
			{
				return "CostCode";
			}
		}

		protected override void BuildSchemaMap()
		{
			this.AddSchemaMap("CostRecordNumber", "CostRecordNo", 0);
			this.AddSchemaMap("CostCodeID", "CostID", 0);
			this.AddSchemaMap("CostDescription", "Description", 0);
			this.AddSchemaMap("CostType", "CostType", 0);
			// IsInactive and GUID are at level -1 and always selected. The level 0 columns are
			// included only when RequireFields lists them.
			this.AddSchemaMap("CostIsInactive", "IsInactive", -1);
			this.AddSchemaMap("GUID", "GUID", -1);
		} 
	}
}
