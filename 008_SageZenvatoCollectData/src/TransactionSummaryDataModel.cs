using System;
using Sage.Zenvato.CollectData.Common;
using Data = Sage.Zenvato.CollectData.WebService.Data;

namespace Sage.Zenvato.CollectData
{
    /// <summary>One month's total of one transaction type of the open company.</summary>
    public class TransactionSummaryDataModel : CollectDataModel
    {
        public TransactionSummaryDataModel(Sage50InstanceData inst) : base(inst)
        {
            Initialize(inst);
        }

        public TransactionSummaryDataModel(Data.TransactionSummaryData data, Sage50InstanceData inst) : base(data, inst)
        {
            TransactionMonth = data.TransactionMonth;
            TransactionYear = data.TransactionYear;
            TransactionType = data.TransactionType;
            TransactionTotalAmount = data.TransactionTotalAmount;
            TransactionTotalCount = data.TransactionTotalCount;
            CompanyGuid = data.CompanyGuid;
            CompanyName = data.CompanyName;
            CreateDate = data.CreateDate;
        }

        public int TransactionMonth { get { return Data.TransactionMonth; } set { Data.TransactionMonth = value; } }
        public int TransactionYear { get { return Data.TransactionYear; } set { Data.TransactionYear = value; } }
        public string TransactionType { get { return Data.TransactionType; } set { Data.TransactionType = value; } }
        public decimal TransactionTotalAmount { get { return Data.TransactionTotalAmount; } set { Data.TransactionTotalAmount = value; } }
        public int TransactionTotalCount { get { return Data.TransactionTotalCount; } set { Data.TransactionTotalCount = value; } }
        public string CompanyGuid { get { return Data.CompanyGuid; } set { Data.CompanyGuid = value; } }
        public string CompanyName { get { return Data.CompanyName; } set { Data.CompanyName = value; } }
        public DateTime CreateDate { get { return Data.CreateDate; } set { Data.CreateDate = value; } }

        public new Data.TransactionSummaryData Data
        {
            get { return base.Data as Data.TransactionSummaryData; }
            set { base.Data = value; }
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool ValidateModelData()
        {
            return base.ValidateModelData()
                && TransactionMonth >= 1 && TransactionMonth <= 12
                && TransactionType != null;
        }

        protected override void Initialize(Sage50InstanceData inst)
        {
            base.Initialize(inst);
            CompanyGuid = inst.CompanyGuid;
            CompanyName = inst.CompanyName;
        }

        protected override void CreateModel()
        {
            Data = new Data.TransactionSummaryData();
        }
    }
}
