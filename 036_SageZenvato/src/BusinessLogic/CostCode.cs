using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A job cost code (what a job's cost is spent on), over CostCodeDHO/CostCodeDLO.
    /// </summary>
    public partial class CostCode : MaintenanceBusinessObject
    {
        public CostCode()
        {
        }

        public CostCode(ITracksChanges parent, string parentPropertyName, CostCodeDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
        }

        protected CostCodeDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as CostCodeDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return CostCodeDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new CostCodeDHO();
        }

        public string Description
        {
            [DebuggerStepThrough]
            get { return MyDHO.Description; }
        }

        public bool IsInactive
        {
            [DebuggerStepThrough]
            get { return MyDHO.IsInactive; }
        }

        public int RecordNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.RecordNumber; }
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            return (Enum)Enum.Parse(typeof(Sage.Zenvato.DataTypes.PropertyEnums.CostCodeProperty), propertyName);
        }

        public void Load(Int32 recordNumber)
        {
            base.Load(new KeyInfo<Int32>(recordNumber));
        }

        public static bool DoesCostCodeExist(Int32 recordNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(recordNumber), CostCodeDLO.Instance);
        }
    }
}
