using System.Windows.Forms;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Core
{
    /// <summary>
    /// Event args object for the AdvisorMessageClicked action
    /// </summary>
    public class AdvisorMessageClickedEventArgs : AdvisorEventArgs
    {
        /// <summary>
        /// Creates a new instance of the <see cref="AdvisorMessageClickedEventArgs"/> class.
        /// </summary>
        /// <param name="MDoc">The message's HtmlDocument object</param>
        /// <param name="element">The element that was clicked in the message</param>
        /// <param name="actionDataContainer">The action data container for the message.
        ///     This can be null for Master-Child Postings where the message element clicked is on an Action typed Master message and the child message was retrieved via the user clicking the Load Child Rules element.</param>		
        public AdvisorMessageClickedEventArgs(HtmlDocument MDoc, HtmlElement element, ActionDataContainer actionDataContainer)
            : base(actionDataContainer)
        {
            // Close is fixed at construction from the clicked element's commands; later changes to
            // the attribute do not update it.
            HtmlElement = element;
            mDoc = MDoc;
            Close = CommandIsFromElement(element, "close");
            this.FromHistory = false;
        }

        /// <summary>
        /// Gets the element that was clicked
        /// </summary>
        public HtmlElement HtmlElement { get; protected set; }

        public HtmlDocument mDoc { get; protected set; }

        /// <summary>
        /// Gets the tag name of the element that was clicked
        /// </summary>
        public string TagName
        {
            // HtmlElement is not null-checked, so these accessors throw when constructed with a
            // null element.
            get { return HtmlElement.TagName; }
        }
        
        /// <summary>
        /// Gets the value of the class attribute of the element that was clicked
        /// </summary>
        public string ClassName
        {
            get { return GetHtmlAttribute(HtmlElement, "classname"); }
        }

        /// <summary>
        /// Get the ID of the clicked element
        /// </summary>
        public string ID
        {
            get {return GetHtmlAttribute(HtmlElement, "advisor-trackingid"); }
        }
        
        /// <summary>
        /// Gets any value supplied in the value attribute of the clicked element
        /// </summary>
        public object Value
        {
            get { return GetHtmlAttribute(HtmlElement, "value"); }
        }

        /// <summary>
        /// Get any commands issued by the user when an element is clicked
        /// </summary>
        public string Commands
        {
            get { return GetHtmlAttribute(HtmlElement, "advisor-commands"); }
        }

        /// <summary>
        /// Gets A value indicating whether the close button was clicked for the message
        /// </summary>
        public bool Close { get; protected set; }

        /// <summary>
        /// Gets whether or not the clicked element is a command from user (not just typical input)
        /// </summary>
        public bool IsProcessingCommand
        {
            get
            {
                // Substring tests, so a command name containing one of these words also counts as
                // a processing command.
                if (!string.IsNullOrEmpty(Commands))
                {
                    if (Commands.Contains("bookmark") ||
                        Commands.Contains("close") ||
                        Commands.Contains("donotshow"))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool FromHistory { get; set; }

        /// <summary>
        /// Missing attributes come back as an empty string rather than null, which lets callers run
        /// string methods on the result without checks.
        /// </summary>
        public static string GetHtmlAttribute(HtmlElement element, string attributeName)
        {
            var val = element.GetAttribute(attributeName);
            return val == null ? string.Empty : val;           
        }
        
        public static bool CommandIsFromElement(HtmlElement element, string searchName)
        {
            string commands = GetHtmlAttribute(element, "advisor-commands");
            // Contains is case-sensitive and matches partial names, e.g. "donotshow" also matches
            // inside any longer command containing it.
            return commands.Contains(searchName);
        }
    }
}
