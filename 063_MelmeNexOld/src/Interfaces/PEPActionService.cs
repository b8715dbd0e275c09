#region Using Directives
using System;
using System.Windows.Forms; 
using Microsoft.Win32;

#endregion

namespace MelmeNex.Old.Interfaces
{
	/// <summary>
	/// Handles the PEP actions for a rule.
	/// </summary>
	public abstract class PEPActionService : ActionServiceBase
	{ 
		/// <summary>
		/// Holds the most recently constructed derived instance. The factory hands this one out.
		/// </summary>
		protected internal static PEPActionService s_instance; 

		// Constructor, must be automatically called somewhere within the derived class or entities will not work...
		protected PEPActionService() : base()
		{
			Classification = "PEPAction";
			// Each new instance replaces the shared one. Until a derived service is constructed,
			// s_instance stays null.
			s_instance = this;
		}

		/// <summary>
		/// Specific implementation of action service Deserialize method.
		/// </summary>
		/// <param name="xmlObject">Serialized action data.</param>
		/// <param name="targetType">Type to deserialize into; PEPActionData when null.</param>
		public override object DeserializeActionData(string xmlObject, Type targetType)
		{
			// A null type falls back to PEPActionData instead of the base class's exception.
			if (targetType == null)
			{
				targetType = typeof(PEPActionData);
			}

			return base.DeserializeActionData(xmlObject, targetType);
		}
	}
}
