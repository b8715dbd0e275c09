#region Using Directives
using System;
using System.Collections.Generic;
using System.Reflection;

using MelmeNex.Old.Interfaces;
#endregion

namespace MelmeNex.Old.Interfaces
{
	/// <summary>
	/// Implementation of an ActionService to handle RuleModification Actions
	/// </summary>
	public class RuleModificationService : ActionServiceBase, IActionService
	{
		private const string m_classification = "RuleModification";
		protected RuleStore m_ruleStore;

		/// <summary>
		/// Defines things we'll allow this action to modify.  Unauthorized
		/// modifications will not be allowed.
		/// </summary>
		private readonly List<string> m_whitelist = new List<string>() { "Enabled", "StartDate", "EndDate" };

		/// <summary>
		/// Dictionary maintaining the RuleMods indexed according to the GUID of rule that was modified.
		/// </summary>
		protected Dictionary<Guid, RuleMod> m_ruleMods = new Dictionary<Guid, RuleMod>();

		/// <summary>
		/// Dictionary maintaining the rules TO BE MODIFIED, indexed according to GUID.
		/// </summary>
		protected Dictionary<Guid, Rule> m_savedRules = new Dictionary<Guid, Rule>();

		/// <summary>
		/// Mod available before the rulestore existed.
		/// </summary>
		protected List<RuleMod> m_modQueue = new List<RuleMod>();

		/// <summary>
		/// Constructor.
		/// </summary>
		public RuleModificationService()
		{
			Classification = m_classification;
		}

		/// <summary>
		/// Property to set the mods on the rulestore when it is created.  This method provides
		/// a layer of indirection to insure that it is called after ReportFactory.ruleStore exists.
		/// </summary>
		public RuleStore RuleStore
		{
			get
			{
				return m_ruleStore;
			}
			set
			{
				// m_modQueue is the lock for both the queue and the store reference. ModifyRule
				// takes the same lock, so no mod can be queued while the queue is being drained.
				lock (m_modQueue)
				{
					m_ruleStore = value;

					// Queued mods are replayed in arrival order once a store is set.
					// OnServiceInitialized fires only when something was queued. Setting null
					// keeps the queue.
					if (m_ruleStore != null && m_modQueue.Count > 0)
					{
						foreach (RuleMod mod in m_modQueue)
						{
							ApplyRuleModification(mod);
						}

						m_modQueue.Clear();

						OnServiceInitialized();
					}
				}
			}
		}

        /// <summary>
        /// Applies whitelisted property changes to the matching rule in place. It saves a
        /// pre-change clone for reset and records the converted values it actually applied.
        /// </summary>
        private void ApplyRuleModification( RuleMod ruleMod )
        {
            Rule targetRuleCopy = null;
            Boolean rulemodded = false;
            RuleMod usedMod = new RuleMod();
            usedMod.TargetRuleGuid = ruleMod.TargetRuleGuid;

			// Find the correct rule

            foreach (Rule rule in RuleStore.Rules)
            {
                // With duplicate GUIDs, the last matching rule wins.
                if (rule.GUID == ruleMod.TargetRuleGuid)
                {
                    // This is the store's own instance, not a copy, so the edits below change the
                    // live rule.
                    targetRuleCopy = rule;
                }
            }

            //
            // Modify the Rule
            //
            if (targetRuleCopy != null)
            {
                // The snapshot is taken before any property changes. It is kept only if at least
                // one property is changed.
                Rule prevRule = (Rule)targetRuleCopy.Clone();
                System.Reflection.PropertyInfo propInfo = null;
                foreach (PropertyMod proMod in ruleMod.PropertyMods)
                {
                    // Only Enabled, StartDate and EndDate may change. Other names are skipped
                    // without error.
                    if (m_whitelist.Contains(proMod.PropertyName))
                    {
                        // A whitelisted name that Rule lacks yields null and is skipped.
                        propInfo = typeof(Rule).GetProperty(proMod.PropertyName);
                        if (propInfo != null)
                        {
							// Conversion errors propagate. Properties already set earlier in this
							// mod stay changed.
							object convertedValue = FilterPropertyValue(targetRuleCopy, propInfo, proMod.PropertyValue);
							propInfo.SetValue(targetRuleCopy, convertedValue, null);

                            PropertyMod modForUsedMod = new PropertyMod();
                            modForUsedMod.PropertyName = proMod.PropertyName;
                            // The record stores the converted value as text. A cleared date is
                            // stored as "null", which FilterPropertyValue reads back as null.
                            modForUsedMod.PropertyValue = (convertedValue == null) ? "null" : convertedValue.ToString();
                            usedMod.PropertyMods.Add(modForUsedMod);
                            RuleStore.SetWindowIDList();
                            rulemodded = true;
                        }
					}
                }

                if (rulemodded)
                {
                    // Only the first saved state is kept, so a reset returns the rule to how it
                    // was before any mod, not just the latest one.
                    if ( !m_savedRules.ContainsKey(targetRuleCopy.GUID) )
                    {
                        m_savedRules.Add(targetRuleCopy.GUID, prevRule);
                    }

                    // An earlier mod's properties that this mod does not change stay recorded.
                    RuleMod previousMod;
                    // Example: an earlier mod set Enabled and StartDate, and this one sets
                    // StartDate. The record then holds the new StartDate plus the old Enabled.
                    if (m_ruleMods.TryGetValue(ruleMod.TargetRuleGuid, out previousMod))
                    {
                        foreach (PropertyMod oldMod in previousMod.PropertyMods)
                        {
                            if (!usedMod.PropertyMods.Exists(p => p.PropertyName == oldMod.PropertyName))
                                usedMod.PropertyMods.Add(oldMod);
                        }
                    }

                    m_ruleMods[ruleMod.TargetRuleGuid] = usedMod;
                }
            }
        }

        /// <summary>
        /// Queues the mod until a store exists; otherwise it is applied at once. This uses the same
        /// lock as the RuleStore setter.
        /// </summary>
        protected void ModifyRule(RuleMod ruleMod)
        {
			lock (m_modQueue)
			{
				if (m_ruleStore == null)
				{
					m_modQueue.Add(ruleMod);
				}
				else
				{
					ApplyRuleModification(ruleMod);
				}
			}
		}

        /// <summary>
        /// Resets _all_ the rules.  All scopes.
        /// </summary>
        protected void ResetModifiedRules()
        {
            // When nothing was modified, both Update and the restore are skipped.
            if (m_ruleMods.Count == 0)
            {
                return;
            }

            Update();

            //
            // Iterate through the rule store's rules and restore them
            // if they have been modified:
            //
            for (int i = 0; i < RuleStore.Rules.Count; i++)
            {
                // The live entry is replaced by the saved clone, so the restored object is a
                // different instance from the one that was edited.
                if (m_savedRules.ContainsKey(RuleStore.Rules[i].GUID))
                {
                    // Found a rule that's been modified.  Restore it:
                    RuleStore.Rules[i] = m_savedRules[RuleStore.Rules[i].GUID];
                }
            }

            m_savedRules.Clear();

            // All modified rules are restored.  Empty the table.
            m_ruleMods.Clear();
        }

        /// <summary>
        /// Looks at the suggested target property type then de-serializes the 
        /// content into the proper type.
        /// </summary>
        /// <param name="targetRule">Rule the property belongs to, used to get StartDate when we need to set the EndDate.</param>
        /// <param name="propertyInfo">Property to be filtered</param>
        /// <param name="unfilteredContent">Unfiltered content string</param>
        /// <returns>Property content, converted.</returns>
        protected object FilterPropertyValue(Rule targetRule, PropertyInfo propertyInfo, string unfilteredContent)
        {
            object transformedValue = null;

            // Date text accepts "now" or "null" in any case, "+n" days, or anything DateTime.Parse
            // reads in the current culture.
            if (propertyInfo.Name == "StartDate")
            {
                if (unfilteredContent.ToLower() == "now")
                {
                    transformedValue = DateTime.Now;
                }
                else if (unfilteredContent.ToLower() == "null")
                {
                    transformedValue = null;
                }
                else if (unfilteredContent.Substring(0, 1) == "+")
                {
                    // Example: "+2.5" gives the current time plus 2.5 days. Text after the "+"
                    // must parse as a double.
                    double relativeDays = Double.Parse(unfilteredContent.ToString().Substring(1));
                    DateTime rightNow = DateTime.Now;
                    transformedValue = rightNow.AddDays(relativeDays);
                }
                else
                {
                    transformedValue = DateTime.Parse(unfilteredContent);
                }
            }
            else if (propertyInfo.Name == "EndDate")
            {
                if (unfilteredContent.ToLower() == "now")
                {
                    transformedValue = DateTime.Now;
                }
                else if (unfilteredContent.ToLower() == "null")
                {
                    transformedValue = null;
                }
                else if (unfilteredContent.Substring(0, 1) == "+")
                {
                    // If someone has already set the endDate to +n, use its start date as the base
                    double relativeDays = Double.Parse(unfilteredContent.ToString().Substring(1));
                    // "+7" gives the rule's StartDate plus 7 days, falling back to now when
                    // StartDate is null. Mods apply in list order, so a StartDate earlier in the
                    // same mod is used here.
                    transformedValue = (targetRule.StartDate ?? DateTime.Now).AddDays(relativeDays);
                }
                else
                {
                    transformedValue = DateTime.Parse(unfilteredContent);
                }
            }
            else
            {
                // Non-date whitelisted properties such as Enabled go through Convert.ChangeType.
                // For a bool, "true" or "false" in any case works.
                transformedValue = Convert.ChangeType(unfilteredContent, propertyInfo.PropertyType);
            }

            return transformedValue;
        }

        protected virtual void Update() {}

		protected override void ExecuteActionInternal(object sender, ActionDataContainer dataContainer)
		{
			// Data that is not a RuleModificationAction leaves Result unchanged.
			RuleModificationAction rma = dataContainer.ActionData as RuleModificationAction;

			if(rma != null)
			{
				ModifyRule(rma.RuleMod);
				dataContainer.Result = ActionResult.Passed;
			}
		}

		/// <summary>
		/// Processes the ActionData.
		/// </summary>
		/// <param name="actionData">Data used to pass to the rule modification engine.</param>
		public override IActionData PrepareActionData(object actionData)
		{
			RuleModificationAction retValue = null;

			if (actionData is string)
			{
				// A string is parsed as XML. Any other object must already be a
				// RuleModificationAction.
				retValue = (RuleModificationAction)DeserializeActionData(actionData as string, typeof(RuleModificationAction));
			}
			else
			{
				retValue = actionData as RuleModificationAction;
			}

			if (retValue == null)
			{
				string ERROR_MSG = "actionData parameter should be a valid RuleModActionData object";
				throw new ArgumentException(ERROR_MSG);
			}

			return retValue;
		}

		/// <summary>
		/// Hook called after queued mods are replayed when a store is set.
		/// </summary>
		protected virtual void OnServiceInitialized()
		{
		}

    }
}
