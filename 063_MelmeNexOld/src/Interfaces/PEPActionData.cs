#region Using Directives
using System;
using System.Xml.Serialization;
#endregion

namespace MelmeNex.Old.Interfaces
{
	/// <summary>
	/// Action data that is used by the PEPActionService.  This is action data that
	/// gets called from the Host Agent.
	/// </summary>
	[Serializable]
	public class PEPActionData : ActionDataBase
	{
		//================================ PRIVATE MEMBERS ================================
		#region Private Members
		private const uint SCHEMA_VERSION				= 2;
		#endregion

		//================================ CONSTRUCTOR ====================================
		#region Constructors
		public PEPActionData()
		{
		}
		#endregion

		//================================ PUBLIC MEMBERS ================================
		#region Public Members

		public string VariableNameForActivationCount { get; set; }

		#endregion
	}
}
