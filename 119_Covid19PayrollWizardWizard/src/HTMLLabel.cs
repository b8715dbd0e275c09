/*
 * A WebBrowser subclass used as a read-only label that renders an HTML fragment. Setting Text
 * wraps the fragment in a full page whose body style copies the control's BackColor, ForeColor and
 * Font, then loads a blank page and writes that markup into a freshly opened document.
 * DocumentText writes raw markup the same way but applies no styling and clears the stored
 * fragment. The constructor switches off the inherited browser features, and their public
 * properties are hidden so that any use through an HTMLLabel reference fails.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Covid19PayrollWizard.Wizard
{
    /// <summary>
    /// Makes Click the event the designer wires up when the control is double-clicked.
    /// </summary>
    [DefaultEvent("Click")]
    internal class HTMLLabel : WebBrowser
    {
        /// <summary>
        /// Thrown by every hidden browser property below when it is reached at run time, for
        /// example through reflection.
        /// </summary>
        private class UnsupportedPropertyException : NotSupportedException
        {
            #region Constructors

            /// <summary>
            /// For "TabStop" the message reads "The HTMLLabel control does not support the TabStop
            /// property."
            /// </summary>
            public UnsupportedPropertyException(string strPropertyName) : base(
                "The " + "HTMLLabel" + " control does not support the " + strPropertyName + " property." )
            {
            }

            #endregion
        }

        #region Member Variables
        /// <summary>
        /// Holds only the fragment last given to Text, not the wrapping page; it stays null until
        /// Text or DocumentText is first set.
        /// </summary>
        private string m_strText;
        #endregion

        #region Properties

        #region Hidden Properties (Disabled Designer Load)

        // ReSharper disable MemberCanBePrivate.Local

        [Bindable( false ), Browsable( false ), DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden ), EditorBrowsable( EditorBrowsableState.Never ), Obsolete(
            "The " + "HTMLLabel" + " control does not support the " + "AllowNavigation" + " property.", true )]
        public new bool AllowNavigation
        {
            // The Obsolete attribute is marked as an error, so direct use of this property through
            // HTMLLabel fails to compile; the throw only covers access that bypasses the compiler.
            get { throw new UnsupportedPropertyException( "AllowNavigation" ); }
            set { throw new UnsupportedPropertyException( "AllowNavigation" ); }
        }

        [Bindable( false ), Browsable( false ), DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden ), EditorBrowsable( EditorBrowsableState.Never ), Obsolete(
            "The " + "HTMLLabel" + " control does not support the " + "IsWebBrowserContextMenuEnabled" + " property.",
            true )]
        public new bool IsWebBrowserContextMenuEnabled
        {
            get { throw new UnsupportedPropertyException( "IsWebBrowserContextMenuEnabled" ); }
            set { throw new UnsupportedPropertyException( "IsWebBrowserContextMenuEnabled" ); }
        }

        [Bindable( false ), Browsable( false ), DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden ), EditorBrowsable( EditorBrowsableState.Never ), Obsolete(
            "The " + "HTMLLabel" + " control does not support the " + "CausesValidation" + " property.", true )]
        public new bool CausesValidation
        {
            // The constructor fixes the inherited value to false through base; this hiding
            // property never changes it.
            get { throw new UnsupportedPropertyException( "CausesValidation" ); }
            set { throw new UnsupportedPropertyException( "CausesValidation" ); }
        }

        [Bindable( false ), Browsable( false ), DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden ), EditorBrowsable( EditorBrowsableState.Never ), Obsolete(
            "The " + "HTMLLabel" + " control does not support the " + "ScrollBarsEnabled" + " property.", true )]
        public new bool ScrollBarsEnabled
        {
            get { throw new UnsupportedPropertyException( "ScrollBarsEnabled" ); }
            set { throw new UnsupportedPropertyException( "ScrollBarsEnabled" ); }
        }

        [Bindable( false ), Browsable( false ), DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden ), EditorBrowsable( EditorBrowsableState.Never ), Obsolete(
            "The " + "HTMLLabel" + " control does not support the " + "TabStop" + " property.", true )]
        public new bool TabStop
        {
            // The inherited TabStop is set to false in the constructor, so tab navigation and
            // SelectNextControl pass over this control.
            get { throw new UnsupportedPropertyException( "TabStop" ); }
            set { throw new UnsupportedPropertyException( "TabStop" ); }
        }

        [Bindable( false ), Browsable( false ), DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden ), EditorBrowsable( EditorBrowsableState.Never ), Obsolete(
            "The " + "HTMLLabel" + " control does not support the " + "WebBrowserShortcutsEnabled" + " property.", true )]
        public new bool WebBrowserShortcutsEnabled
        {
            get { throw new UnsupportedPropertyException( "WebBrowserShortcutsEnabled" ); }
            set { throw new UnsupportedPropertyException( "WebBrowserShortcutsEnabled" ); }
        }

        [Bindable( false ), Browsable( false ), DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden ), EditorBrowsable( EditorBrowsableState.Never ), Obsolete(
            "The " + "HTMLLabel" + " control does not support the " + "AllowWebBrowserDrop" + " property.", true )]
        public new bool AllowWebBrowserDrop
        {
            // Same pattern as the properties above: both accessors throw and the inherited value
            // is set only in the constructor.
            get { throw new UnsupportedPropertyException( "AllowWebBrowserDrop" ); }
            set { throw new UnsupportedPropertyException( "AllowWebBrowserDrop" ); }
        }

        // ReSharper restore MemberCanBePrivate.Local
        #endregion

        #region Other

        /// <summary>
        /// Margin added around the the text in HTML document.
        /// </summary>
        [DefaultValue( typeof( Padding ), "3, 0, 3, 0" )] public new Padding Margin { get; set; }

        #endregion
        #endregion

        #region Browsable Properties

        /// <summary>
        /// The background color used when rendering the text in the HTML document.
        /// </summary>
        [Bindable( true ), Browsable( true ), DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
         EditorBrowsable( EditorBrowsableState.Always )]
        public new Color BackColor
        {
            get { return base.BackColor; }

            // Colors and font are read only when Text is assigned, so they must be set before
            // Text; changing them afterwards leaves the rendered page unchanged until Text is set
            // again.
            set { base.BackColor = value; }
        }

        /// <summary>
        /// The font used when rendering the text in the HTML document.
        /// </summary>
        [Bindable( true ), Browsable( true ), DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
         EditorBrowsable( EditorBrowsableState.Always )]
        public new Font Font
        {
            get { return base.Font; }

            // Forwards to the base font; its name and size are copied into the page's body style
            // on the next Text assignment.
            set { base.Font = value; }
        }

        /// <summary>
        /// The foreground color used when rendering the text in the HTML document.
        /// </summary>
        [Bindable( true ), Browsable( true ), DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
         EditorBrowsable( EditorBrowsableState.Always )]
        public new Color ForeColor
        {
            get { return base.ForeColor; }

            // Forwards to the base color; like BackColor it affects only pages built by later Text
            // assignments.
            set { base.ForeColor = value; }
        }

        /// <summary>
        /// The HTML document's text. Setting this value replaces the existing HTML document.
        /// </summary>
        [DefaultValue( "" ), Bindable( true ), Browsable( true ), DesignerSerializationVisibility(
            DesignerSerializationVisibility.Visible ), Editor( "System.ComponentModel.Design.MultilineStringEditor, " +
                                                               "System.Design, Version=" + "4.0.0.0" +
                                                               ", Culture=neutral, PublicKeyToken=" +
                                                               "b03f5f7f11d50a3a", typeof( UITypeEditor ) ),
         EditorBrowsable( EditorBrowsableState.Always ), SettingsBindable( true )]
        public override string Text
        {
            // Returns the stored fragment, not the generated page and not what the browser
            // currently holds.
            get { return m_strText; }
            set
            {
                m_strText = value;

                // Each color channel is written as two uppercase hex digits, so Color.White (255,
                // 255, 255) becomes #FFFFFF; alpha is dropped. margin:0 removes the browser's
                // default body margin.
                string strHTMLPage = "<!DOCTYPE html><html lang=\"en\"><head><title>" + "HTMLLabel" + "</title></head><body style=\"" +
                                   "background-color:#" + BackColor.R.ToString( "X2" ) + BackColor.G.ToString( "X2" ) + BackColor.B.ToString( "X2" ) +
                                   ";color:#" + ForeColor.R.ToString( "X2" ) + ForeColor.G.ToString( "X2" ) + ForeColor.B.ToString( "X2" ) +
                                   ";margin:0;" +
                                   "font-family:" + Font.Name +
                                   ";" +
                                   "font-size:";
                
                // Pixel fonts keep their own size and unit; any other unit is converted to points.
                // A 12F font in GraphicsUnit.Point, as the wizard pages use, gives
                // "font-size:12pt".
                if (Font.Unit == GraphicsUnit.Pixel)
                {
                    strHTMLPage += Font.Size.ToString() + "px;\">";
                }
                else
                {
                    strHTMLPage += Font.SizeInPoints.ToString() + "pt;\">";
                }

                // The fragment is appended unescaped, so tags such as <b>, <br> or <div> inside it
                // are rendered as HTML rather than shown as text.
                strHTMLPage += m_strText;

                strHTMLPage += "</body></html>";

                // Navigating to about:blank gives the control a blank page; OpenNew then starts a
                // new document and Write replaces whatever an earlier Text or DocumentText
                // produced.
                Navigate( "about:blank" );
                Document.OpenNew(false);
                Document.Write( strHTMLPage );
                // Invalidate(true) also marks child windows for repainting, and Refresh repaints
                // at once, so the new text shows without waiting for the next paint cycle.
                Invalidate(true);
                Refresh();
            }
        }

        /// <summary>
        /// This hides the System.Windows.Forms.WebBrowser's DocumentText property and writes
        /// the given HTML directly into a blank document.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public new string DocumentText
        {
            // Read back from the underlying browser; m_strText is not consulted.
            get { return base.DocumentText; }
            set
            {
                // Clears the stored fragment so that Text returns an empty string once raw markup
                // has been written; the colors and font are not applied here.
                m_strText = "";
                Navigate( "about:blank" );
                Document.OpenNew(false);
                Document.Write(value);
                Invalidate(true);
                Refresh();
            }
        }

        #endregion

        #region Constructors


        /// <summary>
        /// Constructor.
        /// </summary>
        public HTMLLabel()
        {
            // Disable some properties that we don't use. This eliminates some nuisance functionality
            // since we don't actually use any of the browser functions in this case, and don't expose
            // the full browser control ourselves.
            base.AllowNavigation = false;
            // Removing the context menu and the shortcut keys keeps the browser's own commands
            // away from the user.
            base.IsWebBrowserContextMenuEnabled = false;
            base.CausesValidation = false;
            base.ScrollBarsEnabled = false;
            base.TabStop = false;
            base.WebBrowserShortcutsEnabled = false;
            base.AllowWebBrowserDrop = false;
            // With the control disabled it takes no mouse or keyboard input, so it acts like a
            // static label and cannot hold focus.
            base.Enabled = false;

            // Assigns the Margin auto-property declared on this class, which hides the inherited
            // one rather than setting it.
            Margin = new Padding(3, 0, 3, 0); // This matches the Label's Margin property.
        }


        #endregion
    }
}
