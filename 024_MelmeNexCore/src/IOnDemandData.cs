using System;
 
namespace MelmeNex.Core
{

    /// <summary>
    /// This interface is for pushing a data-driven model of rule execution
    /// unopinionated to the data storage.
    /// </summary>
    /// <remarks>
    /// Can be implemented to a datatable, a custom service, a database service, etc.
    /// </remarks>
    public interface IOnDemandData
    {
        /// <summary>
        /// Selects the per-user or the shared store through the destination enum.
        /// </summary>
        OnDemandDestinationType OnDemandDestinationType { get; set; }
        string ContextID { get; set; }
        string UserID { get; set; }
        string VariableContents { get; set; }
        string ColumnName { get; set; }
        string MachineID { get; set; }

        /// <summary>
        /// A guid identifier together with a rule action identifier ties a stored value to the rule
        /// that produced it.
        /// </summary>
        Guid GuidIdentifier { get; set; }
        string RuleActionIdentifier { get; set; }
        DateTime TimeStamp { get; set; }
    }
}
