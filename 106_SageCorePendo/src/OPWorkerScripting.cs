/*
 * COM-visible object whose events are exposed through the IOPWorkerScriptingEvents source
 * interface. Each of its four On methods that take a string forwards that data to the matching
 * event, and nothing happens when no handler is attached.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Core.Pendo
{
    [Guid("758AC695-090E-4403-B9F3-D1CEBD894074")]
    [ComSourceInterfaces(typeof(IOPWorkerScriptingEvents))]
    [ComDefaultInterface(typeof(IOPScripting))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class OPWorkerScripting : IOPScripting
    {
        public event ScriptingEventHandler ShowGuideRequest;
        public void OnShowGuideRequest(string data)
        {
            // Handlers receive this object as the sender and the raw string as the payload,
            // without any parsing.
            if (ShowGuideRequest != null) ShowGuideRequest(this, data);
        }

        public event ScriptingEventHandler QUATATRAGuideNotification;
        public void OnQUATATRAGuideNotification(string data)
        {
            if (QUATATRAGuideNotification != null) QUATATRAGuideNotification(this, data);
        }

        public event ScriptingEventHandler GuideReady;
        public void OnGuideReady(string data)
        {
            if (GuideReady != null) GuideReady(this, data);
        }

        public event ScriptingEventHandler Status;
        public void OnStatus(string data)
        {
            if (Status != null) Status(this, data);
        }

        public void OnGuideDismiss(bool dontShowAgain) { }

        public void OnGuideAction(string action) { }

        public void OnGuideStep(int step) { }
    }
}
