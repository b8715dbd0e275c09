using System.Windows.Forms;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old
{
    /// <summary>
    /// Advisor message clicked event args.
    /// </summary>
    public class AdvisorMessageClickedEventArgs : AdvisorEventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AdvisorMessageClickedEventArgs(HtmlElement e, ActionDataContainer actionDataContainer) : base(actionDataContainer)
        {
            // Missing or empty attributes become string.Empty, so these three properties are never
            // null after construction.
            this.ClassName = GetHtmlAttribute(e, "classname");
            this.ID = GetHtmlAttribute(e, "id");
            this.Href = GetHtmlAttribute(e, "href");
            // Style is taken straight from the element without that normalization, so it may be
            // null.
            this.Style = e.Style;
        }

        #region properties

        /// <summary>
        /// The class name of the clicked item
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// The id of the clicked item
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// The value of the clicked item
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Whether or not to close the advisor message
        /// </summary>
        public bool CloseMessage { get; set; }

        /// <summary>
        /// HREF
        /// </summary>
        public string Href { get; set; }

        /// <summary>
        /// Style
        /// </summary>
        public string Style { get; set; }

        /// <summary>
        /// Tracking ID
        /// </summary>
        public string TrackingId { get; set;}

        #endregion

        #region private methods

        /// <summary>
        /// Return attribute value with name @attributeName
        /// from HtmlElement @e.
        /// </summary>
        private static string GetHtmlAttribute(HtmlElement e, string attributeName)
        {
            // Null and empty are both mapped to string.Empty, so callers can compare without null
            // checks.
            string s = e.GetAttribute(attributeName);
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            return s;
        }

        #endregion
    }
}
