/*
 * Holds the rule list and builds lookup indexes from enabled rules, so window and trigger events
 * reach the expressions that depend on them. InitializeAllWindowIDLists clears and rebuilds
 * WindowIdDict, WindowIdPatternList and ExpressionToRuleMap. The lookup and dispatch methods only
 * read these, so it has to run again after Rules changes. ApplyUpdate and ApplyToTrigger route
 * events to the owning rule's ApplyToTrigger unless RemovingThisRuleStore is set. Usage data is
 * loaded, exported and cleared per rule through IUsageDataPersistence, and load and export are
 * serialized on a private lock.
 */
using MelmeNex.Core;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections.Concurrent;

namespace MelmeNex.Rules
{
    public class RuleStore
    {
        /// <summary>
        /// Passed to the SyncDictionary constructor each time WindowIdDict is created.
        /// </summary>
        internal const int MAX_SYNC_DICT_SIZE = 12;
        RuleList m_rules; // Can't use auto prop, required by serializer
        /// <summary>
        /// Guards LoadUsageData and GetUsageData, so an export never sees rules halfway through a
        /// load.
        /// </summary>
        private object m_usageLock = new object();

        public RuleStore()
        {
            m_rules = new RuleList();
            WindowIdDict = new SyncDictionary<string, SyncHashSet<string>>(MAX_SYNC_DICT_SIZE);
            WindowIdPatternList = new SyncHashSet<WindowIdExpressionComparison>();
            Host_WindowIdListNoFieldInfo = new SyncHashSet<string>();
            ExpressionToRuleMap = new Dictionary<Expression, ExpressionToRule>(6); // 6 because currently there are only 6 expressions types with meaningful states
            RulePersistenceEvents = new RulePersistence();
        }

        public RuleList Rules { get { return this.m_rules; } }
        /// <summary>
        /// Maps a host window id to the set of control ids used with it. A value can be null when
        /// only actions without a control id named that host.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public SyncDictionary<string, SyncHashSet<string>> WindowIdDict { get; private set; }
        /// <summary>
        /// Holds one entry per rule GUID and window key whose host id is a pattern. Both
        /// RuleExistsForHostWindow and GetExpressionsForKey read it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public SyncHashSet<WindowIdExpressionComparison> WindowIdPatternList { get; private set; }
        /// <summary>
        /// Keyed by expression instance; only frequency and window expressions of enabled rules are
        /// added.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        internal Dictionary<Expression, ExpressionToRule> ExpressionToRuleMap { get; private set; }
        /// <summary>
        /// Replaced as a whole by Host_WindowListNoFieldInfoUpdate rather than edited in place.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public SyncHashSet<string> Host_WindowIdListNoFieldInfo { get; private set; }
        [System.Xml.Serialization.XmlIgnore()]
        private object UsageLock
        {
            get
            {
                return m_usageLock;
            }
        }
        /// <summary>
        /// Marked as TRUE when usage data has been loaded into all rules
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        private bool UsageLoaded { get; set; }
        /// <summary>
        /// This rulestore is being removed so do not allow any more rules to cause signal actions, etc.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool RemovingThisRuleStore { get; set; }

        /// <summary>
        /// Handed to each enabled rule during SetWindowIDLists.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        internal RulePersistence RulePersistenceEvents { get; private set; }
        /// <summary>
        /// Passed to each enabled rule during SetWindowIDLists, so it should be assigned before
        /// InitializeAllWindowIDLists runs.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        internal ApplicationEventThreadMgr ThreadMgr { get; set; }

        /// <summary>
        /// Checks whether any rule refers to the given host window.
        /// </summary>
        /// <param name="windowName"></param>
        /// <returns></returns>
        public bool RuleExistsForHostWindow(string windowName)
        {
            bool result = false;
           
            // A null or empty name skips the exact lookup but is still tested against the pattern
            // list below.
            if (!String.IsNullOrEmpty(windowName))
            {

                if (this.WindowIdDict != null && this.WindowIdDict.Keys.Contains(windowName))
                {

                    result = true;
                }

            }
            if (result)
                return result;           
            // Pattern entries are checked only after an exact key lookup has failed; any single
            // match is enough.
            var found = WindowIdPatternList.FirstOrDefault(entry => entry.IsMatch(windowName));
            return (found != null);           
        }

        /// <summary>
        /// Test for minimal criteria (i.e. field is used somewhere in a rule.
        /// </summary>
        /// <param name="fieldID"></param>
        /// <param name="hostWindowID"></param>
        /// <returns></returns>
        public bool RuleExistsForField(string fieldID, string hostWindowID)
        {
            bool result = false;
            
            // The index lookup answers most calls. The scan below also looks at action and
            // window-expression ids of every enabled rule, regardless of host window.
            if (FieldIdExistsInWindowIdDict(fieldID, hostWindowID))
            {
                return true;
            }           

            foreach (Rule rule in Rules)
            {
                // Disabled rules are ignored here, as they are when the indexes are built.
                if (rule.Enabled)
                {                  
                    if (this.RuleContainsIdInActions(rule, fieldID, IDType.FieldId) || this.RuleContainsIdInExpression(rule, fieldID, IDType.FieldId))
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Hot path optimization -> much faster than parsing rule set
        /// </summary>
        /// <param name="fieldID"></param>
        /// <param name="hostWindowID"></param>
        /// <returns></returns>
        public bool FieldIdExistsInWindowIdDict(string fieldID, string hostWindowID)
        {
            bool result = false;
            // The null check is needed because action-only hosts can be stored with a null
            // control-id set.
            if (this.WindowIdDict.ContainsKey(hostWindowID) && WindowIdDict[hostWindowID] != null && WindowIdDict[hostWindowID].Contains(fieldID))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Remove and build the two SyncHashSets which are used as primary criteria for "Fix" options
        /// </summary>
        public void InitializeAllWindowIDLists()
        {
            // Each index is recreated when null and otherwise cleared in place, so stale entries
            // from removed or disabled rules do not survive the rebuild.
            if (this.WindowIdDict == null)
            {
                this.WindowIdDict = new SyncDictionary<string, SyncHashSet<string>>(MAX_SYNC_DICT_SIZE);
            }
            else
            {
                this.WindowIdDict.Clear();
            }
            if (this.WindowIdPatternList == null)
            {
                this.WindowIdPatternList = new SyncHashSet<WindowIdExpressionComparison>();
            }
            else
            {
                this.WindowIdPatternList.Clear();
            }

            // Cleared before rebuilding for the same reason.
            this.ExpressionToRuleMap.Clear();

            this.SetWindowIDLists();
        }

        /// <summary>
        /// Adds entries to the two SyncHashSets which are used as primary criteria for "Fix" options
        /// </summary>
        private void SetWindowIDLists()
        {
            WindowIdentifier wndID = new WindowIdentifier();
            
            foreach (Rule riter in this.Rules)
            {
                if (riter.Enabled)
                {
                    // Rules receive the store's persistence events and thread manager before their
                    // ids are indexed.
                    riter.SetRulePersistence(this.RulePersistenceEvents);
                    riter.SetThreadMgt(this.ThreadMgr);

                    foreach (ActionDataContainer adc in riter.Actions)
                    {
                        // For an action with host "A" and no control id, WindowIdDict gets "A"
                        // mapped to null. The control-id set is created only when a non-empty
                        // ControlId arrives.
                        if (adc is IHasWindowIdentifier)
                        {
                            wndID = (adc as IHasWindowIdentifier).WndID;
                            if (!this.WindowIdDict.Keys.Contains(wndID.HostWindowId))
                            {
                                this.WindowIdDict.Add(wndID.HostWindowId, null);
                            }
                            if (!String.IsNullOrEmpty(wndID.ControlId))
                            {
                                if (this.WindowIdDict[wndID.HostWindowId] == null)
                                {
                                    this.WindowIdDict[wndID.HostWindowId] = new SyncHashSet<string>();
                                }

                                if (!this.WindowIdDict[wndID.HostWindowId].Contains(wndID.ControlId))
                                {
                                    this.WindowIdDict[wndID.HostWindowId].Add(wndID.ControlId);
                                }
                            }
                        }
                    }
                    var windowExp = riter.Criteria.WindowExpressions;
                    // If there are temporal constraints, the following becomes very expressive!
                    if (windowExp != null)
                    {
                        foreach (WindowEventKey key in windowExp.Keys)
                        {
                            // Pattern host ids go to the pattern list, tagged with the rule GUID
                            // and key. Literal ids go into WindowIdDict.
                            if (key.Window.HostWindowIdIsPattern)
                            {
                                var windowExpComparison = new WindowIdExpressionComparison(key.Window.HostWindowId, true, riter.GUID, key);
                                if (!this.WindowIdPatternList.Contains(windowExpComparison))
                                {
                                    this.WindowIdPatternList.Add(windowExpComparison);
                                }
                            }
                            else
                            {
                                wndID = key.Window;
                                if (!this.WindowIdDict.Keys.Contains(wndID.HostWindowId))
                                {
                                    // Unlike the action branch, a literal window key always gets a
                                    // set, and its ControlId is added without an emptiness check.
                                    this.WindowIdDict.Add(wndID.HostWindowId, new SyncHashSet<string>());
                                }
                                if (this.WindowIdDict[wndID.HostWindowId] == null)
                                {
                                    this.WindowIdDict[wndID.HostWindowId] = new SyncHashSet<string>();
                                }

                                if (!this.WindowIdDict[wndID.HostWindowId].Contains(wndID.ControlId))
                                {
                                    this.WindowIdDict[wndID.HostWindowId].Add(wndID.ControlId);
                                }
                            }
                        }
                    }

                    // Only frequency and window expressions get a map entry. If two rules share an
                    // expression instance, the later rule overwrites the earlier one.
                    var freqOrWindowExpresions = riter.Criteria.GetExpressionMap().Values.Where(s => s is FrequencyExpression || s is WindowExpression).ToList();
                    foreach (Expression exp in freqOrWindowExpresions)
                    {
                        ExpressionToRule expToRule = new ExpressionToRule(exp, riter);
                        this.ExpressionToRuleMap[exp] = expToRule;
                    }
                }
            }

            AdvisorTraceSource.Instance.TraceDebug(string.Format("{0}: SetWinowIdList(): {1} rules loaded into Advisor rule engine.", this.GetType().Name, this.Rules.Count));
            // The count is of distinct host window ids, not of control ids.
            AdvisorTraceSource.Instance.TraceInfo(string.Format("{0}: SetWinowIdList(): {1} unique window ID's in Advisor rule engine.", this.GetType().Name, this.WindowIdDict.Count));
        }

        private Rule[] LocateRulesById(string id, IDType idType)
        {
            List<Rule> result = new List<Rule>();

            foreach (Rule riter in this.Rules)
            {
                if (riter.Enabled)
                {
                    // Actions are checked before window expressions for each enabled rule.
                    if(this.RuleContainsIdInActions(riter, id, idType) && !result.Contains(riter))
                    {
                        result.Add(riter);
                        break;
                    }
                    else if (this.RuleContainsIdInExpression(riter, id, idType) && !result.Contains(riter))
                    {
                        result.Add(riter);
                        break;
                    }
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// WindowId compares against HostWindowId and FieldId against ControlId. Only actions that
        /// implement IHasWindowIdentifier are examined, and the scan stops at the first match.
        /// </summary>
        private bool RuleContainsIdInActions(Rule rule, string id, IDType idType)
        {
            bool result = false;

            foreach (ActionDataContainer action in rule.Actions)
            {
                if (action is IHasWindowIdentifier)
                {
                    switch (idType)
                    {
                        case IDType.WindowId:
                            if ((action as IHasWindowIdentifier).WndID.HostWindowId == id)
                            {
                                result = true;
                            }
                            break;
                        case IDType.FieldId:
                            if ((action as IHasWindowIdentifier).WndID.ControlId == id)
                            {
                                result = true;
                            }
                            break;
                    }

                    if (result == true)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        private bool RuleContainsIdInExpression(Rule rule, string id, IDType idType)
        {
            bool result = false;
            // A rule whose criteria have no window expressions yields false.
            var dic = rule.Criteria.WindowExpressions;
            if (dic != null)
            {
                foreach (WindowEventKey wind in dic.Keys)
                {
                    switch (idType)
                    {
                        case IDType.WindowId:
                            if (wind.Window.HostWindowId == id)
                            {
                                result = true;
                            }
                            break;
                        case IDType.FieldId:
                            if (wind.Window.ControlId == id)
                            {
                                result = true;
                            }
                            break;
                    }

                    if (result == true)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        public bool Host_WindowListNoFieldInfo(string windowName)
        {
            // Reads the current set once, so a concurrent swap by the update method does not
            // affect this check.
            var coContainer = this.Host_WindowIdListNoFieldInfo;
            if (coContainer != null && coContainer.Contains(windowName))
            {
                return true;
            }

            return false;
        }

        public void Host_WindowListNoFieldInfoUpdate(string[] windowNames)
        {
            // Builds a fresh set and then swaps the reference, so readers see either the old or
            // the new set. A null array produces an empty set, and duplicate names are stored
            // once.
            var WindowIdListNoFieldInfo = new SyncHashSet<string>();
            if (windowNames != null)
            {
                foreach (string window in windowNames)
                {
                    if (!WindowIdListNoFieldInfo.Contains(window))
                    {
                        WindowIdListNoFieldInfo.Add(window);
                    }
                }
            }

            this.Host_WindowIdListNoFieldInfo = WindowIdListNoFieldInfo;
        }
        public uint Version { get; set; }

        public void ApplyUpdate(WindowEventKey key, BaseRuleEventArg args)
        {
            if (this.RemovingThisRuleStore)
            {
                return;
            }

            // Expressions found for the key but absent from ExpressionToRuleMap are skipped,
            // because they have no owning rule to notify.
            var exps = GetExpressionsForKey(key);
            ExpressionToRule expToRule = null;
            foreach (var exp in exps)
            {
                expToRule = null;
                if (this.ExpressionToRuleMap.TryGetValue(exp, out expToRule))
                {
                    expToRule.OwningRule.ApplyToTrigger(exp, key, args);
                }
            }
        }

        /// <summary>
        /// Locks and loads in all the usage data, final state of this object on exit state= UsageLoaded = true
        /// </summary>
        /// <param name="usageRecords"></param>
        public void LoadUsageData(IList<UsageRecord> usageRecords)
        {
            lock (this.UsageLock)
            {
                foreach (Rule rule in Rules)
                {
                    // Non-transient state is reset on every rule, even one with no matching
                    // records, so values from an earlier load do not remain.
                    foreach (var exp in rule.Expressions)
                    {
                        exp.ResetNonTransientStates();
                    }
                    // The criteria flag stays false while the rule's records are being applied and
                    // is set true once they have been applied.
                    rule.Criteria.UsageLoaded = false;
                    // Each rule receives only the records whose RuleGuid equals its own GUID. A
                    // rule with none receives an empty sequence.
                    var usageRecs = usageRecords.Where(rec => rec.RuleGuid == rule.GUID);
                    ((IUsageDataPersistence)rule).LoadUsageData(usageRecs);

                    rule.Criteria.UsageLoaded = true;
                }
                UsageLoaded = true;
            }
            AdvisorTraceSource.Instance.TraceDebug(string.Format("{0} usage records were loaded from DB.", usageRecords.Count));
        }

        /// <summary>
        /// Locks and exports usage data
        /// </summary>
        /// <returns></returns>
        public List<UsageRecord> GetUsageData(ref bool usageLoaded)
        {
            var result = new List<UsageRecord>();

            lock (this.UsageLock)
            {
                foreach (var rule in Rules)
                {
                    var names = ((IUsageDataPersistence)rule).GetUsageData();
                    result.AddRange(names);
                }
                // usageLoaded is read under the same lock as the export, so it matches the records
                // returned.
                usageLoaded = UsageLoaded;
            }
            AdvisorTraceSource.Instance.TraceDebug(string.Format("{0} usage records were retrieved from all rules.", result.Count));

            return result;
        }

        public void ClearUsageData()
        {
            // Unlike load and export, this runs without taking UsageLock.
            foreach (var rule in Rules)
            {
                ((IUsageDataPersistence)rule).ClearUsageData();
            }
            UsageLoaded = false;
        }

        /// <summary>
        /// Delivers the rule event (USER DEFINED variables from a specific source trigger) to the rule store so that
        /// expression driven events may be evaluated.
        /// </summary>
        /// <param name="ruleEventArg"></param>
        internal void ApplyToTrigger(BaseRuleEventArg ruleEventArg)
        {
            if (this.RemovingThisRuleStore)
            {
                return;
            }

            // Selects map entries whose expression's exact runtime type equals the event type, so
            // subclasses of that type do not match.
            var ruleExpressions = this.ExpressionToRuleMap.Where(kv_expToRule => kv_expToRule.Key.GetType() == ruleEventArg.eventType);

            foreach (var kv_expToRule in ruleExpressions)
            {               
                // No window key is passed, because these events come from a variable source rather
                // than a window.
                kv_expToRule.Value.OwningRule.ApplyToTrigger(kv_expToRule.Value.expression, null, ruleEventArg);                
            }
        }

        /// <summary>
        /// Database update function: determines if there are any rules still executing so that the database may operate on this rule
        /// </summary>
        /// <returns></returns>
        internal bool DetectWhenNoRulesExecuting()
        {
            // Take a maximum of 10 tries before claiming failure
            for (int tries = 0; tries < 10; ++tries)
            {
                // Returns false at once unless the store is being removed. Otherwise it makes up
                // to 10 checks with a 2-second sleep after each failed one, which blocks the
                // caller for up to about 20 seconds.
                if (this.RemovingThisRuleStore)
                {
                    // Take a quick look at the state before we lock the current thread system rule in question
                    var ruleInProcess = Rules.FirstOrDefault(r => r.RuleStateContext.IsLocked);
                    if (ruleInProcess == null)
                    {
                        return true;
                    }
                    else if (ruleInProcess.CanBeDeployedDuringProcessing())
                    {
                        return true;
                    }

                    // Try again after waiting
                    Thread.Sleep(2000);
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        private HashSet<Expression> GetExpressionsForKey(WindowEventKey key)
        {
            HashSet<Expression> result = new HashSet<Expression>();

            foreach (Rule rule in this.Rules)
            {
                // Expired and disabled rules contribute no expressions.
                if (rule.Enabled && !rule.IsExpired)
                {
                    var dic = rule.Criteria.WindowExpressions;
                    // If there are temporal constraints, the following becomes very expressive!
                    if (dic != null)
                    {
                        HashSet<Expression> winExpression = null;
                        if (dic.ContainsKey(key))
                        {
                            winExpression = dic[key];
                            result.UnionWith(winExpression);
                        }
                        // A rule's first pattern entry matching the key adds that entry's
                        // expressions too, unless it is the same set object already added through
                        // the exact key.
                        var entry = WindowIdPatternList.FirstOrDefault(entries => (entries.RuleIdentifier == rule.GUID && entries.IsExpressionTypeMatch(key)));
                        if (entry != null && !object.ReferenceEquals(dic[entry.Key], winExpression))
                            result.UnionWith(dic[entry.Key]);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Denotes the type of window identifier
        /// </summary>
        private enum IDType
        {
            /// <summary>
            /// Identifer of the window containing a window, or form
            /// </summary>
            WindowId = 0,
            /// <summary>
            /// Identifier for the actual window itself
            /// </summary>
            FieldId,
        }
    }

    /// <summary>
    /// Pairs an expression with the rule that owns it, so events routed to an expression can be
    /// forwarded to that rule.
    /// </summary>
    internal class ExpressionToRule
    {
        public Expression expression { get; private set; }
        public Rule OwningRule { get; private set; }
        public ExpressionToRule(Expression exp, Rule owningRule)
        {
            this.expression = exp;
            this.OwningRule = owningRule;
        }
    }
}
