/*
 * Reads UI Automation details for native window handles, one handle or a batch at a time. The six
 * properties listed in GetMainRequest are cached, and the base class's DoGetInfo or DoFindInfo
 * locates the elements. GetUIElementFromAutomation then copies the cached AutomationId into a
 * UIElementQueryInfo, loads its patterns from the localized control type, and falls back to the
 * Name for tab items that lack an id. Exceptions are swallowed, so callers get an empty or partial
 * result instead of an error.
 */
using System.Windows.Automation;
using System.Collections.Generic;
using MelmeNex.Old.Utilities;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// Purpose is to contain the automation request to get only the element info for a focused field
    /// </summary>
    class AutomationQueryForHandle : AutomationQuery
    {
        /// <summary>
        /// Properties read later through Cached must appear here, since UI Automation throws when
        /// an uncached property is read that way; AutomationId, LocalizedControlType and Name are
        /// the ones used below.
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
        /// Any exception leaves the caller with a fresh UIElementQueryInfo holding only the handle,
        /// so the result is never null.
        /// </summary>
        internal UIElementQueryInfo GetUiElementInfo(System.IntPtr handle)
        {
            try
            {
                AutomationElement foundElement = DoGetInfo(this, handle);
                UIElementQueryInfo uIElement = new UIElementQueryInfo(handle);
                this.GetUIElementFromAutomation(uIElement, foundElement);
                return uIElement;
            }
            catch (System.Exception)
            {
            }
            return new UIElementQueryInfo(handle);
        }

        /// <summary>
        /// A null result list yields an empty list; an exception partway through keeps the entries
        /// already added, in the order DoFindInfo returned them.
        /// </summary>
        internal List<UIElementQueryInfo> GetUiElementInfo(List<string> fieldIdentifiers, List<System.IntPtr> handleList)
        {
            List<UIElementQueryInfo> uIList = new List<UIElementQueryInfo>();
            try
            {
                List<AutomationQuery.ElementSearchResults> resultsList = DoFindInfo(this, fieldIdentifiers, handleList);
                if (resultsList != null)
                {
                    foreach (AutomationQuery.ElementSearchResults result in resultsList)
                    {
                        UIElementQueryInfo uIElement = new UIElementQueryInfo(result.handle);
                        GetUIElementFromAutomation(uIElement, result.autoElem);
                        uIList.Add(uIElement);
                    }
                }
            }
            catch (System.Exception)
            {
            }
            return uIList;
        }

        //get interesting properties of windowElement passed in
        protected void GetUIElementFromAutomation(UIElementQueryInfo uiElem, AutomationElement autoElem)
        {
            // A null element leaves uiElem untouched.
            if (autoElem != null)
            {
                uiElem.AutomationId = autoElem.Cached.AutomationId;
                UIElementQueryInfo.LoadSupportedPatterns(uiElem, autoElem.Cached.LocalizedControlType);
                // ControlLocalType is read after LoadSupportedPatterns has been given the
                // localized control type; e.g. a tab item with an empty AutomationId and Name
                // "General" ends with AutomationId "General".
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
