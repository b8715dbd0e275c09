/*
 * Action data holding one RuleMod for RuleModificationService. XmlRoot makes it serialize under an
 * ActionData element, and deserializing expects that root.
 */
#region Using Directives

using System;
using MelmeNex.Old.Interfaces;
using System.Xml.Serialization;

#endregion

namespace MelmeNex.Old.Interfaces
{
	/// <summary>
	/// An action that modifies existing rules.
	/// </summary>
	[Serializable]
	[XmlRoot( ElementName = "ActionData" )]
	public class RuleModificationAction : ActionDataBase
	{
		public RuleModificationAction()
		{ 
		}

		#region Implementation of IActionData
		public RuleMod RuleMod { get; set; }
		#endregion
	}
}
