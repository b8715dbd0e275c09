/*
 * Wraps an ErrorData record as a collect-data model whose properties read and write straight
 * through to the typed Data object, so the model keeps no separate copy of the values. One
 * constructor starts from instance data and stamps today's date. The other copies the log date,
 * message and code from an existing ErrorData. ValidateModelData extends the base checks, and
 * Equals adds a comparison of the wrapped data.
 */
using System;

using Sage.Zenvato.CollectData.Common;
using Sage.Zenvato.CollectData.WebService.Data;

namespace Sage.Zenvato.CollectData
{
    public class ErrorDataModel : CollectDataModel
    {
        public ErrorDataModel(Sage50InstanceData inst) : base(inst)
        {
            Initialize(inst);
        }

        /// <summary>
        /// Copies the three fields through the properties, so they land in whatever Data the base
        /// constructor set up.
        /// </summary>
        public ErrorDataModel(ErrorData data, Sage50InstanceData inst) : 
            base(data, inst)
        {
            LogDate = data.LogDate;
            Message = data.Message;
            Code = data.Code;
        }

        #region Logic members
        /// <summary>
        /// Unknown is 0 in both enums, so the default value of either enum is Unknown.
        /// </summary>
        public enum FeatureType { Unknown = 0, InstallData, PayrollTransactionData, PayrollPrintData, SanMeterData, ErrorData, TransactionSummaryData };
        public enum ErrorType { Unknown = 0, WriteFile, ReadFile, Upload, BinaryFileRemoved };

        #endregion

        #region Properties
        public DateTime LogDate
        {
            get
            {
                return Data.LogDate;
            }
            set
            {
                Data.LogDate = value;
            }
        }

        public Int32 Code
        {
            get
            {
                return Data.Code;
            }
            set
            {
                Data.Code = value;
            }
        }

        public String Message
        {
            get
            {
                return Data.Message;
            }
            set
            {
                Data.Message = value;
            }
        }

        /// <summary>
        /// Typed view of the base Data. The "as" cast yields null if base.Data is not an ErrorData,
        /// and every property above then throws NullReferenceException.
        /// </summary>
        public new ErrorData Data
        {
            get { return base.Data as ErrorData; }
            set { base.Data = value; }
        }
        #endregion

        #region Function members
        public override bool ValidateModelData()
        {
            return base.ValidateModelData()
                    && ValidateMessage()
                    && ValidateProcessDate();
        }

        #region Object method overrides
        public override Int32 GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            // Base equality must hold first. Only then are null, identity and exact runtime type
            // checked before the wrapped ErrorData objects are compared.
            if (!base.Equals(obj))
            {
                return false;
            }

            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            ErrorDataModel dataModel = obj as ErrorDataModel;
            return Data.Equals(dataModel.Data);
        }
        #endregion

        #region Inherited methods from base class
        protected override void Initialize(Sage50InstanceData inst)
        {
            base.Initialize(inst);
            // DateTime.Today is the local date at 00:00, so every error logged on the same day
            // gets the same LogDate.
            LogDate = DateTime.Today;
        }

        protected override void CreateModel()
        {
            // Supplies the ErrorData instance that the typed Data property casts to.
            Data = new ErrorData();
        }

        #endregion

        #region Internal validation functions
        protected bool ValidateMessage()
        {
            // Only null fails; an empty message passes.
            if (Message == null)
            {
                return false;
            }

            return true;
        }

        protected bool ValidateProcessDate()
        {
            DateTime dt = LogDate;
            return true;
        }
        #endregion
        #endregion
    }
}
