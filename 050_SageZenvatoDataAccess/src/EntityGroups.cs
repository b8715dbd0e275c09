namespace Sage.Zenvato.DataAccess
{
    // The property groups that single-group DHO/DLO pairs name: their one group is group 0, the
    // group that GetGroupNumber returns for their columns.

    public enum SystemPreferenceGroup { Default = 0 }

    public enum GJEntryPropertyGroup { GroupDetail = 0 }

    public enum AuditTrailPropertyGroup { Default = 0 }

    public enum JobEstGroup { JobEst = 0 }

    public enum PayrollDefaultsGroup { PayrollDefaults = 0 }
}
