/*
 * Holds a list of ErrorDataModel objects. One constructor wraps each ErrorData of an incoming
 * ErrorDataList, and a null list gives an empty model list. GetData packs every model's Data, in
 * list order, into a new ErrorDataList.
 */
using Sage.Zenvato.CollectData.WebService.Data;
using Sage.Zenvato.CollectData.Common;

namespace Sage.Zenvato.CollectData
{
    public class ErrorDataModelList : CollectDataModelList<ErrorDataModel>
    {
        public ErrorDataModelList(Sage50InstanceData inst) : base(inst)
        {
        }

        public ErrorDataModelList(ErrorDataList dataList, Sage50InstanceData inst) : 
            base(inst)
        {
            if (dataList == null)
            {
                return;
            }

            foreach (ErrorData data in dataList.DataList)
            {
                DataModelList.Add(new ErrorDataModel(data, inst));
            }
        }

        public override CollectData.WebService.Data.CollectData.IWebServiceData GetData()
        {
            ErrorDataList dataList = new ErrorDataList();
            foreach (ErrorDataModel data in DataModelList)
            {
                dataList.AddData(data.Data);
            }

            return dataList;
        }
    }
}
