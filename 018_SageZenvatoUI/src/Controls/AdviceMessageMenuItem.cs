using System;
using MelmeNex.Old.Interfaces;
using Sage.Zenvato.Advisor.Hook;
using Sage.Zenvato.BusinessLogic.Advisor;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// A MenuItem to use for displaying an AdvisorMessage (a previously saved
    /// Rule that we can display a bubble for on demand).
    /// </summary>
    public class AdviceMessageMenuItem : System.Windows.Forms.MenuItem
    {
        #region members

        private AdvisorMessage m_advisorMessage;        // the AdvisorMessage we want to use for this MenuItem
        /// <summary>
        /// Handle of the window the show-bubble message is posted to.
        /// </summary>
        private IntPtr m_hostWindowHandle;

        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets the AdvisorMessage
        /// </summary>
        public AdvisorMessage AdvisorMessage
        {
            get { return m_advisorMessage; }
            set { m_advisorMessage = value; }
        }

        public IntPtr HostWindowHandle
        {
            get { return m_hostWindowHandle; }
            set { m_hostWindowHandle = value; }
        }

        #endregion
        
        #region constructor

        /// <summary>
        /// Constructor that sets the AdvisorMessage for this MenuItem
        /// </summary>
        /// <param name="advisorMessage">the AdvisorMessage to use</param>
        /// <param name="hostWindowHandle">the handle of the window that hosts the bubble</param>
        public AdviceMessageMenuItem(AdvisorMessage advisorMessage, IntPtr hostWindowHandle)
            : base(advisorMessage.RuleTitle)
        {
            // advisorMessage has already been dereferenced for the menu text, so it is non-null
            // when the item is built.
            m_advisorMessage = advisorMessage;
            m_hostWindowHandle = hostWindowHandle;
        }

        #endregion

        #region private methods

        private void AskPSCToShowBubble()
        {
            AskPSCToShowBubble(m_hostWindowHandle, m_advisorMessage.DisplayActionPayload);
        }
        
        /// <summary>
        /// The payload root must be ActionData or ActionDataContainer. Any other root is posted
        /// unchanged, and malformed XML makes Load throw. The resolver is null so no external
        /// entities are fetched.
        /// </summary>
        public static void AskPSCToShowBubble(IntPtr hostWindowHandle, string actionPayload)
        {
            // Handling the possibility that the payload could be a container or the ActionData.
            // The need for this came during an bug where the string was deserialized into the BubbleActionData.
            string firstElement = (System.Xml.Linq.XDocument.Load(new System.Xml.XmlTextReader(new System.IO.StringReader(actionPayload)) { XmlResolver = null }).FirstNode as System.Xml.Linq.XElement).Name.LocalName;
            switch (firstElement)
            {
                // A bare ActionData is turned into a container: the root is renamed to
                // BubbleActionData, the XML declaration is dropped, Version 1 becomes 2, and the
                // result is wrapped with the classification "BubbleAction".
                case "ActionData":
                    // since we deserialized the payload of the action data into a bubble action.
                    // Handling the case where we have a bubble action, revert it.
                    actionPayload = actionPayload.Replace("ActionData>", "BubbleActionData>");
                    // This catches an opening tag with attributes, which the first Replace misses.
                    // Tags already renamed no longer contain "<ActionData".
                    actionPayload = actionPayload.Replace("<ActionData", "<BubbleActionData");
                    // Removes everything up to and including the first "?>", so the payload is
                    // expected to begin with an XML declaration.
                    actionPayload = actionPayload.Remove(0, actionPayload.IndexOf("?>") + 2);
                    actionPayload = actionPayload.Replace("<Version>1</Version>", "<Version>2</Version>");
                    var ctr = new MelmeNex.Old.Interfaces.ActionDataContainer();

                    ctr.ActionData = actionPayload;
                    ctr.Header.Classification = "BubbleAction";
                    System.Xml.Serialization.XmlSerializer serializer =
                        new System.Xml.Serialization.XmlSerializer(typeof(MelmeNex.Old.Interfaces.ActionDataContainer));
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(sb);

                    serializer.Serialize(xw, ctr);
                    actionPayload = sb.ToString();
                    break;

                case "ActionDataContainer":
                    break;
            }

            ActionServiceStruct actionServiceStructData = new ActionServiceStruct();
            actionServiceStructData.ActionDataContainer = actionPayload;

            IntPtr intPtrActionService = IntPtr.Zero;

            // Marshal data from a managed object to an unmanaged block of memory. 
            intPtrActionService = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(actionServiceStructData));
            // The block is freshly allocated, so there is nothing old to delete. This method never
            // frees it; the block belongs to whoever receives the posted message.
            System.Runtime.InteropServices.Marshal.StructureToPtr(actionServiceStructData, intPtrActionService, false);
            // PostMessage returns at once, so the bubble appears later on the host window's
            // thread. ToInt32 throws OverflowException if the address does not fit in 32 bits.
            Win32.PostMessage(hostWindowHandle, (int)AdvisorHookController.Win32InvokeAdvisorServiceMessage, intPtrActionService.ToInt32(), 0);
        }

        #endregion

        #region overrides

        /// <summary>
        /// OnClick event handler for this menu item.  The menu would populate its list of this type of
        /// item with the AdvisorMessages.  Clicking on one of these menu items would call this OnClick method,
        /// which then has access to an already populated AdvisorMessage object and would pass that object to the 
        /// Hook in order for the Hook to display the bubble again to the user.
        /// </summary>
        /// <param name="args">EventArgs - not used in this method</param>
        protected override void OnClick(EventArgs args)
        {
            base.OnClick(args);
            if (m_advisorMessage != null)
            {
                this.AskPSCToShowBubble();
            }
        }

        #endregion
    }
}
