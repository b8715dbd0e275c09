#region Using Directives

using MelmeNex.Shared.Logging;
using MelmeNex.Core;
using MelmeNex.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;



using MelmeNex.Shared.Configuration;

#endregion Using Directives

namespace MelmeNex.Rules
{
    /// <summary>
    /// Allows a rule's properties to be modified prior to evaluation.
    /// Primarily used to disable a rule prior to evaluation, but other
    /// uses are possible.
    /// </summary>
    public class RuleModificationService : ActionServiceBase
    {
        /// <summary>
        /// Constructor classification of the app key store based on ActionServiceBase classification identifier
        /// </summary>
        public const string CLASSIFICATION = "RuleModification";

        /// <summary>
        /// IRuleModificationPersistenceAdapter instance
        /// </summary>
        [Import(typeof(IRuleModificationPersistenceAdapter))]
        private IRuleModificationPersistenceAdapter m_persistenceAdapter = null;

        /// <summary>
        /// Database adapter used to connect to app key store database
        /// </summary>
        private ISQLDataAccess m_dbAdapter = null;

        /// <summary>
        /// Rule Engine rule store reference
        /// </summary>
        private RuleStore m_ruleStore;

        /// <summary>
        /// The rule store instance this service should modify.  These are held in memory while
        /// Rule Store instances don't match but are pending so they can be reapplied if needed.
        /// </summary>
        public RuleStore WorkRuleStore
        {
            get { return m_ruleStore; }
            set { m_ruleStore = value; }
        }


        /// <summary>
        /// The list of modifiable properties for rules.
        /// </summary>
        private readonly List<string> m_whitelist = new List<string> { "Enabled", "StartDate", "EndDate" };

        /// <summary>
        /// The rule mods in effect.
        /// </summary>
        private Dictionary<Guid, RuleMod> m_ruleMods = new Dictionary<Guid, RuleMod>();

        /// <summary>
        /// The saved version of the rule prior to modification.
        /// </summary>
        private Dictionary<Guid, Rule> m_savedRules = new Dictionary<Guid, Rule>();

        /// <summary>
        /// Queue to hold mods we need to apply but don't have a work rule store for yet.
        /// These will be re-applied on a rule store refresh.
        /// </summary>
        private List<RuleMod> m_modQueue = new List<RuleMod>();

        /// <summary>
        /// Extended constructor
        /// </summary>
        public RuleModificationService()
            : base()
        {
            // Sets the key the base service is classified under; the same constant names the
            // stored row in ApplyModsFromDB and PushModsToDB.
            Classification = CLASSIFICATION;

            // A failure to get the default data adapter is only traced, so construction still
            // succeeds and the persistence adapter later receives a null DatabaseAdapter.
            try
            {
                m_dbAdapter = DefaultDataProvider.DataAdapter;
            }
            catch (Exception ex)
            {
                AdvisorTraceSource.Instance.TraceDebug("Rule Modification Service unable to set data adapter because of the following excetion: " + ex.Message);
            }
        }


        /// <summary>
        /// Tells the composition engine where our rule modification persistence adapter can reside.  Default is MelmeNex.Data.dll.
        /// </summary>
        /// <returns>file info list</returns>
        protected override FileInfo[] GetAssemblyExtensions()
        {
            List<FileInfo> fileInfoList = new List<FileInfo>();
            AssemblySetting rmPersistenceSetting = AdvisorSystem.Instance.Configuration.GetConfigSetting("System", "RuleModificationPersistence") as AssemblySetting;
            // in case config missing for rule modification persistence adapter, use advisor db adapter
            AssemblySetting advisorDbSetting = AdvisorSystem.Instance.Configuration.GetConfigSetting("System", "DatabaseAdapter") as AssemblySetting;

            // Both settings must be present to use configured assemblies; if either is missing,
            // only the default data assembly is offered to composition.
            if ((rmPersistenceSetting == null) || (advisorDbSetting == null))
            {
                fileInfoList.Add(AddAssembly(null, null, true));
            }
            else
            {
                // rule modification persistence adapter
                string assemblyDirectory = rmPersistenceSetting.AssemblyPath;
                string providerName = rmPersistenceSetting.AssemblyName;
                // The configured persistence adapter assembly is composed first, then the database
                // adapter assembly.
                fileInfoList.Add(AddAssembly(assemblyDirectory, providerName, false));

                // advisor db adapter
                assemblyDirectory = advisorDbSetting.AssemblyPath;
                providerName = advisorDbSetting.AssemblyName;
                fileInfoList.Add(AddAssembly(assemblyDirectory, providerName, false));
            }

            return fileInfoList.ToArray();
        }

        /// <summary>
        /// Add file info with passed in assembly path and provider name
        /// </summary>
        /// <param name="directory">assembly directory</param>
        /// <param name="providerName">assembly file name with extension</param>
        /// <param name="useDefault">use default assembly</param>
        /// <returns>file info</returns>
        private static FileInfo AddAssembly(string directory, string providerName, bool useDefault)
        {
            string filePath = String.Empty;
            string assemblyName = "MelmeNex.Data.dll";

            // An empty configured directory falls back to the folder of the executing assembly,
            // and so does the default case.
            if (useDefault || String.IsNullOrEmpty(directory))
            {
                string assemblyLocation = Assembly.GetExecutingAssembly().Location;
                directory = Path.GetDirectoryName(assemblyLocation);
            }

            if (useDefault)
            {
                providerName = assemblyName;
                filePath = Path.Combine(directory, assemblyName);
            }
            else
            {
                // GetFullPath resolves a relative configured directory against the process working
                // directory, not the assembly folder.
                filePath = Path.Combine(Path.GetFullPath(directory), providerName);
            }

            return new FileInfo(filePath);
        }

        /// <summary>
        /// Hookup our RuleModificationPersistenceAdapter.
        /// </summary>
        protected override void PostComposeExtensions()
        {
            if (m_persistenceAdapter != null)
            {
                AdvisorTraceSource.Instance.TraceInfo("Found persistence adapter.");
                AdvisorTraceSource.Instance.TraceDebug(m_persistenceAdapter.GetType().Name + " loaded");
                // Hands the adapter obtained in the constructor to the imported persistence
                // adapter; this must run after composition, because m_persistenceAdapter is only
                // set by the Import.
                m_persistenceAdapter.DatabaseAdapter = m_dbAdapter;
                // Throws if m_dbAdapter was null, since the type name is read from the adapter
                // that was just assigned.
                AdvisorTraceSource.Instance.TraceDebug(m_persistenceAdapter.DatabaseAdapter.GetType().Name + " loaded");
            }
            else
                AdvisorTraceSource.Instance.TraceError("No persistence adapters found for RuleModificationPersistenceAdapter.");
        }

        /// <summary>
        /// Execute the rule modification.
        /// To function correctly PushModsToDB must be called after this function to save the rule modification.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="dataContainer">data container</param>
        protected override void ExecuteActionInternal(object sender, ActionDataContainer dataContainer)
        {
            if (dataContainer.ActionData is RuleModificationAction)
            {
                var ruleModAction = dataContainer.ActionData as RuleModificationAction;

                // Unpack rule modifications into rule modification action in case they were stored directly into the action container
                foreach (var ruleMod in ruleModAction.RuleMod.PropertyMods)
                {
                    // The cast to string throws if the variable holds a non-string value.
                    if (!String.IsNullOrEmpty(ruleMod.PropertyVariable) && dataContainer.ExpressionVariables.ContainsKey(ruleMod.PropertyVariable))
                        ruleMod.PropertyValue = (string)dataContainer.ExpressionVariables[ruleMod.PropertyVariable].Value;
                }

                // Determine if rule mod should be executed
                bool execute = true;
                // With no flag variable, or a flag variable absent from the container, the mod
                // always runs; a present flag that is not "True" or "False" makes bool.Parse
                // throw.
                if (!String.IsNullOrEmpty(ruleModAction.ConditionalExecutionFlagVariableName) && dataContainer.ExpressionVariables.ContainsKey(ruleModAction.ConditionalExecutionFlagVariableName))
                    execute = bool.Parse(dataContainer.ExpressionVariables[ruleModAction.ConditionalExecutionFlagVariableName].Value.ToString());

                if (execute)
                {
                    // When no work rule store is set, the mod is queued and ModifyRule returns
                    // false, so window IDs are not initialized here.
                    var updated = ModifyRule(ruleModAction.RuleMod);

                    // if the rule mod was applied, initialize rule mod WindowID for rule store immediately
                    if (updated)
                    {
                        WorkRuleStore.InitializeAllWindowIDLists();
                    }

                    // Success is reported even when the mod was queued or matched no rule.
                    dataContainer.Result = ActionResult.Success;
                }
                else
                {
                    dataContainer.Result = ActionResult.Failure;
                }
            }
        }

        /// <summary>
        /// Convert serialized actionData to RuleModificationAction for use by rule engine.
        /// </summary>
        /// <param name="actionData">rule action data</param>
        /// <returns>rule action data</returns>
        /// <exception cref="System.ArgumentException">Thrown if actionData isnot a valid RuleModAction data object.</exception>
        public override IServiceData PrepareActionData(object actionData)
        {
            RuleModificationAction newActionData = null;

            // A string is treated as serialized XML; any other object must already be a
            // RuleModificationAction, otherwise the check below rejects it.
            if (actionData is string)
            {
                newActionData = (RuleModificationAction)DeserializeActionData(actionData as string, typeof(RuleModificationAction));
            }
            else
            {
                newActionData = actionData as RuleModificationAction;
            }

            if (newActionData == null)
            {
                string s = "actionData parameter should be a valid RuleModActionData object";
                throw new ArgumentException(s);
            }

            return newActionData;
        }

        /// <summary>
        /// Set the rule store instance this service should modify.  These are held in memory while
        /// Rule Store instances don't match but are pending so they can be reapplied if needed.
        /// </summary>
        public bool SetRuleStoreAndApplyMods(RuleStore ruleStore)
        {
            bool ruleStoreModsApplied = false;

            // Clear current store even if the new one is null.
            WorkRuleStore = null;

            if (ruleStore != null)
            {
                // Holds the same lock as ModifyRule, so a mod cannot be queued between setting the
                // store and draining the queue.
                lock (m_modQueue)
                {
                    WorkRuleStore = ruleStore;

                    if (m_modQueue.Count > 0)
                    {
                        ruleStoreModsApplied = true;
                        foreach (RuleMod qdMod in m_modQueue)
                        {
                            // ApplyRuleModificationToRuleStore is called first so that the
                            // short-circuiting OR never skips it.
                            ruleStoreModsApplied = ApplyRuleModificationToRuleStore(qdMod) || ruleStoreModsApplied;
                        }
                        
                        // if the rule mod was applied, intialize rule mod window ID list for current rule store
                        if (ruleStoreModsApplied)
                            WorkRuleStore.InitializeAllWindowIDLists();

                        // if the rule mod was applied or not, clear the queue
                        m_modQueue.Clear();
                    }
                }
            }

            return ruleStoreModsApplied;
        }

        /// <summary>
        /// Helper function that applies the modification to the current rule store instance.
        /// </summary>
        /// <param name="ruleMod">model to apply to the work rule store</param>
        /// <returns>True if a change was made</returns>
        private bool ApplyRuleModificationToRuleStore(RuleMod ruleMod)
        {
            bool ruleStoreModsApplied = false;
            // Without a store nothing is applied; the caller is responsible for queueing the mod.
            if (WorkRuleStore == null) {
                return ruleStoreModsApplied;
            }

            // Find the rule that needs to be Modified
            Rule ruleToBeModified = null;
            // Records only the properties actually set, with their converted values, so the saved
            // form reflects what took effect.
            RuleMod actualRuleModApplied = new RuleMod();
            actualRuleModApplied.TargetRuleGuid = ruleMod.TargetRuleGuid;

            foreach (Rule rule in WorkRuleStore.Rules)
            {
                if (rule.GUID == ruleMod.TargetRuleGuid)
                {
                    ruleToBeModified = rule;
                    break;
                }
            }

            if (ruleToBeModified != null)
            {
                // Preserve copy of original rule
                Rule preservedRule = (Rule)ruleToBeModified.Clone();

                // Make modifications
                PropertyInfo propertyInfo = null;
                foreach (var propertyMod in ruleMod.PropertyMods)
                {
                    // Only modify properties in whitelist
                    if (!m_whitelist.Contains(propertyMod.PropertyName))
                    {
                        continue;
                    }

                    propertyInfo = typeof(Rule).GetProperty(propertyMod.PropertyName);
                    if (propertyInfo != null)
                    {
                        // Conversion errors, such as an unparsable date, propagate out and stop
                        // the remaining property mods of this RuleMod.
                        object convertedVal = FilterPropertyValue(ruleToBeModified, propertyInfo, propertyMod.PropertyValue);

                        propertyInfo.SetValue(ruleToBeModified, convertedVal, null);

                        // track the modded property for reset
                        var propMod = new PropertyMod();
                        propMod.PropertyName = propertyMod.PropertyName;
                        // Null is stored as the text "null", which FilterPropertyValue turns back
                        // into null for the date properties when the mods are reloaded.
                        propMod.PropertyValue = convertedVal == null ? "null" : convertedVal.ToString();

                        actualRuleModApplied.PropertyMods.Add( propMod );

                        ruleStoreModsApplied = true;
                    }
                }

                if (ruleStoreModsApplied)
                {
                    // Keep track of the old rule and what modifications were applied to it 
                    if (!m_savedRules.ContainsKey(ruleToBeModified.GUID))
                    {
                        m_savedRules.Add(ruleToBeModified.GUID, preservedRule);
                    }
                    // A later mod for the same rule keeps the earlier record's properties it does
                    // not change, so all properties in effect are persisted.
                    RuleMod previousMod;
                    if (m_ruleMods.TryGetValue(ruleMod.TargetRuleGuid, out previousMod))
                    {
                        RuleMod mergedMod = new RuleMod();
                        mergedMod.TargetRuleGuid = ruleMod.TargetRuleGuid;
                        foreach (var oldMod in previousMod.PropertyMods)
                        {
                            if (!actualRuleModApplied.PropertyMods.Any(p => p.PropertyName == oldMod.PropertyName))
                                mergedMod.PropertyMods.Add(oldMod);
                        }
                        foreach (var newMod in actualRuleModApplied.PropertyMods)
                            mergedMod.PropertyMods.Add(newMod);
                        actualRuleModApplied = mergedMod;
                    }
                    m_ruleMods[ruleMod.TargetRuleGuid] = actualRuleModApplied;
                }
                else
                {
                    AdvisorTraceSource.Instance.TraceInfo(String.Format("Rule modification for rule {0} was not applied.", ruleMod.TargetRuleGuid.ToString()));
                }
            }

            return ruleStoreModsApplied;
        }

        /// <summary>
        /// Function that does the work of the modification of the rule.
        /// </summary>
        /// <param name="ruleMod">the object that stores all the Rule Modifications to be performed in the Service</param>
        private bool ModifyRule(RuleMod ruleMod)
        {
            bool ruleStoreModsApplied = false;
            lock (m_modQueue)
            {
                // Checking the store under the lock keeps it consistent with
                // SetRuleStoreAndApplyMods draining the queue.
                if (WorkRuleStore == null)
                {
                    // If no work rule store is set yet, we need to reapply the mods later.
                    m_modQueue.Add(ruleMod);
                }
                else
                {
                    ruleStoreModsApplied = ApplyRuleModificationToRuleStore(ruleMod);
                }
            }

            return ruleStoreModsApplied;
        }

        /// <summary>
        /// Resets the rules in the rule store back to their orginal values.
        /// </summary>
        private void ResetModifiedRules()
        {
            // If no mods were recorded there is nothing to reset, and the saved rules are left as
            // they are.
            if (m_ruleMods.Count == 0)
                return;

            if (WorkRuleStore != null)
            {
                for (int i = 0; i < WorkRuleStore.Rules.Count; i++)
                {
                    if (m_savedRules.ContainsKey(WorkRuleStore.Rules[i].GUID))
                    {
                        // Puts the preserved clone back into the store, replacing the modified
                        // rule object in place.
                        WorkRuleStore.Rules[i] = m_savedRules[WorkRuleStore.Rules[i].GUID];
                    }
                }
            }

            // Both maps are cleared even when no store is set, so those saved originals are lost.
            m_savedRules.Clear();
            m_ruleMods.Clear();
        }

        /// <summary>
        /// Filters a string into an appropriate Rule property.
        /// </summary>
        /// <param name="targetRule">the rule</param>
        /// <param name="propertyInfo">target object property info</param>
        /// <param name="unfilteredContent">string to be converted</param>
        /// <returns>object of the converted content</returns>
        private object FilterPropertyValue(Rule targetRule, PropertyInfo propertyInfo, string unfilteredContent)
        {
            object result = null;

            if (propertyInfo.Name == "StartDate")
            {
                // "now" and "null" are matched without regard to case; an empty string makes
                // Substring throw.
                if (unfilteredContent.ToLower() == "now")
                {
                    result = DateTime.Now;
                }
                else if (unfilteredContent.ToLower() == "null")
                {
                    result = null;
                }
                else if (unfilteredContent.Substring(0, 1) == "+")
                {
                    // "+N" is a day offset from the current time; for example, "+1.5" gives now
                    // plus 36 hours.
                    double numberOfDays = double.Parse(unfilteredContent.ToString().Substring(1));
                    DateTime curTime = DateTime.Now;
                    result = curTime.AddDays(numberOfDays);
                }
                else
                {
                    result = DateTime.Parse(unfilteredContent);
                }
            }
            else if (propertyInfo.Name == "EndDate")
            {
                if (unfilteredContent.ToLower() == "now")
                {
                    result = DateTime.Now;
                }
                else if (unfilteredContent.ToLower() == "null")
                {
                    result = null;
                }
                else if (unfilteredContent.Substring(0, 1) == "+")
                {
                    double numberOfDays = double.Parse(unfilteredContent.ToString().Substring(1));
                    // For EndDate, "+N" counts from the rule's StartDate, not from now; a null
                    // StartDate counts from now. For example, a StartDate of the 1st plus "+10"
                    // gives the 11th.
                    result = (targetRule.StartDate ?? DateTime.Now).AddDays(numberOfDays);
                }
                else
                {
                    result = DateTime.Parse(unfilteredContent);
                }
            }
            else
            {
                // Used for Enabled; Convert.ChangeType parses "True" or "False" and throws on
                // other text.
                result = Convert.ChangeType(unfilteredContent, propertyInfo.PropertyType);
            }

            return result;
        }

        /// <summary>
        /// Applies the modifications retrieved from the database.
        /// </summary>
        public void ApplyModsFromDB()
        {
            if (m_persistenceAdapter != null)
            {
                AdvisorTraceSource.Instance.TraceInfo("Getting rule modifications from database...");
                // The first two entries of the current context are the context and the user id,
                // the same pair PushModsToDB writes under.
                ContextKeyValueData data = m_persistenceAdapter.Read(AdvisorSystem.Instance.Configuration.GetCurrentContext()[0], AdvisorSystem.Instance.Configuration.GetCurrentContext()[1], RuleModificationService.CLASSIFICATION);

                if (data != null)
                {
                    if (!String.IsNullOrEmpty(data.TextValue))
                    {
                        List<RuleMod> ruleMods = new List<RuleMod>();

                        XmlSerializer ser = new XmlSerializer(typeof(List<RuleMod>));
                        byte[] xmlAsBytes = Convert.FromBase64String(data.TextValue);
                        // The stored XML is encoded as ASCII, mirroring PushModsToDB; any
                        // non-ASCII characters would be lost in the round trip.
                        string xmlAsString = System.Text.Encoding.ASCII.GetString(xmlAsBytes);
                        using (TextReader tr = new StringReader(xmlAsString))
                        using (XmlReader xr = XmlReader.Create(tr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                        {
                            ruleMods = (List<RuleMod>)ser.Deserialize(xr);
                        }

                        if (ruleMods != null)
                        {
                            AdvisorTraceSource.Instance.TraceInfo(String.Format("Applying {0} rule modification(s)...", ruleMods.Count));
                            // Apply all modifications
                            bool updated = false;
                            foreach (RuleMod ruleMod in ruleMods)
                            {
                                // ModifyRule is called first so that every mod is applied or
                                // queued regardless of the earlier results.
                                updated = ModifyRule(ruleMod) || updated;
                            }

                            if (updated)
                            {
                                // updated is true only when a work rule store was set, so the
                                // store is non-null here.
                                WorkRuleStore.InitializeAllWindowIDLists();
                            }
                        }
                    }
                }
                else
                {
                    AdvisorTraceSource.Instance.TraceInfo("No rule modifications in database.");
                }
            }
            else
            {
                AdvisorTraceSource.Instance.TraceError("No rule modification persistence adapter loaded - rule mods will not be applied from database.");
            }
        }

        /// <summary>
        /// Saves any changes to rules to the database.
        /// </summary>
        public void PushModsToDB()
        {
            if (m_persistenceAdapter != null)
            {
                AdvisorTraceSource.Instance.TraceInfo("Saving rule modifications to database...");

                XmlSerializer ser = new XmlSerializer(typeof(List<RuleMod>));
                using (StringWriter sw = new StringWriter())
                {
                    try
                    {
                        // Writes every rule mod currently in effect, replacing whatever was stored
                        // for this context and user.
                        ser.Serialize(sw, m_ruleMods.Values.ToList<RuleMod>());
                        string xmlAsString = sw.ToString();
                        byte[] xmlAsBytes = System.Text.Encoding.ASCII.GetBytes(xmlAsString);
                        string xmlAsBase64 = Convert.ToBase64String(xmlAsBytes);

                        ContextKeyValueData data = new ContextKeyValueData();
                        data.Context = AdvisorSystem.Instance.Configuration.GetCurrentContext()[0];
                        data.UserId = AdvisorSystem.Instance.Configuration.GetCurrentContext()[1];
                        data.KeyName = RuleModificationService.CLASSIFICATION;
                        data.TextValue = xmlAsBase64;
                        m_persistenceAdapter.Write(data);

                    }
                    catch (Exception e)
                    {
                        // Serialization or write failures are only traced; the mods stay in
                        // memory.
                        AdvisorTraceSource.Instance.TraceError("RuleModService: Failed to persist rule mods, exception: " + e.Message);
                    }
                }
            }
            else
            {
                AdvisorTraceSource.Instance.TraceError("No rule modification persistence adapter loaded - rule mods will not be persisted.");
            }
        }
    }
}
