using System;
using System.Collections.Generic;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Event args for a newly created top-level window
    /// </summary>
    public class NewWindowEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor; hands back the list of fields to subclass in advance
        /// </summary>
        public NewWindowEventArgs(ITopLevelWindowIdentification windowIdentification, IHookProvider hookProvider, bool forceRegister, ref List<string> preSubclassFields)
        {
            // The ref parameter is reassigned to the new list, so items a handler adds to
            // PreSubclassFields show up in the caller's variable.
            WindowIdentification = windowIdentification;
            HookProvider = hookProvider;
            ForceRegister = forceRegister;
            // Whatever list the caller passed in is thrown away and replaced, never reused.
            PreSubclassFields = new List<string>();
            // This aliasing holds only while nobody replaces PreSubclassFields through its public
            // setter.
            preSubclassFields = PreSubclassFields;
        }

        /// <summary>
        /// The window identification
        /// </summary>
        public ITopLevelWindowIdentification WindowIdentification { get; set; }

        /// <summary>
        /// The hook provider of the window
        /// </summary>
        public IHookProvider HookProvider { get; set; }

        /// <summary>
        /// Whether to force the registration
        /// </summary>
        public bool ForceRegister { get; set; }

        /// <summary>
        /// Fields to subclass in advance
        /// </summary>
        public List<string> PreSubclassFields { get; set; }
    }
}
