using System;
using System.Windows.Automation;
using MelmeNex.Old.Utilities;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// Purpose is to contain the automation request to get the UIElement for a given window
    /// </summary>
    class AutomationQueryForUiElement : AutomationQuery
    {
        /// <summary>
        /// Holds the same property set as AutomationQueryForHandle, so the Cached reads below stay
        /// valid.
        /// </summary>
        protected override CacheRequest GetMainRequest()
        {
            CacheRequest cacheReq = new System.Windows.Automation.CacheRequest();

            // Add desired properties to the cache.
            cacheReq.Add(AutomationElement.NameProperty);
            cacheReq.Add(AutomationElement.ClassNameProperty);
            cacheReq.Add(AutomationElement.AutomationIdProperty);
            cacheReq.Add(AutomationElement.LabeledByProperty);
            cacheReq.Add(AutomationElement.ControlTypeProperty);
            cacheReq.Add(AutomationElement.LocalizedControlTypeProperty);

            return cacheReq;
        }

        /// <summary>
        /// Fills the given element in place. On failure it is left unchanged, and the caller gets
        /// no sign of the failure.
        /// </summary>
        internal void GetUiElementInfo( UIElementQueryInfo uiElement )
        {
            try
            {
                AutomationElement foundElement = DoGetInfo(this, uiElement.Handle);
                this.GetUIElementFromAutomation(uiElement, foundElement);
                return;
            }
            catch (System.Exception)
            {
            }
        }

        //get interesting properties of windowElement passed in
        protected void GetUIElementFromAutomation(UIElementQueryInfo uiElem, AutomationElement autoElem)
        {
            if (autoElem != null)
            {
                uiElem.AutomationId = autoElem.Cached.AutomationId;
                UIElementQueryInfo.LoadSupportedPatterns(uiElem, autoElem.Cached.LocalizedControlType);
                //The only one that ever really needs to be doing this is the TabControl and TabPage type, to set the AutomationId
                if (uiElem.ControlLocalType == ControlTypesCollection.ControlTypes.tabitem)
                {
                    AutomationElement.AutomationElementInformation localInfo = autoElem.Cached;
                    if (string.IsNullOrEmpty(localInfo.AutomationId))
                    {
                        uiElem.AutomationId = autoElem.Cached.Name;
                    }
                    
                }
            }
        }
    }
}
