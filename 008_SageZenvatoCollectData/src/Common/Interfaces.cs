namespace Sage.Zenvato.CollectData.Common
{
    /// <summary>What a manager needs of its data model list, whatever kind of data it holds.</summary>
    public interface ICollectDataModelList
    {
        bool HasData { get; }
        int DataCount { get; }
        void ClearData();
        bool ValidateModelData();
        WebService.Data.CollectData.IWebServiceData GetData();
    }

    /// <summary>A manager's upload worker.</summary>
    public interface IUploadProcess
    {
        void Start();
        bool IsThreadBusy();
    }
}
