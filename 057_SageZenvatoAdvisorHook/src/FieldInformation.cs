/*
 * Carries a field's identity, meaning its top window, identifier, class name and value, with
 * setters limited to this assembly, and exposes its hook provider only through GetIHookProvider.
 */
using MelmeNex.Old.Common;
using MelmeNex.Old.Interfaces;


namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// Identification of a field window.
    /// </summary>
    public class FieldInformation : IFieldWindowIdentification
    {
        #region IFieldWindowIdentification
        internal IHookProvider HookProvider
        { get; set; }

        #endregion

        #region IWindowIdentification
        public ITopLevelWindowIdentification TopWindowIdentification { get; internal set; }
        
        public string WindowIdentifier { get; internal set; }
        
        public string ClassName { get; internal set; }

        public object Value { get; internal set; }
        #endregion//IWindowIdentification
        
        /// <summary>
        /// Returns the hook provider of the field.
        /// </summary>
        public IHookProvider GetIHookProvider()
        {
            // Returns whatever was assigned internally, which stays null if the property was never
            // set.
            return HookProvider;
        }
    }
}
