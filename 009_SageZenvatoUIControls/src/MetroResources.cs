/*
 * Holds the shared fonts, colors and images that the Metro-styled controls apply to themselves.
 * Every member is created once, when the type is initialized, and the same instance is handed to
 * every control that uses it. A Font here is therefore shared by many controls, and disposing it
 * would affect all of them. Colors come from "#rrggbb" strings parsed by ColorTranslator.FromHtml.
 */
using Sage.Zenvato.Common;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls
{
    public static class MetroResources
    {
        /// <summary>
        /// Fonts without a GraphicsUnit use the constructor's default of points, while the
        /// pixel-sized ones below do not, so 14F pixels renders smaller than 14 points would.
        /// </summary>
        public static readonly Font DEFAULT_FONT = new Font("Segoe UI", 9f);
        public static readonly Font SMALL_FONT = new Font("Segoe UI", 8f);
        public static readonly Font UNDERLINE_FONT = new Font("Segoe UI", 9f, FontStyle.Underline);
        public static readonly Font BOLD_FONT = new Font("Segoe UI", 9f, FontStyle.Bold);
        /// <summary>
        /// LARGE_BOLD_FONT and LARGE_FONT differ only in style, and so do TOOLBAR_FONT and
        /// TOOLBAR_FONT_BOLD, so a control can switch between them without changing its layout
        /// size.
        /// </summary>
        public static readonly Font LARGE_BOLD_FONT = new Font("Segoe UI", 14F, FontStyle.Bold, GraphicsUnit.Pixel);
        public static readonly Font LARGE_FONT = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
        public static readonly Font TITLE_FONT = new Font("Segoe UI", 19F, FontStyle.Regular, GraphicsUnit.Pixel);
        public static readonly Font MEDIUM_FONT = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
        public static readonly Font TOOLBAR_FONT = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
        public static readonly Font TOOLBAR_FONT_BOLD = new Font("Segoe UI", 11F, FontStyle.Bold, GraphicsUnit.Pixel);
        public static readonly Font ITALIC_FONT = new Font("Segoe UI", 9f, FontStyle.Italic);

        public static readonly Color ACTION_COLOR = ColorTranslator.FromHtml("#255bc7");
        public static readonly Color ACTIVE_LINK_COLOR = ColorTranslator.FromHtml("#1d479c");
        public static readonly Color VISITED_LINK_COLOR = ColorTranslator.FromHtml("#882e82");
        public static readonly Color DEFAULT_FORE_COLOR = ColorTranslator.FromHtml("#000000");
        /// <summary>
        /// MetroComboBox uses this as its text color, not as a background.
        /// </summary>
        public static readonly Color WHITE_BACK_FORE_COLOR = ColorTranslator.FromHtml("#3c424f");
        public static readonly Color GREY_BACK_COLOR = ColorTranslator.FromHtml("#e6e8ec");
        public static readonly Color ALTGREY_BACK_COLOR = ColorTranslator.FromHtml("#f4f5f8");
        public static readonly Color WHITE_BACK_COLOR = ColorTranslator.FromHtml("#ffffff");
        public static readonly Color LIGHT_BORDER_COLOR = ColorTranslator.FromHtml("#c5c8d1");
        /// <summary>
        /// Same hex value as SUPPORT_GREY_COLOR, differing only in letter case, which FromHtml
        /// ignores, so the two parse to equal RGB yet are separate fields that change
        /// independently.
        /// </summary>
        public static readonly Color DARK_BORDER_COLOR = ColorTranslator.FromHtml("#9598a3");
        public static readonly Color BTN_MOUSE_OVER_BACK_COLOR = ColorTranslator.FromHtml("#e0e1e2");
        public static readonly Color BTN_MOUSE_DOWN_BACK_COLOR = ColorTranslator.FromHtml("#D6D7D8");
        public static readonly Color GRID_HEADER_BACK_COLOR = ColorTranslator.FromHtml("#333333");
        public static readonly Color HOVER_ACTIVE_COLOR = ColorTranslator.FromHtml("#CCE8FF");
        public static readonly Color SUPPORT_GREY_COLOR = ColorTranslator.FromHtml("#9598A3");
        public static readonly Color ICON_DISABLED_COLOR = ColorTranslator.FromHtml("#757986");
        public static readonly Color TOOLSTRIP_ALTERNATE_BACKGROUND_COLOR = ColorTranslator.FromHtml("#d6d9df");
        public static readonly Color TOOLSTRIP_BUTTON_ON_PRESS_COLOR = ColorTranslator.FromHtml("#AEB1BB");
        public static readonly Color SOLID_LINE_COLOR = ColorTranslator.FromHtml("#d8d8d8");
        public static readonly Color GRAPH_BORDER_COLOR = ColorTranslator.FromHtml("#ffffff");
        public static readonly Color LIGHT_GREY_FONT = ColorTranslator.FromHtml("#A5A4A0");

        /// <summary>
        /// Same value as ACTION_COLOR; MetroButton's action style reads this field, MetroLinkLabel
        /// reads ACTION_COLOR.
        /// </summary>
        public static readonly Color ACTION_BLUE_BACK_COLOR = ColorTranslator.FromHtml("#255bc7");

        /// <summary>
        /// The only entry built from a named Color rather than a hex string.
        /// </summary>
        public static readonly Color IPM_NOTIFICATION_TEXT_COLOR = Color.White;
        /// <summary>
        /// Same value as AGED_CURRENT_COLOR, kept as a separate field.
        /// </summary>
        public static readonly Color IPM_NOTIFICATION_BACKGROUND_COLOR = ColorTranslator.FromHtml("#38C72A");

        public static readonly Color REVENUE_COLOR = ColorTranslator.FromHtml("#585d69");
        public static readonly Color COST_OF_SALES_COLOR = ColorTranslator.FromHtml("#ffb000");
        public static readonly Color GROSS_PROFIT_COLOR = ColorTranslator.FromHtml("#00a4cf");
        public static readonly Color EXPENSES_COLOR = ColorTranslator.FromHtml("#ff5400");
        public static readonly Color NET_INCOME_COLOR = ColorTranslator.FromHtml("#41a948");

        public static readonly Color AGED_CURRENT_COLOR = ColorTranslator.FromHtml("#38C72A");
        public static readonly Color AGED_THIRTYONE_TO_SIXTY_COLOR = ColorTranslator.FromHtml("#fddc5c");
        public static readonly Color AGED_SIXTYONE_TO_NINETY_COLOR = ColorTranslator.FromHtml("#ff9900");
        public static readonly Color AGED_PAST_NINETY_COLOR = ColorTranslator.FromHtml("#ed1c5f");
        /// <summary>
        /// The order is current, 31 to 60, 61 to 90, then past 90, so index 0 is the current bucket
        /// and index 3 the oldest. readonly fixes only the array reference, so any caller can
        /// overwrite an element and change it for every user.
        /// </summary>
        public static readonly Color[] agedGridColors = new Color[] { AGED_CURRENT_COLOR, AGED_THIRTYONE_TO_SIXTY_COLOR, AGED_SIXTYONE_TO_NINETY_COLOR, AGED_PAST_NINETY_COLOR };

        /// <summary>
        /// Eight entries, indexes 0 to 7; the first matches AGED_CURRENT_COLOR apart from letter
        /// case.
        /// </summary>
        public static readonly Color[] transactionChartColors = new Color[] { ColorTranslator.FromHtml("#38c72a") , 
                                                                                  ColorTranslator.FromHtml("#00a4cf"), 
                                                                                  ColorTranslator.FromHtml("#ffd846"),
                                                                                  ColorTranslator.FromHtml("#008a00"),
                                                                                  ColorTranslator.FromHtml("#ff1e00"),
                                                                                  ColorTranslator.FromHtml("#ff9900"),
                                                                                  ColorTranslator.FromHtml("#ed1c5f"),
                                                                                  ColorTranslator.FromHtml("#585d69")};
        
        /// <summary>
        /// Eight images, the same count as transactionChartColors, loaded through the shared
        /// ResourceManager during type initialization. An exception thrown here would surface as a
        /// TypeInitializationException on first use of any MetroResources member, fonts and colors
        /// included.
        /// </summary>
        public static readonly Image[] transactionGridColors = new Image[] { ResourceManager.Instance.GetImage("Dashboard.TransactionGridColor1"),
                                                                                 ResourceManager.Instance.GetImage("Dashboard.TransactionGridColor2"),
                                                                                 ResourceManager.Instance.GetImage("Dashboard.TransactionGridColor3"),
                                                                                 ResourceManager.Instance.GetImage("Dashboard.TransactionGridColor4"),
                                                                                 ResourceManager.Instance.GetImage("Dashboard.TransactionGridColor5"),
                                                                                 ResourceManager.Instance.GetImage("Dashboard.TransactionGridColor6"),
                                                                                 ResourceManager.Instance.GetImage("Dashboard.TransactionGridColor7"),
                                                                                 ResourceManager.Instance.GetImage("Dashboard.TransactionGridColor8")};
    }
}
