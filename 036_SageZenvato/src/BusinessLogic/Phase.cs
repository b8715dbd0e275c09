using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A job phase (a stage of a job), over PhaseDHO/PhaseDLO.
    /// </summary>
    public partial class Phase : MaintenanceBusinessObject
    {
        public Phase()
        {
        }

        public Phase(ITracksChanges parent, string parentPropertyName, PhaseDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
        }

        protected PhaseDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as PhaseDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return PhaseDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new PhaseDHO();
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
            return (Enum)Enum.Parse(typeof(Sage.Zenvato.DataTypes.PropertyEnums.PhaseProperty), propertyName);
        }

        public void Load(Int32 recordNumber)
        {
            base.Load(new KeyInfo<Int32>(recordNumber));
        }

        public static bool DoesPhaseExist(Int32 recordNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(recordNumber), PhaseDLO.Instance);
        }
    }
}
