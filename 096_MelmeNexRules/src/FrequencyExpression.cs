/*
 * Yields true once at least Frequency minutes have passed since the time stored for this rule and
 * key in rule persistence. ApplyUpdate recomputes a cached flag and re-evaluates the root, while
 * Evaluate only reports that flag. FinalizeSettingState saves a new timestamp when the flag was
 * true and the response was not aborted, which restarts the interval.
 */
using System;
using MelmeNex.Core;

namespace MelmeNex.Rules
{
    /// <summary>
    /// Frequency
    /// </summary>
    [Serializable]
    public class FrequencyExpression : Expression
    {
        /// <summary>
        /// Cached result of the last ApplyUpdate; false until the first update.
        /// </summary>
        private bool m_value;


        #region Expression overrides
        /// <summary>
        /// Version
        /// </summary>
        public override uint Version { get; set; }

        /// <summary>
        /// ValueType
        /// </summary>
        internal override Type ValueType
        {
            get
            {
                return typeof(bool);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Frequency
        /// </summary>
        public int Frequency { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// constructor
        /// </summary>
        public FrequencyExpression()
        {
        }
        #endregion


        #region Methods

        internal override Object Evaluate(BaseRuleEventArg args)
        {
            OnEvaluated(m_value, args);
            return m_value;
        }


        internal override void ApplyUpdate(WindowEventKey key, EventArgs e)
        {
            // Cleared before the test so an earlier true result cannot carry over.
            m_value = false;
            if (frequencyExpired())
            {
                m_value = true;
            }

            EvaluateRoot(e as BaseRuleEventArg);
        }


        private bool frequencyExpired()
        {
            FrequencyRecord record = Root.RuleStateContext.RulePersistenceEvents.CallGetFrequency(Root.RuleStateContext.OwningRule.GUID, Key);
            DateTime prevDate;

            // With no stored record the current time is saved and used, so the span is near zero
            // and the first check is true only when Frequency is zero or negative.
            if (record == null)
            {
                prevDate = DateTime.Now;
                FrequencyRecord newRecord = new FrequencyRecord(Root.RuleStateContext.OwningRule.GUID, Key, prevDate);
                Root.RuleStateContext.RulePersistenceEvents.CallSaveFrequency(newRecord);
            }
            else
            {
                prevDate = record.Timestamp;
            }

            TimeSpan span = DateTime.Now.Subtract(prevDate);

            // For example, with Frequency 30 and a stored time of 10:00, a check at 10:45 gives 45
            // minutes and true, while one at 10:20 gives 20 and false.
            if (span.TotalMinutes >= this.Frequency)
            {
                return true;
            }

            return false;
        }

        internal override void FinalizeSettingState(RuleExecutionState execState)
        {
            // Tests the ResponseAborted bit alone, so other bits set in the state do not matter.
            bool responseAborted = (execState & RuleExecutionState.ResponseAborted) == RuleExecutionState.ResponseAborted;

            if (!responseAborted && m_value == true)
            {
                // Unless the response was aborted, record the time this link
                // evaluated to true.
                FrequencyRecord newRecord = new FrequencyRecord(Root.RuleStateContext.OwningRule.GUID, this.Key, DateTime.Now);
                Root.RuleStateContext.RulePersistenceEvents.CallSaveFrequency(newRecord);
            }
        }
        #endregion
    }
}
