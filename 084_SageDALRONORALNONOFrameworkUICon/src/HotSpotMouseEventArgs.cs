using System;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// This class is the EventArgs class for the <see cref="Sage.DALRONO.ACS.Framework.UI.Controls.SageBusinessIntelligenceFormOld.HotSpot"/> event.
	/// </summary>
	public class HotSpotMouseEventArgs : MouseEventArgs
	{
		/// <summary>
		/// Defines a string that will anonymously identify the HotSpot that has been hit.
		/// </summary>
		protected string m_hotSpotId = "";

		/// <summary>
		/// Defines the one of the valid types of HotSpots that have been hit.
		/// </summary>
		protected Enum_HotSpotType m_hotSpotType = Enum_HotSpotType.Invalid;

		/// <summary>
		/// Defines a string to identify the help topic assigned to the <see cref="Sage.DALRONO.ACS.Framework.UI.Controls.CT_HotSpot"/>.
		/// </summary>
		protected string	m_helpId	= "";

		/// <summary>
		/// HotSpotMouseEventArgs constructor.
		/// </summary>
		/// <param name="me">The MouseEventArgs object</param>
		/// <param name="hotSpotId">The ID of the HotSpot</param>
		/// <param name="hotSpotType">The Type of the HotSpot</param>
		/// <param name="helpId">The HelpId for the HotSpot</param>
		public HotSpotMouseEventArgs(MouseEventArgs me,
			string hotSpotId, Enum_HotSpotType hotSpotType, string helpId) :
			base (me.Button, me.Clicks, me.X, me.Y, me.Delta)
		{
			// The values are copied in, so later changes to the source hotspot are not reflected
			// here.
			this.HotSpotId = hotSpotId;
			this.HotSpotType = hotSpotType;
			this.HelpId = helpId;
		}

		/// <summary>
		/// HotSpotMouseEventArgs constructor.
		/// </summary>
		/// <param name="me">The MouseEventArgs object</param>
		/// <param name="hotspot">The HotSpot object</param>
		public HotSpotMouseEventArgs(MouseEventArgs me, CT_HotSpot hotspot) :
			base (me.Button, me.Clicks, me.X, me.Y, me.Delta)
		{
			// Throws when hotspot is null; its ID, Type and HelpId are copied as they are at
			// construction.
			this.HotSpotId = hotspot.ID;
			this.HotSpotType = hotspot.Type;
			this.HelpId = hotspot.HelpId;
		}

		/// <summary>
		/// Gets or sets the HotSpot ID
		/// </summary>
		public string HotSpotId
		{
			get
			{
				return m_hotSpotId;
			}
			set
			{
				m_hotSpotId = value;
			}
		}

		/// <summary>
		/// Gets or sets the HotSpot Type
		/// </summary>
		public Enum_HotSpotType HotSpotType
		{
			get
			{
				return m_hotSpotType;
			}
			set
			{
				m_hotSpotType = value;
			}
		}

		/// <summary>
		/// Gets or sets the HotSpot HelpId
		/// </summary>
		public string HelpId
		{
			get
			{
				return m_helpId;
			}
			set
			{
				m_helpId = value;
			}
		}

	}
}
