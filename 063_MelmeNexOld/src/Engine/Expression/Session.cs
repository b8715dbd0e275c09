using System;
using System.Collections.Generic;
using System.Diagnostics;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Boolean expression that records past evaluation contexts of its state criteria and reports
    /// whether the number of matching entries in that history satisfies Threshold under Operator.
    /// </summary>
    [Serializable()]
    public class Session : Expression
    {
        protected const uint SCHEMA_VERSION = 2;
        /// <summary>
        /// Public constant; nothing in this class reads it.
        /// </summary>
        public const int THRESHOLD_INDEX = -1;

        //- Initialization ------------------------------------------------ //
        public Session() { }


        //- Virtual overrides, supporting version and valuetype ----------- //
        #region Virtual Overrides - First Level

        public override uint Version
        {
            // Always reports schema version 2.
            get
            {
                return SCHEMA_VERSION;
            }
            // Any version other than 2 throws, so serialized data carrying another version is
            // rejected when the property is set.
            set
            {
                // the following will one day let me maintain backward
                // compatibility

                if (value != SCHEMA_VERSION)
                {
                    throw new IncompatibleVersionException(this.Version);
                }
            }
        }

        internal override Type ValueType
        {
            get
            {
                return Session.ms_valueType;
            }
        }
        #endregion

//- Protected. State for Interval support.------------------------------- //
        #region Protected variables 
        /// <summary>
        /// StateCriteria is how a session detect this session is entered. This is an optional property. 
        /// If null, depends on whether the root "Criteria" evaluates to TRUE
        /// </summary>
        protected Expression m_stateCriteria = null;

        /// <summary>
        /// ResetCriteria is how the session detect this session is exited, This is an optional property. 
        /// If null, then session state would reset whenever interval passes. Otherwise, the session state is
        /// reset when reset criteria is met.
        /// </summary>
        protected Expression m_resetCriteria = null;

        /// <summary>
        /// ComparisonCriteria is an optional filter. If it is specified, all constraints on number
        /// of evaluation would be computed against previous evaluated result when this 
        /// comparison criteria is met (ie. it evaluates to TRUE). On the other hand, if
        /// it is unspecified, constraints would be checked against every evaluation context
        /// in history regardless of the result of Root criteria.
        /// </summary>
        protected Expression m_comparisonCriteria = null;

        /// <summary>
        /// If number of matches found so far details Threshold (>=,==, etc)
        /// </summary>
        protected bool m_isThresholdMet = false;

        /// <summary>
        /// m_isStateChanged indicates whether and evaluation result should be recorded
        /// This is the case either StateCriteria TRUE or RootCriteria is evaluated to be TRUE
        /// while StateCriteria is not specified
        /// </summary>
        protected bool m_isStateChanged = false;

        /// <summary>
        /// Newest context is kept first; AddFirst inserts and TrimContextHistory drops from the
        /// tail.
        /// </summary>
        protected LinkedList<EvaluationContext> m_contextHistory = new LinkedList<EvaluationContext>();

        /// <summary>
        /// -1 marks the match count as stale, so the next comparison rescans the whole history; any
        /// other value is reused without rescanning.
        /// </summary>
        protected int m_cachedMatches = -1;
        #endregion

//- Public. Class properties. ------------------------------------------ //
        #region Public properties

        //- Public properties --------------------------------------------- //
#region Public Properties

        public Expression StateCriteria
        {
            get { return m_stateCriteria; }
            set 
            {
                // A null value clears the criteria; any other value must be of Boolean type.
                if (m_stateCriteria != value && (null == value || value.ValueType == Expression.ms_boolType))
                {
                    m_stateCriteria = value;

                    if (null != m_stateCriteria)
                    {
                        m_stateCriteria.Parent = this;
                        m_stateCriteria.IsVirtualRoot = true;
                        // Each assignment of a new criteria adds another Evaluated handler; a
                        // previously set criteria keeps its subscription.
                        m_stateCriteria.Evaluated += this.StateCriteriaEvaluated;
                        // Recomputed so the session listens to the window events of state, reset
                        // and comparison criteria together.
                        WindowExpressions = MergeWindowExpressions();
                    }
                }
                else
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, "Session could not set the StateCriteria.  Is it Boolean Type?");
                }

            }
        }

        public Expression ResetCriteria
        {
            get { return m_resetCriteria; }
            set 
            {
                if (m_resetCriteria != value && (null == value || value.ValueType == Expression.ms_boolType))
                {
                    m_resetCriteria = value;
                    if (null != m_resetCriteria)
                    {
                        m_resetCriteria.Parent = this;
                        m_resetCriteria.IsVirtualRoot = true;
                        // A TRUE result from this criteria clears the history and the session
                        // state.
                        m_resetCriteria.Evaluated += this.ResetCriteriaEvaluated;
                        WindowExpressions = MergeWindowExpressions();
                    }
                }
                else
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, "Session could not set the ResetCriteria.  Is it Boolean Type?");
                }
            }
        }

        public Expression ComparisonCriteria
        {
            get { return m_comparisonCriteria; }
            set 
            {
                // The guard compares against m_stateCriteria, not m_comparisonCriteria, so
                // assigning the same object as the state criteria is logged as an error and
                // rejected.
                if (m_stateCriteria != value && (null == value || value.ValueType == Expression.ms_boolType))
                {
                    m_comparisonCriteria = value;
                    if (null != m_comparisonCriteria)
                    {
                        m_comparisonCriteria.Parent = this;
                        m_comparisonCriteria.IsVirtualRoot = true;
                        // No Evaluated handler here: comparison criteria are run explicitly by
                        // EvaluateComparisonCriteria, once per history entry.
                        WindowExpressions = MergeWindowExpressions();
                    }
                }
                else
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, "Session could not set the ComparisonCriteria.  Is it Boolean Type?");
                }
            }
        }

        /// <summary>
        /// Null keeps an unbounded history; a value N caps the history at N entries.
        /// </summary>
        public uint? NumberOfEvaluationsToQueryAgainst { get; set; }
        /// <summary>
        /// Compared against the match count as an unsigned value, so LessThan with Threshold 0 can
        /// never be met.
        /// </summary>
        public uint Threshold { get; set; }
        public ThresholdOperator Operator { get; set; }
        /// <summary>
        /// When true, counting stops at the first non-matching entry, newest first, so only an
        /// unbroken run of recent matches is counted.
        /// </summary>
        public bool IsContiguous { get; set; }
        public bool ShouldClearContextHistory { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public LinkedList<EvaluationContext> ContextHistory
        {
            get { return m_contextHistory; }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool IsThresholdMet
        {
            get { return m_isThresholdMet; }
            set { m_isThresholdMet = value; }
        }
        #endregion


//- Public. Call to clear all executed criteria stored in the session --- //
        public void ClearContextHistoryConditionally()
        {

            if (ShouldClearContextHistory)
            {
                ClearContextHistory();
            }
        }

        /// <summary>
        /// Also resets the threshold, state flag and cached match count, so the next evaluation
        /// starts from an empty session.
        /// </summary>
        public void ClearContextHistory()
        {
            m_contextHistory.Clear();
            ResetSessionState();
        }

        /// <summary>
        /// Returns the state computed when the state criteria last fired; it does not re-run any
        /// criteria here.
        /// </summary>
        internal override object Evaluate(BaseWindowEventArgs args)
        {
            bool result = this.m_isThresholdMet;
            OnEvaluated(result, args);
            return result;
        }

        protected void ResetCriteriaEvaluated(object sender, EvaluatedEventArgs e)
        {
            if (true == (bool)e.EvaluationResult)
            {
                ClearContextHistory();
            }

            // Runs whatever the result, so the root is unlocked even when nothing is cleared.
            Root.UnlockEvaluation();
        }

        public void ResetSessionState()
        {
            //Because ComparisonCriteria may modify EvaluationContext, we need refresh it to the root ctx before next iteration
            if (null != StateCriteria)
            {
                StateCriteria.EvaluationContext = this.EvaluationContext;
            }

            m_isThresholdMet = false;
            m_isStateChanged = false;
            m_cachedMatches = -1;
        }

        /// <summary>
        /// Records a snapshot of the root context for each state-criteria evaluation, TRUE or
        /// FALSE, then re-evaluates the threshold and root.
        /// </summary>
        protected void StateCriteriaEvaluated(object sender, EvaluatedEventArgs e)
        {
            Expression expr = sender as Expression;
            if (null != expr)
            {
                // Cloned so later changes to the root context do not alter the recorded history
                // entry.
                EvaluationContext ctx = Root.EvaluationContext.Clone() as EvaluationContext;
                if (null != ctx)
                {
                    ctx.EvaluationResult = (bool)e.EvaluationResult;
                    ctx.EvalutionTime = DateTime.Now;
                    m_contextHistory.AddFirst(ctx);
                    // Trimming only removes one entry, so it keeps the cap only if every addition
                    // goes through this path.
                    TrimContextHistory();

                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Trace, "Session added evaluation context to history.");
                    
                    // Once the threshold is met it stays met, and the history is not recounted,
                    // until a reset or clear.
                    if (false == m_isThresholdMet)  // This means state value is changed
                    {
                        m_isStateChanged = true;

                        // The new entry invalidates the cached count.
                        m_cachedMatches = -1;

                        EvaluateComparisonCriteria(e.FiredEventArgs);
                    }

                    EvaluateRoot(e.FiredEventArgs);
                }
                else
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, "Session failed to add evaluation context to history.");
                }
            }
            else
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, "Session failed to cast expression when attempting to add to context history.");
            }

            // Reached on every path, including the logged failures, so the root is never left
            // locked by this handler.
            Root.UnlockEvaluation();
            IPALogger.Instance.WriteEvent(LogFile.RecordType.Trace, "Session unlocked root criteria.");
        }

        protected void TrimContextHistory()
        {
            if (null != NumberOfEvaluationsToQueryAgainst)
            {
                // Exact equality: with N = 3, a fourth entry gives Count 4 and the oldest is
                // removed. If the history was already longer, nothing is removed.
                if (m_contextHistory.Count == NumberOfEvaluationsToQueryAgainst + 1)
                {
                    m_contextHistory.RemoveLast();
                }
            }
        }

        /// <summary>
        /// Counts history entries for which ComparisonCriteria is TRUE and sets m_isThresholdMet
        /// from that count; if ComparisonCriteria is null, every entry counts as a match.
        /// </summary>
        protected bool EvaluateComparisonCriteria(BaseWindowEventArgs args)
        {
            bool result = false;

            // Session is evaluated if there is an evaluation context in the history... 
            if (false == m_isThresholdMet && m_contextHistory.Count > 0)
            {
                if (-1 == m_cachedMatches)
                {
                    int found = 0;
                    // One args object is reused; only NextContextInHistory changes per entry,
                    // which SessionEvaluator reads to evaluate against that entry.
                    SessionEventArgs sargs = new SessionEventArgs(args);

                    foreach (EvaluationContext ctx in m_contextHistory)
                    {
                        // Evaluate each set of expressions over their particular evaluation context...
                        sargs.NextContextInHistory = ctx;

                        // Example with IsContiguous and results TRUE, TRUE, FALSE, TRUE (newest
                        // first): found is 2, not 3.
                        if (null == ComparisonCriteria || (bool)ComparisonCriteria.Evaluate(sargs))
                        {
                            found++;
                        }
                        else if (IsContiguous)
                        {
                            break;
                        }
                    }

                    m_cachedMatches = found;
                }

                // Compare number of found instances...
                switch (Operator)
                {
                    case ThresholdOperator.Equal:
                        m_isThresholdMet = (m_cachedMatches == Threshold);
                        break;
                    case ThresholdOperator.GreaterThan:
                        m_isThresholdMet = (m_cachedMatches > Threshold);
                        break;
                    case ThresholdOperator.GreaterThanOrEqual:
                        m_isThresholdMet = (m_cachedMatches >= Threshold);
                        break;
                    case ThresholdOperator.LessThan:
                        m_isThresholdMet = (m_cachedMatches < Threshold);
                        break;
                    case ThresholdOperator.LessThanOrEqual:
                        m_isThresholdMet = (m_cachedMatches <= Threshold);
                        break;
                    // An unrecognized operator leaves m_isThresholdMet unchanged.
                    default:
                        break;
                }


            }

            result = m_isThresholdMet;
            return result;
        }

        /// <summary>
        /// Returns null when neither state nor reset criteria is set, even if comparison criteria
        /// has window expressions.
        /// </summary>
        protected Dictionary<WindowEventKey, HashSet<Expression>> MergeWindowExpressions()
        {
            var stateWindowDict = m_stateCriteria != null ? m_stateCriteria.WindowExpressions : null;
            var resetWindowDict = m_resetCriteria != null ? m_resetCriteria.WindowExpressions : null;
            var compWindowDict = m_comparisonCriteria != null ? m_comparisonCriteria.WindowExpressions : null;

            if ((stateWindowDict == null) && (resetWindowDict == null))
            {
                return null;
            }

            Dictionary<WindowEventKey, HashSet<Expression>> ret = new Dictionary<WindowEventKey, HashSet<Expression>>();

            // Add all state expressions to the map
            if (stateWindowDict != null)
            {
                foreach (var key in stateWindowDict.Keys)
                {
                    // Copies each set so later unions do not modify the state criteria's own
                    // dictionary.
                    ret[key] = new HashSet<Expression>(stateWindowDict[key]);
                }
            }

            // Add the reset expressions, merging where necessary
            if (resetWindowDict != null)
            {
                foreach (var key in resetWindowDict.Keys)
                {
                    if (!ret.ContainsKey(key))
                    {
                        ret[key] = new HashSet<Expression>();
                    }
                    ret[key].UnionWith(resetWindowDict[key]);
                }
            }

            if (compWindowDict != null)
            {
                foreach (var key in compWindowDict.Keys)
                {
                    if (!ret.ContainsKey(key))
                    {
                        ret[key] = new HashSet<Expression>();
                    }
                    ret[key].UnionWith(compWindowDict[key]);
                }
            }

            return ret;

        }
        #endregion

        #region Protected variables
        protected static Type ms_valueType = typeof(bool);

        #endregion
    }
}
