/*
 * A borderless, read-only, transparent RichTextBox that shows a row of hotspots: plain text runs
 * or solid- or dashed-underlined links, each with its own colors, bold and italic. Hotspots arrive
 * as an array, as XML markup validated against an embedded schema, or as plain Text wrapped in one
 * Text hotspot. UpdateHotSpots strips ampersand mnemonics, joins the runs into the displayed text
 * and records each run's offset. UpdateLook then styles each run through the selection, and
 * UpdateHotspotGeometrics splits it into per-line rectangles. Mouse moves hit-test those
 * rectangles to recolor runs, switch cursors and raise enter, leave and click events, while
 * underlines are drawn over every paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Security.Cryptography;
using Sage.DALRONO.RALNONO.Framework.Common;


namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	[System.ComponentModel.DesignTimeVisible( true )]
	public class HotSpotRegion : RichTextBox, ISageHotSpotControl
	{
		#region Constructors
		/// <summary>
		/// Turns off selectability, and together with the transparent back color, the empty
		/// OnPaintBackground and the transparent extended style in CreateParams, lets the parent
		/// show through behind the text.
		/// </summary>
		public HotSpotRegion()
		{
			this.SetStyle(ControlStyles.Selectable, false);
			this.SetStyle(ControlStyles.Opaque, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.Transparent;
			InitializeComponent();
			this.ScrollBars = RichTextBoxScrollBars.None;
			// Disabled hotspots and underlines are painted in the system button-shadow color.
			this.m_disabledColor = Color.FromName("ButtonShadow");
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Disposes every HotSpotInfo the control holds and drops the hovered one, so a later call
		/// finds m_hotspots null and skips the loop.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				m_currentHotspot = null;
				if( m_hotspots != null )
				{
					foreach( HotSpotInfo info in m_hotspots )
					{
						info.Dispose();
					}
				}

				m_hotspots = null;
			}

			base.Dispose( disposing );
		}
		#endregion

		#region MakeMarkupText
		/// <summary>
		/// Wraps plain content in markup holding a single Text hotspot; the content sits inside a
		/// CDATA section so characters such as &lt; and &amp; need no escaping. MarkupText uses it
		/// with an empty string to get one empty Text hotspot.
		/// </summary>
		public static string MakeMarkupText( string content )
		{
			return "<SageLabelMarkup>" +
				"<HotSpot Type=\"Text\">" +
				"<![CDATA[" + content + "]]>" +
				"</HotSpot>" +
				"</SageLabelMarkup>";
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // HotSpotRegion
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.DetectUrls = false;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Multiline = false;
            this.ReadOnly = true;
            this.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.ShortcutsEnabled = false;
            this.TabStop = false;
            this.WordWrap = false;
            this.ResumeLayout(false);

		}
		#endregion


		#region Public Properties

		#region Text

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override string Text
		{
			// Setting Text replaces any hotspots with one plain Text hotspot holding the value;
			// the HotSpots setter then reformats, so the displayed text can lose mnemonic
			// ampersands.
			set
			{
				if( value == null )
				{
					throw new System.ArgumentException( "The Text property cannot have a null value." );
				}

				if( value != this.Text || this.HotSpots == null )
				{
                    // Written to the base first so the getter reflects the value even before a
                    // handle exists, when UpdateHotSpots does nothing.
                    base.Text = value;
					HotSpotInfo hsi = new HotSpotInfo();
					hsi.Value = value;
					hsi.Type = Enum_HotSpotType.Text;
                    HotSpots = new HotSpotInfo[]{ hsi };
				}
			}
			get
			{
				return base.Text;
			}
		}
		#endregion

		#region RawText

		/// <summary>
		/// The hotspot values joined unprocessed, ampersands included; an empty result is what the
		/// layout methods test to skip their work.
		/// </summary>
		public string RawText
		{
			get
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();

				if( m_hotspots != null )
				{
					foreach( HotSpotInfo info in m_hotspots )
					{
						sb.Append( info.Value );
					}
				}

				return sb.ToString();
			}
		}
		#endregion

		#region TextAlign
		[RefreshProperties( RefreshProperties.All )]
		public HorizontalAlignment TextAlign
		{
			get
			{
				return m_textAlign;
			}

			// Alignment is applied by UpdateLook through the selection, so a change reruns the
			// whole hotspot update.
			set
			{
				if( m_textAlign != value )
				{
					m_textAlign = value;

					UpdateHotSpots();
				}
			}
		}
		#endregion

		#region UseMnemonic
		public bool UseMnemonic
		{
			get
			{
				return m_useMnemonic;
			}

			set
			{
				m_useMnemonic = value;
			}
		}
		#endregion

		#region Refresh
		/// <summary>
		/// Rebuilds the text and styling before the base repaint.
		/// </summary>
		public override void Refresh()
		{
			UpdateHotSpots();
			base.Refresh();
		}
		#endregion

		#endregion //------------------------- Public Properties


		#region Public Methods

		#region HotSpots
		[RefreshProperties( RefreshProperties.All )]
		public HotSpotInfo[] HotSpots
		{
			get
			{
				return m_hotspots;
			}

			// A null array goes through the Text setter as an empty string, which installs a
			// single empty Text hotspot unless the displayed text is already empty and hotspots
			// exist.
			set
			{
				if( value == null )
				{
					this.Text = "";
					return;
				}

				// The array is stored by reference, so changes to its elements show up at the next
				// update.
				m_hotspots = value;

					UpdateHotSpots();

			}
		}
		#endregion

		#region UpdateHotSpots
		/// <summary>
		/// Rebuilds the displayed text from the hotspots: each value goes through
		/// ProcessAmpersandChars, its start offset in the joined text is stored in CharIndex, and a
		/// mnemonic found in a run becomes an offset into the whole text. For runs "Click " and
		/// "&amp;here", the first gets CharIndex 0 and the second CharIndex 6. The mnemonic index
		/// becomes 6 + 0 = 6 and the text is "Click here". Does nothing until a handle exists and
		/// the raw text is non-empty.
		/// </summary>
		public void UpdateHotSpots()
		{
            if (this.IsHandleCreated && this.RawText != string.Empty)
            {
                // Clears the cached markup so the MarkupText getter serializes the current
                // hotspots again.
                this.m_markupText = null;
				this.m_mnemonicCharIndex = -1;

				int pos = 0;
				StringBuilder sb = new StringBuilder();

				foreach( HotSpotInfo info in m_hotspots )
				{
					int charIndex = -1;

					StringBuilder text = new StringBuilder( ProcessAmpersandChars( info, ref charIndex ) );

					if( charIndex >= 0 )
					{
						m_mnemonicCharIndex = pos + charIndex;
					}

					info.CharIndex = pos;
					pos += text.Length;

					sb.Append( text );
				}
                // Set on the base so the overridden Text setter does not replace the hotspots with
                // a single Text run.
                base.Text = sb.ToString();

				UpdateLook();
			}
		}
		#endregion

		#region HotSpotLength
		/// <summary>
		/// Length of the hotspot as displayed after ampersand processing, which is how many
		/// characters its run occupies in the joined text.
		/// </summary>
		protected int HotSpotLength( HotSpotInfo info )
		{
			int charIndex = -1;
			StringBuilder sb = new StringBuilder( ProcessAmpersandChars( info, ref charIndex ) );

			return sb.Length;
		}
		#endregion

		#region UpdateLook
		/// <summary>
		/// Styles the whole text through the selection: alignment and font for everything, then
		/// each hotspot's color and font style. Runs only when isFormattable holds, because
		/// selection and character positions need a handle and text.
		/// </summary>
		public void UpdateLook()
		{
			if( this.isFormattable )
			{
				this.SuspendLayout();
            
				this.SelectAll();
				if( this.TextAlign != this.SelectionAlignment )
				{
					this.SelectionAlignment = this.TextAlign;
				}
            
				this.SelectionFont = this.Font;
				// A lone Text hotspot follows the control's own bold and italic; otherwise each
				// hotspot's Bold and Italic flags decide, and strikeout always comes from the
				// control font.
				bool labelHasOneTextHotspot = (this.m_hotspots.Length == 1 && this.m_hotspots[0].Type == Enum_HotSpotType.Text);

				foreach( HotSpotInfo hotspot in this.m_hotspots )
				{
					this.SelectionStart = hotspot.CharIndex;
					this.SelectionLength = HotSpotLength( hotspot );
                
					Color defaultValueToUse = hotspot.DefaultColor;
					// Plain text follows ForeColor when one is set; a color name on the hotspot
					// still wins in GetKnownColor.
					if( hotspot.Type == Enum_HotSpotType.Text && this.ForeColor != Color.Empty )
					{
						defaultValueToUse = this.ForeColor;
					}
					
					Color color = this.GetKnownColor( hotspot.Color, defaultValueToUse );
					if( this.Enabled )
					{
						this.SelectionColor = color;
					}
					else
					{
						this.SelectionColor = this.m_disabledColor;
					}
                
					Font curFont = this.Font;
					FontStyle style = FontStyle.Regular;
					if( labelHasOneTextHotspot )
					{
						if( curFont.Bold )
						{
							style = style | FontStyle.Bold;
						}
						if( curFont.Italic )
						{
							style = style | FontStyle.Italic;
						}
					}
					else
					{
						if( hotspot.Bold )
						{
							style = style | FontStyle.Bold;
						}
						if( hotspot.Italic )
						{
							style = style | FontStyle.Italic;
						}
					}
					if( curFont.Strikeout )
					{
						style = style | FontStyle.Strikeout;
					}

					// Underline is never set here; underlines are drawn over the text in
					// DrawUnderlines after each paint.
					this.SelectionFont = new Font( curFont, style );
				}

				// Collapses the selection so no highlighted range is left, then recomputes the
				// hotspot rectangles for the new layout.
				this.SelectionLength = 0;

				this.UpdateHotspotGeometrics();

				this.ResumeLayout();

				this.Invalidate();
			}
		}
		#endregion

		#region MouseOverHotspot
		/// <summary>
		/// True only when the cursor is over a link-type hotspot; plain Text hotspots count as not
		/// over a hotspot.
		/// </summary>
		public bool MouseOverHotspot
		{
			get
			{
				Point pt = PointToClient(Control.MousePosition);

				HotSpotInfo h = this.HitTest( pt.X, pt.Y );

				return ( h != null && h.Type != Enum_HotSpotType.Text );
			}
		}
		#endregion

		#region HideCaret
		/// <summary>
		/// Hides the RichTextBox caret through user32; the control calls this after mouse enter,
		/// clicks and recoloring, which move the selection.
		/// </summary>
		public void HideCaret()
		{
			if (!this.IsDisposed)
			{
				Win32._HideCaret(this.Handle);
			}
		}
		#endregion

		#endregion //------------------------- Public Methods

		#region Non-Public Methods

		#region ParseMarkupText
		/// <summary>
		/// Deserializes the markup and wraps each hotspot element in a HotSpotInfo, keeping
		/// document order. Markup with no hotspot elements yields an empty array; UpdateHotSpots
		/// then leaves the displayed text as it was, since the raw text is empty.
		/// </summary>
		protected HotSpotInfo[] ParseMarkupText( string markupText )
		{
			HotSpotInfo[] info = null;

			CT_SageLabelMarkup xmlMarkup = DeserializeMarkupText( markupText );

			if( xmlMarkup.HotSpot == null )
			{
				info = new HotSpotInfo[0];
			}
			else
			{
				info = new HotSpotInfo[xmlMarkup.HotSpot.Length];
				int i = 0;
				foreach( CT_HotSpot hotspot in xmlMarkup.HotSpot )
				{
					info[i++] = new HotSpotInfo( hotspot );
				}
			}

			return info;
		}
		#endregion

		#region XmlSerializer
		/// <summary>
		/// Created on first use and shared by every instance, since building an XmlSerializer for a
		/// type is costly.
		/// </summary>
		protected static System.Xml.Serialization.XmlSerializer XmlSerializer
		{
			get
			{
				if( ms_xmlSerializer == null )
					ms_xmlSerializer = new XmlSerializer( typeof( CT_SageLabelMarkup ) );

				return ms_xmlSerializer;
			}
		}
		#endregion

		#region RegisterOriginalXmlSerializerTypes
		/// <summary>
		/// Stores the markup types in the current AppDomain's data under their names, each only if
		/// not already present and only inside the devenv process. The Conditional attribute
		/// removes calls to it from builds without DEBUG.
		/// </summary>
		[Conditional("DEBUG")]
		protected static void RegisterOriginalXmlSerializerTypes()
		{
			if ( IsDesignMode() )
			{
				AppDomain domain = System.AppDomain.CurrentDomain;

				if( domain.GetData( "CT_SageLabelMarkup" ) == null )
				{
					domain.SetData( "CT_SageLabelMarkup", typeof( CT_SageLabelMarkup ) );
				}
				if( domain.GetData( "CT_HotSpot" ) == null )
				{
					domain.SetData( "CT_HotSpot", typeof( CT_HotSpot ) );
				}
				if( domain.GetData( "Enum_HotSpotType" ) == null )
				{
					domain.SetData( "Enum_HotSpotType", typeof( Enum_HotSpotType ) );
				}
			}
		}
		#endregion

		#region IsDesignMode
		/// <summary>
		/// Design time is detected from the host process name being devenv rather than from the
		/// control's DesignMode.
		/// </summary>
		protected static bool IsDesignMode()
		{
			return Process.GetCurrentProcess().ProcessName == "devenv";
		}

		#endregion

		#region MarkupText
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public virtual string MarkupText
		{
			// Serialized lazily from the hotspots and cached; UpdateHotSpots clears the cache so
			// the next read reflects the current hotspots. Null only while no hotspots are set.
			get
			{
				if( m_markupText == null && m_hotspots != null )
				{
					m_markupText = this.GetMarkupTextFromHotSpots();
				}

				return m_markupText;
			}

			// An empty string becomes markup for one empty Text hotspot; any other value is kept
			// as given until an UpdateHotSpots run clears the cache.
			set
			{
				if ( value == null )
				{
					throw new ArgumentNullException( "MarkupText property cannot be assigned a null value" );
				}
				else if ( value == string.Empty )
				{
					m_markupText = MakeMarkupText( value );
				}
				else
				{
					m_markupText = value;
				}

				HotSpots = ParseMarkupText( m_markupText );
			}
		}
		#endregion

		#region HotSpotMouseEnterDelegate
		/// <summary>
		/// Exposes the raw handler chain behind HotSpotMouseEnter so code in the assembly can read
		/// or replace all its handlers at once; the two properties below do the same for leave and
		/// click.
		/// </summary>
		internal SafeDelegate HotSpotMouseEnterDelegate
		{
			get
			{
				return m_hotSpotMouseEnterHandler;
			}
			set
			{
				m_hotSpotMouseEnterHandler = value;
			}
		}
		#endregion

		#region HotSpotMouseLeaveDelegate
		internal SafeDelegate HotSpotMouseLeaveDelegate
		{
			get
			{
				return m_hotSpotMouseLeaveHandler;
			}
			set
			{
				m_hotSpotMouseLeaveHandler = value;
			}
		}
		#endregion

		#region HotSpotMouseClickDelegate
		internal SafeDelegate HotSpotMouseClickDelegate
		{
			get
			{
				return m_hotSpotClickedHandler;
			}
			set
			{
				m_hotSpotClickedHandler = value;
			}
		}
		#endregion

		#endregion //------------------------- Non-Public Methods

		#region Events and Overriden Methods

		#region Event Handling

		#region HotSpotMouseEnter
		/// <summary>
		/// The three events keep their handlers in SafeDelegate fields, and the On methods call
		/// them through InvokeSafe.
		/// </summary>
		public virtual event HotSpotEventHandler HotSpotMouseEnter
		{
			add
			{
				m_hotSpotMouseEnterHandler = SafeDelegate.CombineUnique( m_hotSpotMouseEnterHandler, value );
			}

			remove
			{
				m_hotSpotMouseEnterHandler = SafeDelegate.Remove( m_hotSpotMouseEnterHandler, value );
			}
		}
		#endregion

		#region HotSpotMouseLeave
		public virtual event HotSpotEventHandler HotSpotMouseLeave
		{
			add
			{
				m_hotSpotMouseLeaveHandler = SafeDelegate.CombineUnique( m_hotSpotMouseLeaveHandler, value );
			}

			remove
			{
				m_hotSpotMouseLeaveHandler = SafeDelegate.Remove( m_hotSpotMouseLeaveHandler, value );
			}
		}
		#endregion

		#region HotSpotClicked
		public virtual event HotSpotEventHandler HotSpotClicked
		{
			add
			{
				m_hotSpotClickedHandler = SafeDelegate.CombineUnique( m_hotSpotClickedHandler, value );
			}

			remove
			{
				m_hotSpotClickedHandler = SafeDelegate.Remove( m_hotSpotClickedHandler, value );
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Work skipped while no handle existed is done now, so hotspots assigned before the
		/// control was shown get laid out and styled.
		/// </summary>
		protected override void OnHandleCreated( EventArgs e )
		{
			base.OnHandleCreated( e );

			this.UpdateHotSpots();
		}

		/// <summary>
		/// Remembers the size the RichTextBox reports for its contents; TextSize prefers it over
		/// measuring.
		/// </summary>
		protected override void OnContentsResized( ContentsResizedEventArgs e )
		{
			m_textSize = e.NewRectangle.Size;

			base.OnContentsResized( e );
		}

		/// <summary>
		/// Size of the text: the size from the last ContentsResized if there was one, otherwise a
		/// GDI+ measurement of Text within the control's size. For measuring, underline is added to
		/// the font style. When the hotspots are anything but one lone Text run, the style becomes
		/// underline plus bold or italic if any hotspot uses them, dropping the control font's own
		/// style.
		/// </summary>
		public Size TextSize
		{
			get
			{
				if( m_textSize != Size.Empty )
				{
					return m_textSize;
				}

				FontStyle desiredFontStyle = this.Font.Style;

				//Start with Underline style to get the same with as links
				desiredFontStyle |= FontStyle.Underline;

				if( (this.RawText != string.Empty) && !(this.m_hotspots.Length == 1 && this.m_hotspots[0].Type == Enum_HotSpotType.Text) )
				{
					desiredFontStyle = FontStyle.Underline;

					bool useBold = false;
					bool useItalic = false;
					foreach( HotSpotInfo info in this.m_hotspots )
					{
						useBold |= info.Bold;
						useItalic |= info.Italic;
						if( useBold && useItalic )
						{
							break;
						}
					}
					
					if ( useBold )
					{
						desiredFontStyle |= FontStyle.Bold;
					}

					if ( useItalic )
					{
						desiredFontStyle |= FontStyle.Italic;
					}
				}

				SizeF textSize = new SizeF();

				using( Font desiredFont = new Font( this.Font, desiredFontStyle ) )
				{
					using( Graphics g = CreateGraphics() )
					{
						textSize = g.MeasureString( this.Text, desiredFont, (SizeF) this.Size, StringFormat.GenericDefault );
					}
				}

				return textSize.ToSize();
			}
		}

		#region isFormattable
		/// <summary>
		/// Guards every selection- and position-based step, which need a handle and both raw and
		/// displayed text non-empty.
		/// </summary>
		protected bool isFormattable
		{
			get
			{
				return this.IsHandleCreated && this.RawText != string.Empty && this.Text != string.Empty;
			}
		}
		#endregion

		#region ShowFocusCues
		protected override bool ShowFocusCues
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region OnPaintBackground
		protected override void OnPaintBackground( PaintEventArgs pevent )
		{
			//Need this to get affects of transparent backcolor so RichTextBox inherits parent backcolor.
		}
		#endregion

		#region CreateParams
		/// <summary>
		/// Adding the transparent extended style makes sibling windows beneath be painted first.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x00000020; // WS_EX_TRANSPARENT
				return cp;
			}
		}
		#endregion

		#region OnMouseEnter
		protected override void OnMouseEnter( EventArgs e )
		{
			base.OnMouseEnter(e);
			HideCaret();
		}
		#endregion

		#region OnResize
		/// <summary>
		/// Only a real size change reruns the update, since character positions, and so the hotspot
		/// rectangles, depend on the width, for example under centered or right alignment.
		/// </summary>
		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );

			if( !this.Size.Equals( m_currentSize ) )
			{
				m_currentSize = this.Size;
				UpdateHotSpots();
			}
		}
		#endregion

		#region WndProc
		/// <summary>
		/// Underlines are drawn only after the base has painted the text, since the text paint
		/// would otherwise cover them.
		/// </summary>
		protected override void WndProc( ref Message m )
		{
			if ( m.Msg == HotSpotRegion.Win32.WM_SETFOCUS && !this.DesignMode )
			{
				if ( this.Parent != null )
				{
					this.Parent.Focus();
				}

				// Simulate message WM_KILLFOCUS to prevent annoying border from appearing.
				m.Msg = HotSpotRegion.Win32.WM_KILLFOCUS;
			}

			base.WndProc( ref m );

			if ( m.Msg == HotSpotRegion.Win32.WM_PAINT )
			{
				DrawUnderlines();
			}
		}
		#endregion

		#region OnFontChanged
		protected override void OnFontChanged( EventArgs e )
		{
			base.OnFontChanged (e);
			this.UpdateLook();
		}
		#endregion

		#region OnForeColorChanged
		protected override void OnForeColorChanged( EventArgs e )
		{
			base.OnForeColorChanged( e );
			this.UpdateLook();
		}
		#endregion

		#region OnEnabledChanged
		protected override void OnEnabledChanged( EventArgs e )
		{
			base.OnEnabledChanged (e);
			this.UpdateLook();
		}
		#endregion

		#region OnMouseMove
		/// <summary>
		/// Tracks the hotspot under the mouse in m_currentHotspot. When it changes, the old hotspot
		/// gets its normal color back and the new one its hover color (link types only). Leave then
		/// fires for the old one before enter fires for the new one; plain Text hotspots get the
		/// events but no recoloring.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			HotSpotInfo over = this.HitTest( e.X, e.Y );

			if( (over != this.m_currentHotspot) )
			{
				if( this.m_currentHotspot != null )
				{
					this.m_currentHotspot.MouseIsOver = false;

					if( this.m_currentHotspot.Type != Enum_HotSpotType.Text )
					{
						Color defaultValueToUse = this.m_currentHotspot.DefaultColor;
						Color color = this.GetKnownColor( this.m_currentHotspot.Color, defaultValueToUse );

						ApplyTextColorsToHotspot( this.m_currentHotspot, color );
					}
				}

				if( over != null )
				{
					over.MouseIsOver = true;

					if( over.Type != Enum_HotSpotType.Text )
					{
						Color defaultValueToUse = over.DefaultHoverColor;
						Color color = this.GetKnownColor( over.HoverColor, defaultValueToUse );

						ApplyTextColorsToHotspot( over, color );
					}
				}

				if( this.m_currentHotspot != null )
				{
					HotSpotMouseEventArgs args = new HotSpotMouseEventArgs( e, this.m_currentHotspot );
					this.OnHotSpotMouseLeave( args );
				}

				// Updated between the two events, so during leave handlers m_currentHotspot is
				// still the old hotspot and during enter handlers it is the new one.
				this.m_currentHotspot = over;

				if( this.m_currentHotspot != null )
				{
					HotSpotMouseEventArgs args = new HotSpotMouseEventArgs( e, this.m_currentHotspot );
					this.OnHotSpotMouseEnter( args );
				}
				else
				{
                    // Over no hotspot the cursor reverts to the parent's, which needs a parent.
                    base.Cursor = this.Parent.Cursor;
				}
			}

			base.OnMouseMove(e);
		}
		#endregion

		#region OnMouseLeave
		/// <summary>
		/// Leaving the control ends any hover: a link hotspot gets its normal color back, leave
		/// fires with an empty mouse argument at 0,0, and no hotspot is current afterwards.
		/// </summary>
		protected override void OnMouseLeave( EventArgs e )
		{
			base.OnMouseLeave( e );

			if( this.m_currentHotspot != null )
			{
				if( this.m_currentHotspot.Type != Enum_HotSpotType.Text )
				{
					this.m_currentHotspot.MouseIsOver = false;

					Color defaultValueToUse = this.m_currentHotspot.DefaultColor;
					Color color = this.GetKnownColor( this.m_currentHotspot.Color, defaultValueToUse );

					ApplyTextColorsToHotspot( this.m_currentHotspot, color );
				}

				HotSpotMouseEventArgs args = new HotSpotMouseEventArgs( new MouseEventArgs( MouseButtons.None, 0, 0, 0, 0), this.m_currentHotspot );
				OnHotSpotMouseLeave( args );
				this.m_currentHotspot = null;
			}
		}
		#endregion

		#region OnMouseClick
		/// <summary>
		/// A click on a link hotspot with a click handler raises HotSpotClicked in place of the
		/// base Click; any other click goes to the base. A plain Text hotspot also raises
		/// HotSpotClicked after the base click when its EnableTextClickEvents is set.
		/// </summary>
		protected override void OnMouseClick( MouseEventArgs e )
		{
			if( this.m_currentHotspot != null && this.m_currentHotspot.Type != Enum_HotSpotType.Text && m_hotSpotClickedHandler != null )
			{
				HotSpotMouseEventArgs args = new HotSpotMouseEventArgs( e, this.m_currentHotspot );
				OnHotSpotClicked( args );
			}
			else
			{
				base.OnMouseClick( e );
			}

			HideCaret();

			if( this.m_currentHotspot != null && m_hotSpotClickedHandler != null && this.m_currentHotspot.Type == Enum_HotSpotType.Text && this.m_currentHotspot.EnableTextClickEvents )
			{
				HotSpotMouseEventArgs args = new HotSpotMouseEventArgs( e, this.m_currentHotspot );
				OnHotSpotClicked( args );
			}
		}
		#endregion
  
		#region OnHotSpotMouseEnter
		/// <summary>
		/// Sets the cursor from the hotspot type before the handlers run; for types not listed the
		/// cursor is left unchanged.
		/// </summary>
		protected virtual void OnHotSpotMouseEnter( HotSpotMouseEventArgs e )
		{
			switch( e.HotSpotType )
			{
				case Enum_HotSpotType.SolidUnderline :
                    base.Cursor = HotSpotDefaults.SolidHotSpotCursor;
					break;

				case Enum_HotSpotType.DashedUnderline :
                    base.Cursor = HotSpotDefaults.DashedHotSpotCursor;
					break;

				case Enum_HotSpotType.Text :
                    base.Cursor = this.Parent.Cursor;
					break;
			}

            if (m_hotSpotMouseEnterHandler != null)
            {
                m_hotSpotMouseEnterHandler.InvokeSafe(this, e);
            }
		}
		#endregion

		#region OnHotSpotMouseLeave
		protected virtual void OnHotSpotMouseLeave( HotSpotMouseEventArgs e )
		{
            if (m_hotSpotMouseLeaveHandler != null)
            {
                m_hotSpotMouseLeaveHandler.InvokeSafe(this, e);
            }
		}
		#endregion

		#region OnHotSpotClicked
		protected virtual void OnHotSpotClicked( HotSpotMouseEventArgs e )
		{
			if( m_hotSpotClickedHandler != null )
			{
				m_hotSpotClickedHandler.InvokeSafe( this, e );
			}
		}
		#endregion

		#endregion //------------------------- Events and Overriden Methods


		#region HotSpotHelper Methods

		#region DrawUnderlines
		/// <summary>
		/// Paints underlines over the rendered text through CreateGraphics: each link hotspot in
		/// its hover, normal or disabled color. Then a one-pixel line goes under the mnemonic
		/// character when keyboard cues are shown and the control is enabled.
		/// </summary>
		protected void DrawUnderlines()
		{
			if( this.isFormattable )
			{
				if( m_hotspots != null || m_mnemonicCharIndex >= 0 )
				{
					using( Graphics g = this.CreateGraphics() )
					{
						foreach( HotSpotInfo hotspot in m_hotspots )
						{
							Color color = Color.Empty;
							if( hotspot.MouseIsOver )
							{
								color = this.GetKnownColor( hotspot.HoverColor, hotspot.DefaultHoverColor );
							}	
							else
							{
								color = this.GetKnownColor( hotspot.Color, hotspot.DefaultColor );
							}

							if( this.Enabled )
							{
								this.DrawUnderlineForHotspot( g, hotspot, color );
							}
							else
							{
								this.DrawUnderlineForHotspot( g, hotspot, this.m_disabledColor );
							}
						}

						//	Draw the mnemonic underline when needed.
						if( this.m_mnemonicCharIndex >= 0 && this.ShowKeyboardCues && this.Enabled )
						{
							Color color = this.ForeColor;

							if( !this.Enabled )
							{
								color = this.m_disabledColor;
							}

							Point pt = this.GetPositionFromCharIndex( this.m_mnemonicCharIndex );

							int yAdjust = m_mnemonicCharIndex > -1 ? 2 : 1;

							char c = this.Text[m_mnemonicCharIndex];

							// Width of the mnemonic character alone, measured typographically so
							// no padding is added; the line starts one pixel left of the
							// character.
							int width = Convert.ToInt32( g.MeasureString( c.ToString(), this.Font, g.MeasureString( c.ToString(), this.Font ), StringFormat.GenericTypographic ).Width );
							using( Pen  pen = new Pen( color, 1.0f ) )
							{
								int left   = pt.X - 1;
								int bottom = pt.Y + this.Font.Height - yAdjust;
								g.DrawLine( pen, left, bottom, left + width, bottom );
							}
						}
					}
				}
			}
		}
		#endregion

		#region ProcessAmpersandChars
		/// <summary>
		/// Returns the hotspot text as displayed and reports through mnemonicCharIndex where the
		/// mnemonic character sits, or -1. A doubled &amp;&amp; becomes one &amp;. A single &amp;
		/// before a character marks that character and is removed when UseMnemonic is true, and a
		/// trailing &amp; is kept. "Save &amp;As" gives "Save As" with index 5; "R&amp;&amp;D"
		/// gives "R&amp;D" with -1. A second single &amp; turns UseMnemonic off on the control and
		/// returns the value unprocessed.
		/// </summary>
		protected string ProcessAmpersandChars( HotSpotInfo hotspot, ref int mnemonicCharIndex )
		{
			string text = string.Empty;
			mnemonicCharIndex = -1;

			int ampersandsFound = 0;

			if( hotspot != null && hotspot.Value != null )
			{
				text = hotspot.Value;
				int stringEnd = text.Length;
				int next = 0;

				while( true )
				{
					int ch = text.IndexOf( '&', next );
					if( ch < 0 || ch == stringEnd - 1 )
					{
						break;
					}

					if( text[ch + 1] != '&' )
					{
						if( mnemonicCharIndex != -1 )
						{
							this.UseMnemonic = false;
							mnemonicCharIndex = -1;

							text = hotspot.Value;
							break;
						}
						else
						{
							mnemonicCharIndex = ch - ampersandsFound;

							if( this.UseMnemonic )
							{
								text = text.Remove( ch, 1 );
								stringEnd = text.Length;
							}
						}
					}
					else
					{
						ampersandsFound++;

						text = text.Remove( ch, 1 );
						stringEnd = text.Length;
						next = ch + 1;
					}

					next = ch + 1;

					if( next >= stringEnd )
					{
						break;
					}
				}
			}

			return text;
		}
		#endregion

		#region GetKnownColor
		/// <summary>
		/// Looks up a color by name through Color.FromName, falling back to defaultColor only for a
		/// null or empty name.
		/// </summary>
		protected Color GetKnownColor( string strColor, Color defaultColor )
		{
			Color color = defaultColor;
		
			if( strColor != null && strColor.Length > 0 )
			{
				color = Color.FromName( strColor );
			}

			return color;
		}
		#endregion

		#region DeserializeMarkupText
		/// <summary>
		/// Reads markup through a reader that validates against the schema stored as a resource in
		/// this assembly. Validation problems go to ValidationCallback, which ignores them, so only
		/// XML that cannot be read or deserialized makes this throw.
		/// </summary>
		protected CT_SageLabelMarkup DeserializeMarkupText( string markupText )
		{
			CT_SageLabelMarkup markup = null;

			using( Stream schemaStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ms_schemaResourceName) )
			{
				using( XmlReader schemaReader = XmlReader.Create( schemaStream ) )
				{
					XmlSchemaSet schemaSet = new XmlSchemaSet();

					schemaSet.Add( null, schemaReader );
					
					XmlReaderSettings settings = new XmlReaderSettings();
					settings.ValidationType = ValidationType.Schema;
					settings.Schemas = schemaSet;
					
					settings.ValidationEventHandler += new ValidationEventHandler( ValidationCallback );

					StringReader reader = new StringReader( markupText );

					using( XmlReader xmlReader = XmlReader.Create( reader, settings ) )
					{
						markup = XmlSerializer.Deserialize( xmlReader ) as CT_SageLabelMarkup;
					}

					settings.ValidationEventHandler -= new ValidationEventHandler( ValidationCallback );
				}
			}

			return markup;
		}

		protected void ValidationCallback( object sender, ValidationEventArgs e )
		{
				//	We are not ready to throw an exception here becuase person who made
				//	markup text might be using characters that need to be escaped to pass
				//	the schema - such as the " character.
		}
		#endregion

		#region CreatePenForUnderline
		/// <summary>
		/// A solid or a dashed one-pixel pen, the dashes two on and two off; other types yield
		/// null, though DrawUnderline returns before asking for Text.
		/// </summary>
		protected Pen CreatePenForUnderline( Enum_HotSpotType type, Color color )
		{
			Pen pen = null;

			switch( type )
			{
				case Enum_HotSpotType.SolidUnderline:
					pen = new Pen( color, 1.0f );
					break;

				case Enum_HotSpotType.DashedUnderline:
					pen = new Pen( color, 1.0f );
					pen.DashPattern = new float[]{ 2, 2, 2, 2 };
					break;
			}

			return pen;
		}
		#endregion

		#region DrawUnderline
		/// <summary>
		/// Draws one underline across a segment at the font's last pixel row. With a segment top of
		/// 0 and a font height of 15, the line is at y 14; if the client area ends at 14, it moves
		/// to 13 to stay visible.
		/// </summary>
		protected void DrawUnderline( Graphics g, Enum_HotSpotType type, Color color, Rectangle bounds )
		{
			if( type == Enum_HotSpotType.Text )
			{
				return;
			}

			using( Pen pen = this.CreatePenForUnderline( type, color ) )
			{
				int y = bounds.Top + this.Font.Height - 1;

				if( y >= this.ClientRectangle.Bottom )
				{
					--y;
				}

				g.DrawLine( pen, bounds.Left, y, bounds.Right, y );
			}
		}
		#endregion

		#region UpdateHotspotGeometrics
		/// <summary>
		/// Splits each hotspot's character range into one segment per display line, each with a
		/// rectangle taken from character positions, for HitTest and the underlines. With line
		/// starts {0, 10} and a hotspot at CharIndex 7 of length 6, start is 7 and end is 12,
		/// giving segments 7 to 9 and 10 to 12. A hotspot with an empty value gets no segments, so
		/// it can't be hit or underlined.
		/// </summary>
		protected void UpdateHotspotGeometrics()
		{
			if( this.isFormattable )
			{
				int[] lines = this.GetLinestartIndicies();

				foreach( HotSpotInfo hotspot in this.m_hotspots )
				{
					int start = hotspot.CharIndex;
					int end = hotspot.CharIndex + hotspot.Value.Length - 1;

					//We shouldn't include the mnemonic since it is not rendered as part of the string.
					if( this.m_mnemonicCharIndex >= start && this.m_mnemonicCharIndex <= end )
					{
						--end;
					}

					int startLine = GetStartLine( lines, start );
					int endLine = GetStartLine( lines, end );

					int numLines = ( ( hotspot.Value.Length > 0 ) ? endLine - startLine + 1 : 0 );
					HotspotSegment[] segments = new HotspotSegment[numLines];

					for( int i = 0; i < numLines; i++ )
					{
						int hsStart = ( i == 0 ) ? start : lines[startLine + i];
						int hsEnd = ( i == ( numLines - 1) ) ? end : ( lines[startLine + i + 1] - 1 );

						Point upperLeft = this.GetPositionFromCharIndex( hsStart );
						// On the last line the right edge is the position after the final
						// character so the rectangle covers it; earlier lines end at their last
						// character's left edge.
						Point lowerRight = this.GetPositionFromCharIndex( hsEnd + ( ( i == numLines - 1 ) ? 1 : 0 ) );

						segments[i] = new HotspotSegment();
						segments[i].CharIndex = hsStart;
						segments[i].Length = hsEnd - hsStart + 1;
						// Height runs from the first line's top to the last line's top plus one
						// font height.
						segments[i].Bounds = new Rectangle( upperLeft.X, upperLeft.Y, lowerRight.X - upperLeft.X, lowerRight.Y - upperLeft.Y + this.Font.Height );
					}
					hotspot.Segments = segments;
				}
			}
		}
		#endregion

		#region GetLinestartIndicies
		/// <summary>
		/// Start index of each line, asking for successive lines until GetFirstCharIndexFromLine
		/// returns a negative value.
		/// </summary>
		protected int[] GetLinestartIndicies()
		{
			List<int> indicies = new List<int>();

			int i = 0;
			int j;
			while( true )
			{
				j = this.GetFirstCharIndexFromLine( i );
				i++;
				if( j < 0 )
				{
					break;
				}

				indicies.Add( j );
			}
			return indicies.ToArray();
		}
		#endregion

		#region GetStartLine
		/// <summary>
		/// Zero-based line of charIndex, found by counting the line starts at or before it: with
		/// starts {0, 10}, index 12 gives 1 and index 3 gives 0. Needs ascending starts; a negative
		/// index gives -1.
		/// </summary>
		protected static int GetStartLine( int[] lineStartIndices, int charIndex )
		{
			int line = -1;
			if( charIndex >= 0 )
			{
				foreach( int i in lineStartIndices )
				{
					if( i <= charIndex )
					{
						++line;
					}
				}
			}

			return line;
		}
		#endregion

		#region HitTest
		/// <summary>
		/// The first hotspot in array order with a segment containing the point, or null; hotspots
		/// whose segments were never computed are never hit.
		/// </summary>
		protected HotSpotInfo HitTest( int x, int y )
		{
			HotSpotInfo info = null;

			if( this.m_hotspots == null )
			{
				return info;
			}

			foreach( HotSpotInfo hotspot in this.m_hotspots )
			{
				if( hotspot.Segments != null )
				{
					foreach( HotspotSegment seg in hotspot.Segments )
					{
						if( seg.Bounds.Contains( x, y ) )
						{
							info = hotspot;
							break;
						}
					}

					if ( info != null )
					{
						break;
					}
				}
			}

			return info;
		}
		#endregion

		#region ApplyTextColorsToHotspot
		/// <summary>
		/// Recolors one hotspot's run by selecting it, setting the selection color and collapsing
		/// the selection again; the processed length is used so the range matches the displayed
		/// text.
		/// </summary>
		protected void ApplyTextColorsToHotspot( HotSpotInfo hotspot, Color color )
		{
			this.SelectionStart = hotspot.CharIndex;
			this.SelectionLength = HotSpotLength( hotspot );

			this.SelectionColor = color;

			this.SelectionLength = 0;

			this.HideCaret();
        }
        #endregion

		#region DrawUnderlineForHotspot
		protected void DrawUnderlineForHotspot( Graphics g, HotSpotInfo hotspot, Color color )
		{
			foreach( HotspotSegment segment in hotspot.Segments )
			{
				this.DrawUnderline( g, hotspot.Type, color, segment.Bounds );
			}
		}
		#endregion

		#region GetMarkupTextFromHotSpots
		/// <summary>
		/// Inverse of ParseMarkupText: converts each hotspot back to its serializable form and
		/// writes the markup with the shared serializer.
		/// </summary>
		protected string GetMarkupTextFromHotSpots()
		{
			CT_SageLabelMarkup markup = new CT_SageLabelMarkup();
			System.Collections.Generic.List<CT_HotSpot> list = new System.Collections.Generic.List<CT_HotSpot>();

			foreach( HotSpotInfo info in this.m_hotspots )
			{
				list.Add( info.ToBase() );
			}
			markup.HotSpot = list.ToArray();

			object resultObj = markup;
			StringWriter writer = new StringWriter();

			XmlSerializer.Serialize( writer, resultObj );

			return writer.ToString();
		}
		#endregion
		
		#endregion //------------------------- HotSpotHelper Methods

		#region Windows interop
		/// <summary>
		/// User32 entry points and window message numbers; WndProc compares against the focus and
		/// paint messages.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		private class Win32
		{
			public const int WM_SETFOCUS = 0x7;
			public const int WM_KILLFOCUS = 0x8;
			public const int WM_PRINTCLIENT = 0x0318;
			public const int WM_PAINT = 0x0F;

			public const int PRF_CHECKVISIBLE = 0x00000001;
			public const int PRF_NONCLIENT    = 0x00000002;
			public const int PRF_CLIENT       = 0x00000004; 
			public const int PRF_ERASEBKGND   = 0x00000008;
			public const int PRF_CHILDREN     = 0x00000010;
			public const int PRF_OWNED        = 0x00000020;

			[DllImport("user32.dll", EntryPoint = "HideCaret")]
			public static extern bool _HideCaret( IntPtr hWnd );

			[DllImport("user32.dll", EntryPoint = "SendMessage")]
			public static extern int SendMessage( IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam );
		}
		#endregion

		#region Private members

		/// <summary>
		/// Name of the embedded schema resource that DeserializeMarkupText validates against.
		/// </summary>
		protected static readonly string ms_schemaResourceName = "Sage.DALRONO.ACS.Framework.UI.Controls.XML_Schemas_and_CodeGen.MarkupSchema.xsd";

		/// <summary>
		/// Cached markup for the MarkupText getter; null means it must be rebuilt from the
		/// hotspots.
		/// </summary>
		protected string						m_markupText = null;
		protected HotSpotInfo[]				m_hotspots = null;
		/// <summary>
		/// Hotspot under the mouse, kept by OnMouseMove and cleared on mouse leave and disposal.
		/// </summary>
		protected HotSpotInfo				m_currentHotspot = null;   
		/// <summary>
		/// Last size seen by OnResize, used to skip updates when the size did not change.
		/// </summary>
		protected Size						m_currentSize = Size.Empty;

		protected SafeDelegate				m_hotSpotMouseEnterHandler = null;
		protected SafeDelegate				m_hotSpotMouseLeaveHandler = null;
		protected SafeDelegate				m_hotSpotClickedHandler = null;
		protected HorizontalAlignment		m_textAlign = HorizontalAlignment.Left;
		/// <summary>
		/// Offset of the mnemonic character in the displayed text, or -1 when there is none.
		/// </summary>
		protected int						m_mnemonicCharIndex = -1;
		protected bool						m_useMnemonic = true;
		protected static XmlSerializer		ms_xmlSerializer = null;
		private Color						m_disabledColor;

        /// <summary>
        /// Content size from OnContentsResized; Size.Empty means TextSize has to measure.
        /// </summary>
        private Size m_textSize = Size.Empty;
		#endregion
	}

	#region Class HotspotSegment
	/// <summary>
	/// One line-sized piece of a hotspot: the display characters it covers and their bounding
	/// rectangle, with -1 marking unset values.
	/// </summary>
	internal class HotspotSegment
	{
		public Rectangle Bounds
		{
			get
			{
				return m_bounds;
			}
			set
			{
				m_bounds = value;
			}
		}

		public int CharIndex
		{
			get
			{
				return m_charIndex;
			}
			set
			{
				m_charIndex = value;
			}
		}

		public int Length
		{
			get
			{
				return m_length;
			}
			set
			{
				m_length = value;
			}
		}


		protected Rectangle m_bounds = Rectangle.Empty;
		protected int m_charIndex = -1;
		protected int m_length = -1;
	}
	#endregion
}
