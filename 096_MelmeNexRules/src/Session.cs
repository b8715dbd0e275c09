using System.Collections.Generic;
using System;
using MelmeNex.Shared.Logging;
using System.Xml.Serialization;
using MelmeNex.Core;

namespace MelmeNex.Rules
{
    /// <summary>
    /// A Session expression allows you to define groups of criteria that must be met using the same context throughout,
    /// rather than relying on each link's individual context.
    /// <para>The state criteria define the conditions that, when evaluated to TRUE, will start or continue the session.</para>
    /// <para>The reset criteria define the conditions that, when evaluated to TRUE, will end the session and cause it to reset its evaluated state.</para>
    /// </summary>
    [Serializable]
    public class Session : Expression
    {
        #region Members
        /// <summary>
        /// A sentinel for m_cachedMatches meaning the matches have not been counted since the last
        /// state change.
        /// </summary>
        public const int THRESHOLD_INDEX = -1;

        /// <summary> A completely undefined session MUST have one, and only one, criteria expression. </summary>
        protected Expression m_stateCriteria;

        /// <summary> The root criteria that determines if the session should be over and evaluation state reset. </summary>
        protected Expression m_resetCriteria;

        /// <summary> The root criteria that determines if the session threshold is met; only evaluated if another is not MET </summary>
        protected Expression m_comparisonCriteria;

        /// <summary> Returns true if Threshold for comparison criteria has been met </summary>
        protected bool m_isThresholdMet;

        /// <summary> Returns true if state is fully met </summary>
        protected bool m_isStateChanged;

        /// <summary> Evaluation contexts recorded each time the state criteria is evaluated, newest first </summary>
        protected LinkedList<EvaluationContext> m_contextHistory = new LinkedList<EvaluationContext>();

        /// <summary> cachedMatches of comparisons for Session </summary>
        protected int m_cachedMatches = THRESHOLD_INDEX;

        /// <summary> static of the valueType </summary>
        protected static Type ms_valueType = typeof(Boolean);
        #endregion

        #region Constructors

        public Session()
        {
        }
        #endregion Constructors

        #region Properties
        #region Expression Properties 

        /// <summary> Version </summary>
        public override uint Version { get; set; }

        /// <summary> The ValueType of this expression </summary>
        internal override Type ValueType
        { 
            get { return ms_valueType; } 
        }
        #endregion

        #region Session Properties

        /// <summary> Gets/Sets the state criteria for this session expression. </summary>
        public Expression StateCriteria
        {
            get { return m_stateCriteria; }  
            set 
            {
                // A null value clears the criteria; any other value must be of Boolean type. The
                // same holds for the other two criteria setters.
                if (m_stateCriteria != value && (null == value || value.ValueType == Expression.ms_boolType))
                {
                    m_stateCriteria = value;

                    if (m_stateCriteria != null)
                    {
                        m_stateCriteria.Parent = this;
                        m_stateCriteria.IsVirtualRoot = true;
                        // Each assignment of a new expression adds a handler. Replaced criteria
                        // objects keep their handler attached to this session.
                        m_stateCriteria.Evaluated += new EventHandler<EvaluatedEventArgs>(StateCriteriaEvaluated);
                        // Each setter rebuilds the merged window map so window events reach every
                        // criteria tree that is assigned.
                        WindowExpressions = MergeWindowExpressions();
                    }
                }
                else
                {
                    AdvisorTraceSource.Instance.TraceWarning("Session could not set the StateCriteria.  Is it Boolean Type?");
                }
            }
        }

        /// <summary> Gets/Sets the reset criteria for this session expression. </summary>
        public Expression ResetCriteria
        { 
            get { return m_resetCriteria; } 
            set 
            { 
                if (m_resetCriteria != value && (null == value || value.ValueType == Expression.ms_boolType))
                {
                    m_resetCriteria = value;

                    if (m_resetCriteria != null)
                    {
                        m_resetCriteria.Parent = this;
                        m_resetCriteria.IsVirtualRoot = true;
                        m_resetCriteria.Evaluated += new EventHandler<EvaluatedEventArgs>(ResetCriteriaEvaluated);
                        WindowExpressions = MergeWindowExpressions();
                    }
                }
                else
                {
                    AdvisorTraceSource.Instance.TraceWarning("Session could not set the ResetCriteria.  Is it Boolean Type?");
                }
            }
        }

        /// <summary> Gets/Sets the Comparison criteria for this session expression. </summary>
        public Expression ComparisonCriteria
        {
            get {return  m_comparisonCriteria; } 
            set 
            { 
                // This compares against m_stateCriteria, not m_comparisonCriteria. No Evaluated
                // handler is attached here, because comparison criteria are evaluated directly by
                // EvaluateComparisonCriteria.
                if (m_stateCriteria != value && (null == value || value.ValueType == Expression.ms_boolType))
                {
                    m_comparisonCriteria = value;

                    if (m_comparisonCriteria != null)
                    {
                        m_comparisonCriteria.Parent = this;
                        m_comparisonCriteria.IsVirtualRoot = true;
                        WindowExpressions = MergeWindowExpressions();
                    }
                }
                else
                {
                    AdvisorTraceSource.Instance.TraceWarning("Session could not set the ComparisonCriteria.  Is it Boolean Type?");
                }
            }
        }

        /// <summary> Gets/Sets how many evaluations to count towards the session; null is all </summary> 
        public uint? NumberOfEvaluationsToQueryAgainst { get; set; }

        /// <summary> The minimum number of evaluated statements in satisfaction of when this link is satisfied </summary>
        public uint Threshold { get; set; }

        /// <summary> Determines the definition of satisfying the Analysis Rule, in conjunction with the threshold. </summary>
        public ThresholdOperator Operator { get; set; }

        /// <summary> Must each event be contiguous for the session to persist. </summary>
        public Boolean IsContiguous { get; set; }

        /// <summary> Should the context history be cleared when this object reaches the end of its lifetime? </summary>
        public Boolean ShouldClearContextHistory { get; set; }

        [XmlIgnore]
        public LinkedList<EvaluationContext> ContextHistory
        {
            get { return m_contextHistory; }
        }

        [XmlIgnore]
        public Boolean IsThresholdMet
        {
            get { return m_isThresholdMet; }
            set { m_isThresholdMet = value; }
        }
        #endregion Properties
        #endregion

        #region Methods

        /// <summary>
        /// Reset local variables
        /// </summary>
        public void ClearContextHistoryConditionally()
        {
            if (this.ShouldClearContextHistory == true)
            {
                this.ClearContextHistory();
            }
        }

        /// <summary>
        /// Reset local variables
        /// </summary>
        public void ClearContextHistory() 
        {
            m_contextHistory.Clear();
            this.ResetSessionState();
        }

        /// <summary>
        /// Reports only the cached threshold flag. The real work happens in the criteria Evaluated
        /// handlers.
        /// </summary>
        internal override object Evaluate(BaseRuleEventArg args)
        {
            Boolean value = m_isThresholdMet;

            OnEvaluated(value, args);
            return value;
        }

        /// <summary>
        /// When the ResetCriteria is met, clear the context history
        /// and clear this Expression's internal state.
        /// </summary>
        /// <param name="sender">The Expression whose state is changed</param>
        /// <param name="e">Holds the evaluation result.</param>
        protected void ResetCriteriaEvaluated(object sender, EvaluatedEventArgs e)
        {
            // The lock is released whether or not a reset happened, so every path through the
            // reset evaluation must end here.
            if (true == (Boolean)e.EvaluationResult)
            {
                this.ClearContextHistory();
            }

            Root.RuleStateContext.UnlockEvaluation();
        }

        /// <summary>
        /// To be used from within a rule, this method resets the associated evaluation 
        /// context and threshold data, preparing this session for a new series of 
        /// state evaluations.
        /// </summary>
        public void ResetSessionState()
        {
            // Restores the session's own context so the state criteria start a new series; the
            // state criteria are optional.
            if (null != StateCriteria)
            {
                StateCriteria.EvaluationContext = this.EvaluationContext;
            }

            m_isThresholdMet   = false;
            m_isStateChanged   = false;
            m_cachedMatches    = THRESHOLD_INDEX;
        }

        /// <summary>
        /// When the StateCriteria is met, log the contex, then evaluate
        /// the ComparisonCriteria for each context (threshold).
        /// </summary>
        /// <param name="sender">The Expression whose state is changed</param>
        /// <param name="e">Holds the evaluation result and the fired event args.</param>
        protected void StateCriteriaEvaluated(object sender, EvaluatedEventArgs e)
        {
            // This handler always ends by unlocking the rule's evaluation, including on the
            // warning paths.
            Expression stateCriteria = sender as Expression;
            if (stateCriteria != null)
            {
                // save evaluation as it stands to this point
                EvaluationContext clonedContext = Root.EvaluationContext.Clone() as EvaluationContext;

                if (clonedContext != null)
                {
                    clonedContext.EvaluationResult = (Boolean)e.EvaluationResult;
                    clonedContext.EvalutionTime = DateTime.Now;
                    // Newest first, so trimming removes the oldest entry from the tail and the
                    // contiguous counting starts at the latest evaluation.
                    m_contextHistory.AddFirst(clonedContext);

                    // keep list trimmed to the maximum # of evaluations to include
                    TrimContextHistory();
                    AdvisorTraceSource.Instance.TraceInfo("Session added evaluation context to history.");

                    // if the threshold is met, nothing else needs be done
                    // to prepare for the next evaluation
                    if (!m_isThresholdMet)
                    {
                        // Invalidates the cached match count, since a new context was added and
                        // the count must be recomputed.
                        m_isStateChanged = true;
                        m_cachedMatches = THRESHOLD_INDEX;
                        EvaluateComparisonCriteria(e.FiredEventArgs);
                    }

                    // propagate up through OR links.
                    EvaluateRoot(e.FiredEventArgs);
                }
                else
                {
                    AdvisorTraceSource.Instance.TraceWarning("Session failed to add evaluation context to history.");
                }
            }
            else
            {
                AdvisorTraceSource.Instance.TraceWarning("Session failed to cast expression when attempting to add to context history.");
            }

            Root.RuleStateContext.UnlockEvaluation();
            AdvisorTraceSource.Instance.TraceInfo("Session unlocked root criteria.");
        }

        /// <summary> Removes items from the LinkedList whose count exceeds the
        /// NumberOfEvaluationsToQueryAgainst property
        /// </summary>
        protected void TrimContextHistory()
        {
            // Removes at most one entry, which holds because exactly one entry is added per call.
            // Example: with a limit of 3, a fourth entry drops the oldest. If the limit is lowered
            // later, the list is never cut below its current length.
            if (this.NumberOfEvaluationsToQueryAgainst != null)
            {
                if (m_contextHistory.Count == this.NumberOfEvaluationsToQueryAgainst + 1)
                {
                    m_contextHistory.RemoveLast();
                }
            }
        }


        /// <summary> 
        /// Reevaluate the session's ComparisonCriteria against the evaluation contexts
        /// within its context history to obtain a result for the satisfaction of Threshold.
        /// Set m_isThresholdMet accordingly and return its value.
        /// </summary>
        /// <param name="args">The expression's root BaseRuleEventArg will be overwritten by the sublink's contextual EvaluationContext</param>
        /// <returns>Whether the threshold is met</returns>
        protected Boolean EvaluateComparisonCriteria(BaseRuleEventArg args)
        {
            Boolean retValue = false;
            // only evaluate the threshold if it is not already met; it can't go back
            // to false once it's met
            if ((!m_isThresholdMet) && (m_contextHistory.Count > 0))
            {
                // The count is cached until the next state change, so repeated calls do not re-run
                // ComparisonCriteria over the whole history.
                if (m_cachedMatches == THRESHOLD_INDEX)
                {
                    int threshold = 0;
                    SessionEventArgs sessionArgs = new SessionEventArgs(args);

                    // get result for this state change
                    foreach (EvaluationContext context in m_contextHistory)
                    {
                        if (sessionArgs != null)
                        {
                            sessionArgs.NextContextInHistory = context;
                        }

                        // Without comparison criteria every history entry counts as a match.
                        if (null == ComparisonCriteria || (Boolean)ComparisonCriteria.Evaluate(sessionArgs) == true)
                        {
                            ++threshold;
                        }
                        else if (this.IsContiguous == true)
                        {
                            break;
                        }
                    }

                    m_cachedMatches = threshold;
                }

                // Example: 3 matches with Threshold 2 and GreaterThanOrEqual give met. Once met,
                // the flag does not go back to false until ResetSessionState runs. An unknown
                // operator leaves it unchanged.
                switch (Operator)
                {
                    case ThresholdOperator.Equal:
                        m_isThresholdMet = m_cachedMatches == Threshold;
                        break;
                    case ThresholdOperator.GreaterThan:
                        m_isThresholdMet = m_cachedMatches > Threshold;
                        break;
                    case ThresholdOperator.GreaterThanOrEqual:
                        m_isThresholdMet = m_cachedMatches >= Threshold;
                        break;
                    case ThresholdOperator.LessThan:
                        m_isThresholdMet = m_cachedMatches < Threshold;
                        break;
                    case ThresholdOperator.LessThanOrEqual:
                        m_isThresholdMet = m_cachedMatches <= Threshold;
                        break;
                    default:
                        break;
                }
            } // if ((!m_isThresholdMet) && (m_contextHistory.Count > 0))

            retValue = m_isThresholdMet;
            return retValue;
        }

        protected Dictionary<WindowEventKey, HashSet<Expression>> MergeWindowExpressions()
        {
            Dictionary<WindowEventKey, HashSet<Expression>> stateCriteria   = m_stateCriteria   == null ? null : m_stateCriteria.WindowExpressions;
            Dictionary<WindowEventKey, HashSet<Expression>> resetCriteria   = m_resetCriteria   == null ? null : m_resetCriteria.WindowExpressions;
            Dictionary<WindowEventKey, HashSet<Expression>> compCriteria    = m_comparisonCriteria == null ? null : m_comparisonCriteria.WindowExpressions;
            Dictionary<WindowEventKey, HashSet<Expression>> retWindowExprs  = null;

            // Returns null when there are neither state nor reset criteria, even if comparison
            // criteria exist.
            if (stateCriteria == null && resetCriteria == null)
            {
                return retWindowExprs;
            }
            else
            {
                retWindowExprs = new Dictionary<WindowEventKey, HashSet<Expression>>();
            }

            if (stateCriteria != null)
            {
                foreach (WindowEventKey key in stateCriteria.Keys)
                {
                    // The sets are copied so that the union steps below do not modify the child
                    // expressions' own sets.
                    retWindowExprs[key] = new HashSet<Expression>(stateCriteria[key]);
                }
            }

            if (resetCriteria != null)
            {
                foreach (WindowEventKey key in resetCriteria.Keys)
                {
                    if (!retWindowExprs.ContainsKey(key))
                    {
                        retWindowExprs[key] = new HashSet<Expression>();
                    }

                    retWindowExprs[key].UnionWith(resetCriteria[key]);
                }
            }

            if (compCriteria != null)
            {
                foreach (WindowEventKey key in compCriteria.Keys)
                {
                    if (!retWindowExprs.ContainsKey(key))
                    {
                        retWindowExprs[key] = new HashSet<Expression>();
                    }

                    retWindowExprs[key].UnionWith(compCriteria[key]);
                }
            }

            return retWindowExprs;
        }
        #endregion
    }
}
