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
	public interface IPEPData
	{
        /// <summary>
        /// Count lets one record stand for many repeated activities of the same action type.
        /// </summary>
        int RecordNumber { get; set; }
		System.DateTime Timestamp { get; set; }
        string ContextID { get; set; }
        string UserID { get; set; }
        string MachineID { get; set; }
        string ActionId { get; set; }
        /// <summary>
        /// Links a record to another action.
        /// </summary>
        string RelatedActionId { get; set; }
        PEPSourceType PEPSourceType { get; set; }
        PEPActionType PEPActionType { get; set; }
        int Count { get; set; }
	}
}
