/***********************************************************************
    Purpose:    Phase list view mappings.
***********************************************************************/
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Maps the phase list view onto the single Phase table, so every complexity level uses the
    /// same FROM text. Its filter hides inactive phases only when the user's
    /// show-active-records-only preference is set; unlike the jobs view, it reads no runtime
    /// selection.
    /// </summary>
    public class ListViewPhaseMap : ListViewBaseMapper
    {
		public ListViewPhaseMap()
		{
			this.ViewName = "Phase List";
		}

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            Preference preference = Preference.PrefIdShowActiveRecordsOnly;
            PreferenceGroup preferenceGroup = PreferenceGroup.PrefGroupUserPrefKey;
 
            // A missing preference counts as false, which leaves the filter container unchanged.
            bool shouldFilterInActive = MachineUserPreferences.GetValue(preferenceGroup, preference, false);

            if (shouldFilterInActive)
            {
                filter.Add(new ListViewQueryFilterSettings("PhaseIsInactive", " = 0"));
            }
            return;
        }

		public override string FromField
		{
			get{ return "Phase"; }
		}

        protected override void BuildSchemaMap()
		{
			this.AddSchemaMap("GUID", "GUID", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
			this.AddSchemaMap("PhaseRecordNumber", "PhaseRecordNo", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
            this.AddSchemaMap("PhaseID", "PhaseID", (int)ListViewSqlComplexity.DefaultLevelSQLComplexity);
			this.AddSchemaMap("PhaseDescription", "Description", (int)ListViewSqlComplexity.PhaseListLevel0SQLComplexity);
			// Shows CostType only for phases without cost codes, and an empty string for the rest.
			this.AddSchemaMap("IF( HasCostCodes=0, CostType, '')", "CostType", (int)ListViewSqlComplexity.PhaseListLevel0SQLComplexity);
			this.AddSchemaMap("HasCostCodes", "UseCostCodes", (int)ListViewSqlComplexity.PhaseListLevel0SQLComplexity);
			this.AddSchemaMap("PhaseIsInactive", "IsInactive", (int)ListViewSqlComplexity.PhaseListLevel0SQLComplexity);
        }

    }
}
