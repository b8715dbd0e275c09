/*
 * ProcessNextCompany shares value 0 with QueueAllCompanies, so ProcessCompany is 1 and the later
 * members count up from there.
 */
namespace Sage.Zenvato.Network.Common.DataTypes
{
    public enum ProcessingTaskType
    {
        QueueAllCompanies,
        [System.Obsolete("Use QueueAllCompanies instead.")]
        ProcessNextCompany = QueueAllCompanies,
        ProcessCompany,
        DeleteLocalData,
        CancelProcessing,
        UpdateServerFormsList
    }
}
