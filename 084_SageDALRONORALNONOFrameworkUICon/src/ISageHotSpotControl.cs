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

        // Names other parts use, as the styles this control draws (any other value has no underline pen):
        /// <remarks>No hot spot, plain text (059, 012's mapping dialogs, 018).</remarks>
        None = Text,

        /// <remarks>The same, as 059's on-demand backup dialog spells it.</remarks>
        NONE = Text,

        /// <remarks>A help hot spot (059's dashboards panel, 012's download summary), drawn as the help texts are, dashed.</remarks>
        Help = DashedUnderline,

        /// <remarks>A hot spot that shows its help text as a tool tip (073's sync settings), dashed.</remarks>
        Tooltip = DashedUnderline,

        /// <remarks>An information hot spot (012's tax mapping dialog), dashed as the help texts are.</remarks>
        Info = DashedUnderline,

        /// <remarks>A link (its Value a web address), underlined solid as links are (018's Users and Roles, owner change).</remarks>
        URL = SolidUnderline,

        /// <remarks>A link drawn as an anchor (live-chat message), underlined solid.</remarks>
        AnchorNormal = SolidUnderline,

        /// <remarks>An information icon (077's payment account dialog), dashed as the help texts are.</remarks>
        Information_Icon = DashedUnderline,

        // Names 090 uses: plain text, a web link, an address line (plain text).
        HOTSPOT_TEXT = Text,
        HOTSPOT_URL = URL,
        ADDRESS_LINE = Text,
        // Names 005's trial, registration, install and upgrade dialogs (and 073's network setup) give their web links: links
        // that open their Value as a web address.
        Link = URL,
        External = URL,
        // Names 018's ticket window sets (its labels' parts): highlighted text is text, a new-window
        // link is drawn underlined.
        HL_TEXT = Text,
        NLW_URL = SolidUnderline,
        // The name 093's employee window gives its help links: drawn as the help texts are, dashed.
        HelpLink = DashedUnderline,
        // 093's retirement plans page: a text part its designer names by key, drawn as text.
        HT_SourceKey = Text,

        /// <remarks>A clickable hot spot in running text (093's reclassify dialog), underlined solid.</remarks>
        HotSpot = SolidUnderline,

        // Names 018's Sage Drive welcome dialog gives its parts: a link, drawn as links are, and plain text.
        LINK = URL,
        TEXT = Text,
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
