using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Kinds of hot spot rendering.
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum Enum_HotSpotType {

        /// <remarks/>
        Text,

        /// <remarks/>
        SolidUnderline,

        /// <remarks/>
        DashedUnderline,

        /// <remarks>No hot spot (event arguments not yet filled).</remarks>
        Invalid,

        /// <remarks>Plain text, no hot spot (the cloud and Users and Roles screens).</remarks>
        None,

        /// <remarks>A link that opens its Value as a web address.</remarks>
        URL,

        /// <remarks>A link drawn as an anchor (live-chat message).</remarks>
        AnchorNormal,
    }

    /// <summary>
    /// Event handler prototype for hot spot mouse notifications
    /// </summary>
    public delegate void HotSpotEventHandler(object sender, HotSpotMouseEventArgs e);

    /// <summary>
    /// Interface for controls displaying marked up text with hot spots.
    /// </summary>
    public interface ISageHotSpotControl
    {
        string MarkupText { get; set; }

        string Text { get; set; }

        event HotSpotEventHandler HotSpotMouseEnter;

        event HotSpotEventHandler HotSpotMouseLeave;

        event HotSpotEventHandler HotSpotClicked;
    }
}
