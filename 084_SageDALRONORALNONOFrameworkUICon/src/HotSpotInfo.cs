using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// One run of a hot-spot label: the markup element (<see cref="CT_HotSpot"/>) plus where the
	/// control laid it out (CharIndex, Segments) and whether the mouse is over it.
	/// </summary>
	[Serializable]
	public class HotSpotInfo : CT_HotSpot, IDisposable
	{
		[NonSerialized]
		private HotspotSegment[] m_segments;
		private int m_charIndex = -1;
		private bool m_mouseIsOver;
		private bool m_enableTextClickEvents;

		public HotSpotInfo()
		{
		}

		/// <summary>Takes the attributes and text of a parsed markup element.</summary>
		public HotSpotInfo(CT_HotSpot hotspot)
		{
			Type = hotspot.Type;
			ID = hotspot.ID;
			Color = hotspot.Color;
			HoverColor = hotspot.HoverColor;
			Bold = hotspot.Bold;
			Italic = hotspot.Italic;
			HelpId = hotspot.HelpId;
			Value = hotspot.Value ?? string.Empty;
		}

		/// <summary>Index of the first displayed character of this run.</summary>
		public int CharIndex
		{
			get { return m_charIndex; }
			set { m_charIndex = value; }
		}

		/// <summary>Screen rectangles of the run, one per line it covers.</summary>
		internal HotspotSegment[] Segments
		{
			get { return m_segments; }
			set { m_segments = value; }
		}

		public bool MouseIsOver
		{
			get { return m_mouseIsOver; }
			set { m_mouseIsOver = value; }
		}

		/// <summary>Whether a click on plain text raises HotSpotClicked as a link click does.</summary>
		public bool EnableTextClickEvents
		{
			get { return m_enableTextClickEvents; }
			set { m_enableTextClickEvents = value; }
		}

		/// <summary>Colour used when the markup names none: text follows the control, links are blue.</summary>
		public Color DefaultColor
		{
			get { return (Type == Enum_HotSpotType.Text) ? SystemColors.ControlText : SystemColors.HotTrack; }
		}

		/// <summary>Colour under the mouse when the markup names none.</summary>
		public Color DefaultHoverColor
		{
			get { return (Type == Enum_HotSpotType.Text) ? SystemColors.ControlText : System.Drawing.Color.Red; }
		}

		/// <summary>A plain markup element with the same attributes, for serializing.</summary>
		public CT_HotSpot ToBase()
		{
			CT_HotSpot hotspot = new CT_HotSpot();
			hotspot.Type = Type;
			hotspot.ID = ID;
			hotspot.Color = Color;
			hotspot.HoverColor = HoverColor;
			hotspot.Bold = Bold;
			hotspot.Italic = Italic;
			hotspot.HelpId = HelpId;
			hotspot.Value = Value;
			return hotspot;
		}

		public void Dispose()
		{
			m_segments = null;
			m_mouseIsOver = false;
		}
	}

	/// <summary>Cursors shown over hot spots of each underline type.</summary>
	public static class HotSpotDefaults
	{
		public static Cursor SolidHotSpotCursor
		{
			get { return Cursors.Hand; }
		}

		public static Cursor DashedHotSpotCursor
		{
			get { return Cursors.Help; }
		}
	}
}
