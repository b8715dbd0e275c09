// Stands in for the COM interop assembly of the program's automation server (the SDK application):
// only the types and members that 101 uses.
using System;
namespace Interop.WelvivioServer
{
    public enum PeachImportExportObjects { }
    public enum PeachTransactionCenterObjects { }
    public enum PeachBusObjects { }
    public enum PeachObsoleteStatusType { ObsoleteStatus_Active, ObsoleteStatus_Obsolete, ObsoleteStatus_Retired }
    public enum WelvivioAccessLevel { DA_AccessLevel_None = 0, PawAccessNONE = 0 }
    public enum WelvivioPermissionTaskType { DA_PermissionTask_CtrCanPostImport, ZenvatoMainReportsTask }
    public enum WelvivioPermissionSummaryType { PermSumZenvatoCompanyData }
    public interface IApplication { }
    public interface Application : IApplication { }
}
