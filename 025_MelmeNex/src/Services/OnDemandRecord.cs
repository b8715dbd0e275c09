using System;
using MelmeNex.Core;

namespace MelmeNex.Services
{
    /// <summary>
    /// A value a rule collected on demand, with the context it was collected in.
    /// </summary>
    public class OnDemandRecord : IOnDemandData
    {
        public OnDemandRecord()
        {
            GuidIdentifier = Guid.NewGuid();
        }

        public OnDemandDestinationType OnDemandDestinationType { get; set; }
        public string ContextID { get; set; }
        public string UserID { get; set; }
        public string VariableContents { get; set; }
        public string ColumnName { get; set; }
        public string MachineID { get; set; }
        public Guid GuidIdentifier { get; set; }
        public string RuleActionIdentifier { get; set; }
        public DateTime TimeStamp { get; set; }
    }
}
