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
	public interface IMessageHistoryRecord : ICloneable
	{
        /// <summary>
        /// Record number and guid both exist; the guid identifies the message, and records are
        /// cloneable.
        /// </summary>
        int RecordNumber { get; set; }
        string ContextID { get; set; }
        string UserId { get; set; }
        string WindowsTitleHash { get; set; }
        System.Guid MessageGuid { get; set; }
		string MessageTitle { get; set; }
		System.DateTime Timestamp { get; set; }
		string DisplayActionPayload { get; set; }
		bool IsBookmarked { get; set; }
		int Revision { get; set; }
        /// <summary>
        /// Holds a display count alongside Revision and EntityState, which also appear on
        /// IEntityPersistence.
        /// </summary>
        int RuleEvaluationDisplayCount { get; set; }
        EntityPersistState EntityState { get; set; }
	}
}
