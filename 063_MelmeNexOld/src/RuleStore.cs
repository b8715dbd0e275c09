using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Linq;

using MelmeNex.Old.Utilities;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Engine.Expression;

namespace MelmeNex.Old
{
    /// <summary>
    /// This is the in memory representation of a store of rules,
    /// serializable to and from a file.
    /// </summary>
    public class RuleStore : IXmlSerializable
    {
        // The schema version
        private const uint SCHEMA_VERSION = 2;

        /// <summary>
        /// The root element tag. This is public because
        /// we need it from within the file watcher.
        /// </summary>
        public const string XML_ROOT = "RuleStore";

        // Tags used in the xml file for serialization.
        internal const string XML_ELEMENT_RULES = "Rules";
        internal const string XML_ELEMENT_VERSION = "Version";

        //Using this number because it doesn't seem too small, but synchronizing more than 12 elements is a lot anyway
        internal const int MAX_SYNC_DICT_SIZE = 12;

        /// <summary>
        /// Shared with callers through the Rules property, so any caller can add or remove rules
        /// directly.
        /// </summary>
        private RuleList m_rules; // Our list of rules

        /// <summary>
        /// Constructor
        /// </summary>
        public RuleStore()
        {
            m_rules = new RuleList();
            // Maps a host window ID to the control IDs referenced on it. The value can be null
            // when a window is referenced only by actions that have no control ID.
            WindowIdDict = new SyncDictionary<string, SyncHashSet<string>>(MAX_SYNC_DICT_SIZE);

            // Holds the window IDs that are patterns rather than exact IDs. SetWindowIDList fills
            // it, and GetExpressionsForKey matches entries to rules by GUID.
            WindowIdPatternList = new SyncHashSet<WindowIdExpressionComparison>();

            //At startup, we just assume we have no extra information (so no indexing will be possible) for any of our windows
            Host_WindowIdListNoFieldInfo = new SyncHashSet<string>();
        }

        public event LoadUsageHandler LoadUsageFailedEvent;
        /// <summary>
        /// Property: the rules
        /// </summary>
        public RuleList Rules
        {
            get
            {
                return m_rules;
            }
        }

        /// <summary>
        /// Property: Windows referenced by rules
        /// </summary>
        [XmlIgnore]
        public SyncDictionary<string, SyncHashSet<string>> WindowIdDict { get; private set; }

        /// <summary>
        /// Property: Window pattern list. Pattern windows get checked first, then fields.
        /// </summary>
        [XmlIgnore]
        public SyncHashSet<WindowIdExpressionComparison> WindowIdPatternList { get; private set; }

        /// <summary>
        /// Property: Windows that we don't have field ID info for, but that at least has
        /// a SAFExec rule hanging off of it.
        /// </summary>
        [XmlIgnore]
        public SyncHashSet<string> Host_WindowIdListNoFieldInfo { get; private set; }


        /// <summary>
        /// Determines if any of the rules reside within the window
        /// by checking the rule's WindowIdDictionary for the specified window name
        /// </summary>
        /// <returns></returns>
        public bool RuleExistsForHostWindow(NewWindowEventArgs e)
        {

            var exists = false;
            var windowName = e.WindowIdentification.WindowIdentifier;

            if (WindowIdDict != null && WindowIdDict.Keys.Contains(windowName))
            {
                exists = true;

                if (WindowIdDict[windowName] != null)
                {
                    foreach (var item in WindowIdDict[windowName])
                    {
                        e.PreSubclassFields.Add(item);
                    }
                }
            }
            // An exact match takes priority; the pattern list is searched only when the window is
            // not indexed by ID.
            if (exists)
                return exists;

            var single = WindowIdPatternList.FirstOrDefault(entry => entry.IsMatch(windowName));
            return single != null;
        }



        /// <summary>
        /// Checks if a rule exists for a field based on fieldID or if
        /// said rule is being used in an action (SAFExec, ForEveryRecord, etc.)
        /// </summary>
        /// <param name="fieldID">Id of the field in question</param>
        /// <returns></returns>
        public bool RuleExistsForField(string fieldID, string hostWindowID)
        {
            var exists = false;

            //Check window ID first
            if (FieldIdExistsInWindowIdDict(fieldID, hostWindowID))
                return true;

            foreach (Rule rule in Rules)
            {
                if (rule.Enabled)
                {
                    if (RuleContainsIdInActions(rule, fieldID, IDType.FieldId) || RuleContainsIdInExpression(rule, fieldID, IDType.FieldId))
                    {
                        exists = true;
                        break;
                    }
                }
            }
            return exists;
        }

        /// <summary>
        /// Checks to see if a fieldID, hostWindowID pair is contained
        /// within the WindowIdDict.
        /// </summary>
        /// <param name="fieldID">fieldID to search for</param>
        /// <param name="hostWindowID">hostWindowID to search for</param>
        /// <returns>Boolean to indicate the presence of the fieldID, hostWindowID pair</returns>
        public bool FieldIdExistsInWindowIdDict(string fieldID, string hostWindowID)
        {
            var exists = false;

            if (WindowIdDict.ContainsKey(hostWindowID) && WindowIdDict[hostWindowID].Contains(fieldID))
            {
                exists = true;
            }
            return exists;
        }

        /// <summary>
        /// Updates the cached WindowIdDict with all Host Window IDs (and control IDs where provided) in
        /// the loaded Criteria and ActionDataContainers for enabled rules.  Should be called any time that 
        /// rules are loaded/unloaded or change their enabled state.
        /// </summary>
        public void SetWindowIDList()
        {

            if (WindowIdDict == null)
            {
                WindowIdDict = new SyncDictionary<string, SyncHashSet<string>>(RuleStore.MAX_SYNC_DICT_SIZE);
            }
            else
            {
                WindowIdDict.Clear();
            }

            if (WindowIdPatternList == null)
            {
                WindowIdPatternList = new SyncHashSet<WindowIdExpressionComparison>();
            }
            else
            {
                WindowIdPatternList.Clear();
            }
            WindowIdentifier windowID = new WindowIdentifier();
            Dictionary<WindowEventKey, HashSet<Expression>> windowExpressionDic;
            WindowIdExpressionComparison windowExpression;

            //Iterate through all Rules
            foreach (Rule rule in Rules)
            {
                if (rule.Enabled)
                {
                    //Iterate through all Actions
                    foreach (ActionDataContainer actionData in rule.Actions)
                    {
                        if (actionData is IHasWindowIdentifier)
                        {
                            windowID = ((IHasWindowIdentifier)actionData).WndID;
                            if (!WindowIdDict.Keys.Contains(windowID.HostWindowId))
                            {
                                // A null set means the window is known but has no field
                                // information yet. The check below creates the set on the first
                                // control ID.
                                WindowIdDict.Add(windowID.HostWindowId, null);
                            }
                            if (!String.IsNullOrEmpty(windowID.ControlId))
                            {
                                if (WindowIdDict[windowID.HostWindowId] == null)
                                {
                                    WindowIdDict[windowID.HostWindowId] = new SyncHashSet<string>();
                                }
                                if (!WindowIdDict[windowID.HostWindowId].Contains(windowID.ControlId))
                                {
                                    WindowIdDict[windowID.HostWindowId].Add(windowID.ControlId);
                                }
                            }
                        }
                    }

                    //Iterate through all Windows and corresponding ControlIDs within expression objects
                    windowExpressionDic = rule.Criteria.WindowExpressions;
                    if (windowExpressionDic != null)
                    {
                        foreach (WindowEventKey wee in windowExpressionDic.Keys)
                        {
                            // Pattern window IDs go only to the pattern list and never into
                            // WindowIdDict. Each entry carries the rule GUID so the lookup can map
                            // it back to its rule.
                            if (wee.Window.HostWindowIdIsPattern)
                            {
                                windowExpression = new WindowIdExpressionComparison(wee.Window.HostWindowId, true, rule.GUID, wee);
                                if (!WindowIdPatternList.Contains(windowExpression))
                                {
                                    WindowIdPatternList.Add(windowExpression);
                                }
                            }
                            else 
                            {
                                windowID = wee.Window;
                                // Unlike actions, criteria windows always get a non-null set, and
                                // their ControlId is added even when it is empty.
                                if (!WindowIdDict.Keys.Contains(windowID.HostWindowId))
                                {
                                    WindowIdDict.Add(windowID.HostWindowId, new SyncHashSet<string>());
                                }
                                //Add windowIdControlID pair if the pair is not present already
                                if (!WindowIdDict[windowID.HostWindowId].Contains(windowID.ControlId))
                                {
                                    WindowIdDict[windowID.HostWindowId].Add(windowID.ControlId);
                                }
                            }
                        }
                    }

                    //Iterate through all Windows and corresponding ControlIDs within QueryExpression objects
                    List<Expression> expressions = rule.Criteria.GetExpressionMap().Values.Where(s => s is QueryExpression).ToList(); ;

                    if (expressions.Count > 0)
                    {
                        foreach (Expression engineExpression in expressions)
                        {
                            if (engineExpression is QueryExpression)
                            {
                                QueryExpression queryExpression = engineExpression as QueryExpression;
                                //Iterate through all of the windows of the ActionData of the QueryExpression
                                if (queryExpression.Query.ActionData is UIQueryData)
                                {
                                    UIQueryData uiQuery = queryExpression.Query.ActionData as UIQueryData;
                                    foreach (WindowIdentifier ai in uiQuery.WindowIdentifiers)
                                    {
                                        windowID = ai;
                                        if (!WindowIdDict.Keys.Contains(windowID.HostWindowId))
                                        {
                                            WindowIdDict.Add(windowID.HostWindowId, new SyncHashSet<string>());
                                        }
                                        //Add windowIdControlID pair if the pair is not present already
                                        if (!WindowIdDict[windowID.HostWindowId].Contains(windowID.ControlId))
                                        {
                                            WindowIdDict[windowID.HostWindowId].Add(windowID.ControlId);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }

            IPALogger.Instance.WriteEvent(LogFile.RecordType.Debug, string.Format("{0} rules loaded into Advisor rule engine", Rules.Count));
            IPALogger.Instance.WriteEvent(LogFile.RecordType.Debug, string.Format("{0} unique window ID's in Advisor rule engine", WindowIdDict.Count));
        }

        /// <summary>
        /// Searches for all uniquely identified rules within a 
        /// given RuleStore. Rules are identified by either their
        /// HostWindowID or by their FieldIDs
        /// </summary>
        /// <param name="id">String of related SalesLogix window or field ID</param>
        /// <returns>Array of matching rule(s) found</returns>
        private Rule[] LocateRulesById(string id, IDType idType)
        {
            var matches = new List<Rule>();
        
            foreach (Rule rule in Rules)
            {
                if (rule.Enabled)
                {
                    // If there is a match found within the actions, add it to our results
                    if (RuleContainsIdInActions(rule, id, idType) && !matches.Contains(rule))
                    {
                        matches.Add(rule);
                        break;
                    }

                    // If there is a match found within the expression, add it to our results
                    if (RuleContainsIdInExpression(rule, id, idType) && !matches.Contains(rule))
                    {
                        matches.Add(rule);
                        break;
                    }
                }
            }
            return matches.ToArray();
        }

        /// <summary>
        /// Takes a Rule object and searches for a given ID
        /// using a specified IDType
        /// </summary>
        /// <param name="rule">Rule object to search</param>
        /// <param name="id">String Id to look for</param>
        /// <returns>Boolean to indicate that the ID was found in the Rule</returns>
        private bool RuleContainsIdInActions(Rule rule, string id, IDType idType)
        {
            var containsId = false;

            // Check for the ID within the actions of the rule
            foreach (ActionDataContainer action in rule.Actions)
            {
                if (action is IHasWindowIdentifier)
                {
                    switch (idType)
                    {
                        case IDType.WindowId:
                            if (((IHasWindowIdentifier)action).WndID.HostWindowId == id)
                            {
                                containsId = true;
                            }
                            break;
                        case IDType.FieldId:
                            if (((IHasWindowIdentifier)action).WndID.ControlId == id)
                            {
                                containsId = true;
                            }
                            break;         
                    }

                    // exit loop if a match is found
                    if (containsId)
                        break;
                }
            }
            return containsId;
        }

        /// <summary>
        /// Takes a Rule object and searches for a given ID
        /// using a specified IDType
        /// </summary>
        /// <param name="rule">Rule object to search</param>
        /// <param name="id">String Id to look for</param>
        /// <returns>Boolean to indicate that the ID was found in the Rule</returns>
        private bool RuleContainsIdInExpression(Rule rule, string id, IDType idType)
        {
            var containsId = false;

            // Check for the ID within the expression of the rule
            Dictionary<WindowEventKey, HashSet<Expression>> expression = rule.Criteria.WindowExpressions;
            if (expression != null)
            {
                foreach (WindowEventKey wee in expression.Keys)
                {
                    switch (idType)
                    {
                        case IDType.WindowId:
                            if (wee.Window.HostWindowId == id)
                            {
                                containsId = true;
                            }
                            break;
                        case IDType.FieldId:
                            if (wee.Window.ControlId == id)
                            {
                                containsId = true;
                            }
                            break;
                    }

                    // exit loop if a match is found
                    if (containsId)
                        break;
                }
            }
            return containsId;
        }

        /// <summary>
        /// Enumeration of accepted IDTypes
        /// </summary>
        private enum IDType
        {
            WindowId,
            FieldId
        }

        /// <summary>
        /// Checks the list of windows for which we don't have FieldID information but for
        /// which we have at least one rule (SAFExec, ForEveryRecord, etc.) that references
        /// the window.
        /// </summary>
        /// <param name="windowName">Name of the window being checked</param>
        /// <returns>True if the window has at least one reference but no FieldID information</returns>
        public bool Host_WindowListNoFieldInfo(string windowName)
        {
            SyncHashSet<string> _Host_WindowIdListNoFieldInfo = Host_WindowIdListNoFieldInfo;
            if (_Host_WindowIdListNoFieldInfo != null && _Host_WindowIdListNoFieldInfo.Contains(windowName))
                return true;

            return false;
        }

        /// <summary>
        /// Updates the list of windows for which we have references (actions) but for which we don't
        /// have detailed FieldID information
        /// </summary>
        /// <param name="windowNames">Array of window names</param>
        public void Host_WindowListNoFieldInfoUpdate(string[] windowNames)
        {
            SyncHashSet<string> copy = new SyncHashSet<string>();
            if (windowNames != null)
            {
                foreach (string name in windowNames)
                {
                    if (!copy.Contains(name))
                    {
                        copy.Add(name);
                    }
                }
            }

            // Replace existing window list
            Host_WindowIdListNoFieldInfo = copy;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Handles the Rules and Version children and skips any other element. A Version value
        /// different from SCHEMA_VERSION throws out of the setter, so the whole store fails to
        /// load.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            int depth = 0;

            reader.ReadStartElement();
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                switch (reader.Name)
                {
                    case XML_ELEMENT_RULES:
                        // With no Rule descendant the Rules element (or its end tag) is stepped
                        // over, so the loop goes on with the next element.
                        if (!reader.ReadToDescendant("Rule"))
                        {
                            reader.Skip();
                            continue;
                        }

                        XmlSerializer serializer = new XmlSerializer(typeof(Rule));
                        // Comments between rules keep the loop going so the serializer can step
                        // past them. The loop ends at the closing Rules tag.
                        while ((reader.Name == "Rule" || reader.NodeType == XmlNodeType.Comment) &&
                            reader.NodeType != XmlNodeType.EndElement)
                        {
                            try
                            {
                                Rule rule = serializer.Deserialize(reader) as Rule;
                                if (rule != null)
                                {
                                    Rules.Add(rule);
                                }
                            }
                            catch (IncompatibleVersionException ex)
                            {
                                IPALogger.Instance.WriteEvent(LogFile.RecordType.Product, "Rule not loaded: " + ex.Message);
                                // A rule with an incompatible version is logged and skipped, and
                                // the remaining rules still load. The depth counter is incremented
                                // but never read.
                                HandleRuleException(reader);
                                ++depth;
                            }
                            catch (System.InvalidOperationException ex)
                            {
                                if (ex.InnerException is IncompatibleVersionException)
                                {
                                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Product, "Rule not loaded: " + ex.InnerException.Message);
                                }
                                else
                                {
                                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Product, "Rule not loaded: " + ex.Message);
                                }
                                HandleRuleException(reader);
                                ++depth;
                            }
                        }

                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            reader.ReadEndElement();
                        }
                        continue;

                    case XML_ELEMENT_VERSION:
                        try
                        {
                            Version = (uint)reader.ReadElementContentAsInt();
                        }
                        catch (IncompatibleVersionException ex)
                        {
                            IPALogger.Instance.WriteEvent(LogFile.RecordType.Product, "RuleStore not loaded: " + ex.Message);
                            throw;
                        }
                        continue;

                    default:
                        break;
                }

                // Move onto next element
                reader.ReadElementContentAsString();
            }

            reader.ReadEndElement();

        }

        /// <summary>
        /// Writes every public property that is not marked XmlIgnore and whose name matches an
        /// element tag, in reflection order. Only Rules and Version match.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            PropertyInfo[] properties = this.GetType().GetProperties();
            object[] ignored;

            foreach (PropertyInfo propInfo in properties)
            {
                ignored = propInfo.GetCustomAttributes(typeof(XmlIgnoreAttribute), true);
                if (ignored.Count() == 0)
                {
                    switch (propInfo.Name)
                    {
                        case XML_ELEMENT_RULES:
                            XmlSerializer serializer = new XmlSerializer(typeof(Rule));
                            writer.WriteStartElement(XML_ELEMENT_RULES);

                            foreach (Rule r in Rules)
                            {
                                serializer.Serialize(writer, r);
                            }
                            writer.WriteEndElement();
                            break;

                        case XML_ELEMENT_VERSION:
                            writer.WriteElementString(XML_ELEMENT_VERSION, Version.ToString());
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Moves to the next Rule sibling or the store root, then consumes an end tag to step past
        /// the bad rule. This relies on how the serializer leaves the reader after a failure.
        /// </summary>
        private void HandleRuleException(XmlReader reader)
        {
            while (reader.Name != "Rule" && reader.Name != XML_ROOT)
            {
                reader.ReadToNextSibling("Rule");
            }
            reader.ReadEndElement();
        }

        #endregion

        [XmlElement(XML_ELEMENT_VERSION)]
        public uint Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                // Any value other than SCHEMA_VERSION (2) throws, so a store file written with
                // another schema version is rejected on read.
                if (value != SCHEMA_VERSION)
                {
                    throw new IncompatibleVersionException(this.Version);
                }
            }
        }

        #region Update functions

        /// <summary>
        /// Apply a modification to the expressions in the rule store.
        /// </summary>
        /// <param name="args">The args for the update.</param>
        public void ApplyUpdate(WindowEventKey key, EventArgs args)
        {
            HashSet<Expression> expressions = GetExpressionsForKey(key);
            foreach (Expression expression in expressions)
            {
                expression.ApplyUpdate(key, args);
            }
        }
        #endregion

        #region Usage functions

        /// <summary>
        /// Load the usage counts for expressions in this rule store.
        /// This will clear any existing counts before proceeding.
        /// </summary>
        public void LoadUsageData(List<UsageRecord> usageRecords)
        {
            lock (UsageLock)
            {
                ClearUsageData();

                foreach (Rule rule in Rules)
                {
                    try
                    {
                        // Check for abort in between rules...
                        if (Rule.s_abortLoad)
                        {
                            ClearUsageData();
                            return;
                        }

                        // Subscribes only for this rule's load so its failures are forwarded to
                        // store listeners. The finally block unsubscribes even when the load
                        // throws.
                        rule.LoadUsageFailedEvent += OnLoadUsageFailed;

                        // reset any non-transient state objects
                        foreach (Expression expression in rule.Expressions)
                        {
                            expression.ResetNonTransientStates();
                        }

                        // UsageLoaded stays false if LoadUsageData throws, which marks the rule's
                        // counts as not loaded.
                        rule.Criteria.UsageLoaded = false;

                        // Only load the usage data records that apply to this rule
                        IEnumerable<UsageRecord> usedRecords = usageRecords.Where(rec => rec.RuleGuid == rule.GUID);
                        ((IUsageDataPersistence)rule).LoadUsageData(usedRecords);
                        rule.Criteria.UsageLoaded = true;
                    }
                    catch (Exception ex)
                    {
                        // A failure is reported, that rule's counts are cleared and loading
                        // continues with the next rule. One bad rule does not stop the others.
                        if (rule != null)
                        {
                            var args = new LoadUsageEventArgs { RuleGuid = rule.GUID,
                                                                Message = ex.Message , 
                                                                StackTrace = ex.StackTrace };

                            this.OnLoadUsageFailed(args);
                            ((IUsageDataPersistence)rule).ClearUsageData();
                            IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, String.Format("Rule {0} usage records failed to load from DB with the following exception: {1}.", rule.GUID, ex.Message));
                        }
                        else
                        {
                            IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, String.Format("The following exception occurred while loading usage data from the DB: {0}.", ex.Message));
                        }
                    }
                    finally
                    {
                        if (rule != null)
                        {
                            rule.LoadUsageFailedEvent -= OnLoadUsageFailed;
                        }
                    }
                }
            }
            IPALogger.Instance.WriteEvent(LogFile.RecordType.Trace, String.Format("{0} usage records were loaded from DB.", usageRecords.Count));

        }

        private void OnLoadUsageFailed(LoadUsageEventArgs loadUsageEventArgs)
        {
            LoadUsageHandler localHandler = LoadUsageFailedEvent;
            if (localHandler != null)
            {
                localHandler(loadUsageEventArgs);
            }
        }

        /// <summary>
        /// Gets uncommitted usage data from all expressions in this rule store
        /// and clears the current usage data. 
        /// </summary>
        public List<UsageRecord> GetUsageDataAndClear()
        {
            var usageRecords = new List<UsageRecord>();
            IEnumerable<UsageRecord> records;

            lock (UsageLock)
            {
                foreach (Rule rule in Rules)
                {
                    records = ((IUsageDataPersistence)rule).GetUsageData();
                    usageRecords.AddRange(records);
                }
                ClearUsageData();
            }
            IPALogger.Instance.WriteEvent(LogFile.RecordType.Trace, String.Format("{0} usage records were retrieved from all rules.", usageRecords.Count));
            return usageRecords;
        }

        /// <summary>
        /// Clear the usage data for expressions in this rule store.
        /// </summary>
        private void ClearUsageData()
        {
            foreach (Rule rule in Rules)
            {
                ((IUsageDataPersistence)rule).ClearUsageData();
            }
        }

        [XmlIgnore]
        private Object UsageLock
        {
            get { return m_usageLock; }
        }
        private Object m_usageLock = new Object();
        #endregion

        #region Search functions

        /// <summary>
        /// Gets all the expressions in all rules that are looking for the key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The list of expressions.</returns>
        private HashSet<Expression> GetExpressionsForKey(WindowEventKey key)
        {
            HashSet<Expression> expressions = new HashSet<Expression>();
            foreach (Rule rule in Rules)
            {
                if (rule.Enabled && !rule.IsExpired)
                {
                    var dict = rule.Criteria.WindowExpressions;
                    if (dict != null)
                    {
                        HashSet<Expression> directMatch = null;
                        if (dict.ContainsKey(key))
                        {
                            directMatch = dict[key];
                            expressions.UnionWith(directMatch);
                        }

                        // The first pattern entry for this rule whose event type matches the key
                        // adds that pattern's expressions. The ReferenceEquals check skips a set
                        // that was already merged by the direct lookup.
                        var single = WindowIdPatternList.FirstOrDefault(entry => entry.RuleIdentifier == rule.GUID && entry.IsExpressionTypeMatch(key));
                        // dict[single.Key] assumes the pattern key is still in the rule's
                        // criteria, which holds only while WindowIdPatternList is rebuilt after
                        // criteria change.
                        if (single != null && !ReferenceEquals(dict[single.Key], directMatch))
                        {
                            expressions.UnionWith(dict[single.Key]);
                        }
                    }
                }
            }
            return expressions;
        }

        #endregion

        /// <summary>
        /// For testing XmlSerializer only.
        /// This outputs the given Rule as a string.
        /// </summary>
        /// <param name="rule">The rule.</param>
        private void RuleToString(Rule rule)
        {
            XmlSerializer serializer = new XmlSerializer(rule.GetType());
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, rule);
            writer.ToString();
        }
    }
}
