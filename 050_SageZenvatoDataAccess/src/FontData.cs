/*
 * Holds the fourteen attributes that describe a font: size, angles, weight, style flags, character
 * set, precision, quality, pitch and family, and face name. The class is a value holder: Clone
 * copies it shallowly, Equals compares every field, and GetHashCode sums them.
 */
using System;

namespace Sage.Zenvato.DataAccess
{

	#region FontData

	[Serializable()]
	public sealed class FontData : System.ICloneable
	{
		/// <summary>
		/// Height, width, weight and the other fields without an initializer start at zero or
		/// false. Only the face name starts as an empty string rather than null.
		/// </summary>
		private short m_height;
		private short m_width;
		private short m_escapement = 0;
		private short m_orientation = 0;
		private short m_weight;
		private bool m_italic;
		private bool m_underline;
		private bool m_strikeOut;
		private byte m_charSet;
		private byte m_outPrec;
		private byte m_clipPrec;
		private byte m_quality;
		private byte m_pitchAndFmly;
		private string m_faceName = string.Empty;

		public FontData()
		{
		}

		/// <summary>
		/// Copies every argument into its field unchanged. No ranges are checked, so negative sizes
		/// or any byte codes are kept as given.
		/// </summary>
		public FontData(short nHeight,
						short nWidth,
						short nEscapement,
						short nOrientation,
						short nWeight,
						bool bItalic,
						bool bUnderline,
						bool bStrikeout,
						byte nCharSet,
						byte nOutPrec,
						byte nClipPrec,
						byte nQuality,
						byte nPitchAndFamily,
						string sFaceName
			)
		{
			m_height = nHeight;
			m_width = nWidth;
			m_escapement = nEscapement;
			m_orientation = nOrientation;
			m_weight = nWeight;
			m_italic = bItalic;
			m_underline = bUnderline;
			m_strikeOut = bStrikeout;
			m_charSet = nCharSet;
			m_outPrec = nOutPrec;
			m_clipPrec = nClipPrec;
			m_quality = nQuality;
			m_pitchAndFmly = nPitchAndFamily;
			m_faceName = sFaceName;

			return;

		}
		public short Height
		{
			get { return this.m_height; }
			set { this.m_height = value; }
		}
		public short Width
		{
			get { return this.m_width; }
			set { this.m_width = value; }
		}
		public short Escapement
		{
			get { return this.m_escapement; }
			set { this.m_escapement = value; }
		}
		public short Orientation
		{
			get { return this.m_orientation; }
			set { this.m_orientation = value; }
		}
		public short Weight
		{
			get { return this.m_weight; }
			set { this.m_weight = value; }
		}
		public bool Italic
		{
			get { return this.m_italic; }
			set { this.m_italic = value; }
		}
		public bool Underline
		{
			get { return this.m_underline; }
			set { this.m_underline = value; }
		}
		public bool StrikeOut
		{
			get { return this.m_strikeOut; }
			set { this.m_strikeOut = value; }
		}
		public byte Charset
		{
			get { return this.m_charSet; }
			set { this.m_charSet = value; }
		}
		public byte OutPrecision
		{
			get { return this.m_outPrec; }
			set { this.m_outPrec = value; }
		}
		public byte ClipPrecision
		{
			get { return this.m_clipPrec; }
			set { this.m_clipPrec = value; }
		}
		public byte Quality
		{
			get { return this.m_quality; }
			set { this.m_quality = value; }
		}
		public byte PitchAndFamily
		{
			get { return this.m_pitchAndFmly; }
			set { this.m_pitchAndFmly = value; }
		}
		public string FaceName
		{
			get { return this.m_faceName; }
			set { this.m_faceName = value; }
		}
		/// <summary>
		/// A shallow copy is enough because all fields are value types or an immutable string.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		public override bool Equals(object obj)
		{
			FontData project;
			if (object.ReferenceEquals(this, obj))
			{
				return true;
			}
			project = obj as FontData;
			// All fourteen fields must match for two fonts to be equal. The face name comparison
			// is case-sensitive, so "Arial" and "arial" make two fonts unequal.
			if ((((((project == null) || (this.m_height != project.m_height)) || ((this.m_width != project.m_width) || (this.m_escapement != project.m_escapement))) || (((this.m_orientation != project.m_orientation) || (this.m_weight != project.m_weight)) || ((this.m_italic != project.m_italic) || (this.m_underline != project.m_underline)))) || (((this.m_strikeOut != project.m_strikeOut) || (this.m_charSet != project.m_charSet)) || ((this.m_outPrec != project.m_outPrec) || (this.m_clipPrec != project.m_clipPrec)))) || ((((this.m_quality != project.m_quality) || (this.m_pitchAndFmly != project.m_pitchAndFmly)) || (this.m_faceName != project.m_faceName))))
			{
				return false;
			}
			return true;
		}
        public override int GetHashCode()
        {
            // Adds the fields as ints, counting each true style flag as 1, then adds the face
            // name's hash. Equal fonts always give equal sums. Swapped values collide, though:
            // height 10 with width 12 and height 12 with width 10 hash alike.
            return m_height + m_width + m_escapement + m_orientation + m_weight + (m_italic == true ? 1 : 0) + (m_underline == true ? 1 : 0) + (m_strikeOut == true ? 1 : 0) + m_charSet + m_outPrec + m_clipPrec + m_quality + m_pitchAndFmly + m_faceName.GetHashCode();
        }

    }

	#endregion
}
