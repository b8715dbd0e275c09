/*
 * Query data for UIQueryService: its query type, and window identifiers searched for a host window
 * matching the current top-level window.
 */
#region Using Directives
using System;
using MelmeNex.Old.Interfaces;
using System.Collections.Generic;
using System.Xml.Serialization;
#endregion

namespace MelmeNex.Old.Interfaces
{
	[Serializable]
	public class UIQueryData : ActionDataBase, IQueryData
	{
		public UIQueryService.UIQueryType QueryType { get; set; }

		public virtual List<WindowIdentifier> WindowIdentifiers { get; set; }

		[XmlIgnore]
        public string Classification { get { return (UIQueryService.Instance.Classification); } }

		public UIQueryData()
		{
		}
	}
}
