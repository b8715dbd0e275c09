/*
 * Relays hook notifications to whoever subscribes: callers such as the hook controller invoke
 * OnNewWindow, OnNewField or OnEngineShutdown, and each raises its matching event or does nothing
 * when no handler is attached.
 */
using MelmeNex.Old.Interfaces;

namespace Sage.Zenvato.Advisor.Hook
{

    public class AdvisorRegistrationProvider : IRegistrationProvider
    {
        #region IRegistrationProvider Members

        public event NewWindowHandler NewWindow;
        public event NewFieldHandler NewField;
        public event EngineShutdownHandler EngineShutdown;
        public GetLearningGuideCall LearningGuideAccess { get; set; }

        /// <summary>
        /// The list is passed by ref into OnNewWindow and on into the event args constructor; the
        /// controller hands whatever value its variable holds afterwards to
        /// InitializeTopLevelSubclass.
        /// </summary>
        public void OnNewWindow(ITopLevelWindowIdentification windowIdentification,
            IHookProvider hookProvider, bool forceRegister, 
            ref System.Collections.Generic.List<string> preSubclassFields)
        {
            // Copying the event into a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            NewWindowHandler del = NewWindow;
            if(del != null)
                del(this, new NewWindowEventArgs(windowIdentification, hookProvider, forceRegister, ref preSubclassFields));
        }

        public void OnNewField(IFieldWindowIdentification fieldIdentification,
            IHookProvider hookProvider)
        {
            NewFieldHandler del = NewField;
            if(del != null)
                del(this, fieldIdentification, hookProvider);
        }

        public void OnEngineShutdown()
        {
            EngineShutdownHandler del = EngineShutdown;
            if(del != null)
                del(this);
        }

        #endregion
    }
}
