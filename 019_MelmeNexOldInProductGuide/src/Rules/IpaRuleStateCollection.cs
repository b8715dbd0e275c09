using System.Collections.Generic;

namespace MelmeNex.Old.InProductGuide.Rules
{
    /// <summary>
    /// Alternative to a list as a better way to keep track of window states which includes 
    /// the related window identifier.
    /// </summary>
    internal class IpaRuleStateCollection : Dictionary<string, IpaWindowState>
    {
        #region Initialization
        /// <summary>
        /// Keyed by window identifier, so at most one state exists per host window.
        /// </summary>
        public IpaRuleStateCollection(int initialCapacity) : base(initialCapacity)
        {

        }
        #endregion
    }
}
