using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

using MelmeNex.Shared;
using MelmeNex.Shared.Logging;
using MelmeNex.Core;

namespace MelmeNex.Rules
{
    [Serializable]
    [XmlInclude(typeof(SessionEvaluator))]
    [XmlInclude(typeof(QueryExpression))]
    [XmlInclude(typeof(FocusExpression))]
    [XmlInclude(typeof(CreateWindowExpression))]
    [XmlInclude(typeof(ControlValueChangedExpression))]
    [XmlInclude(typeof(CellValueChangedExpression))]
    [XmlInclude(typeof(ValueOfExpression))]
    [XmlInclude(typeof(MultiplyOperator))]
    [XmlInclude(typeof(NotExpression))]
    [XmlInclude(typeof(WindowSignalExpression))]
    [XmlInclude(typeof(Session))]
    [XmlInclude(typeof(OrExpression))]
    [XmlInclude(typeof(UIElementInvokedExpression))]
    [XmlInclude(typeof(FrequencyExpression))]
    [XmlInclude(typeof(NoOpExpression))]
    [XmlInclude(typeof(ServiceExpression))]
    [XmlInclude(typeof(InExpression))]
    [XmlInclude(typeof(ArrayList))]
    [XmlInclude(typeof(ValueTypes))]
    [XmlInclude(typeof(WindowExpression))]
    [XmlInclude(typeof(AndExpression))]
    [XmlInclude(typeof(UnaryExpression))]
    [XmlInclude(typeof(BinaryExpression))]
    [XmlInclude(typeof(Pair))]
    [XmlInclude(typeof(ConstantExpression))]
    [XmlInclude(typeof(EqualExpression))]
    [XmlInclude(typeof(NotEqualExpression))]
    [XmlInclude(typeof(GTEExpression))]
    [XmlInclude(typeof(GTExpression))]
    [XmlInclude(typeof(BetweenExpression))]

    public abstract class Expression : ICloneable
    {

        #region ctor

        /// <summary>
        /// default constructor
        /// </summary>
        public Expression()
        {
            Description = String.Empty;
            IsEvaluatingAsRoot = false;
            IsVirtualRoot = false;
        }

        #endregion

        #region abstract

        /// <summary>
        /// Evaluate the expression

        /// An expression must be capable of evaluating itself. The following is an example of a 
        /// concrete expression evaluater within a binary operator expression
        /// 
        /// //evaluate the right side
        ///                   var leftTest = Left.Evaluate(args);
        ///                   var rightTest = Right.Evaluate(args);
        ///
        ///                   //if either one is null the equality cannot be determined latent condition occurring, unless we want nulls
        ///                   if ((!HandleNulls) && ((leftTest == null) || (rightTest == null)))
        ///                   {
        ///                       return null;
        ///                   }
        ///
        ///                   bool isEqual = (leftTest.Equals(rightTest));
        ///                   return isEqual;
        ///
        /// </summary>
        /// <returns>object</returns>
        internal abstract object Evaluate(BaseRuleEventArg args);

        #endregion


        #region Versioning: reset, clone

        internal virtual void ResetTransientStates()
        {
            // do not reset any persistent data
        }

        internal virtual void ResetNonTransientStates()
        {
        }



        /// <summary>
        /// Generate an unsorted ExpressionMap
        /// </summary>
        /// <returns></returns>
        internal IDictionary<Guid, Expression> GetExpressionMap()
        {
            Dictionary<Guid, Expression> expMap = new Dictionary<Guid, Expression>();

            foreach (Expression e in TraversePreOrder(this))
            {
                Guid guid = e.Key;
                if ((e.Key != Guid.Empty) && !expMap.ContainsKey(e.Key))
                {
                    expMap[e.Key] = e;
                }
            }
            return expMap;
        }

        /// <summary>
        /// Generates a list of all sub-expressions in this expression including ourself
        /// </summary>
        /// <returns>List of expressions</returns>
        internal IList<Expression> GetExpressionList()
        {
            List<Expression> result = new List<Expression>();

            foreach (Expression e in TraversePreOrder(this))
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// return a deep copy of this object
        /// </summary>
        /// <returns>this clone</returns>
        public object Clone()
        {
            object clone = null;
            try
            {
                string xmlRule = null;
                // Uses the runtime type so derived members are serialized. Subtypes must be listed
                // in the XmlInclude attributes above to round trip when they appear as members
                // typed as Expression.
                XmlSerializer serializer = new XmlSerializer(GetType());

                using (StringWriter writer = new StringWriter())
                {
                    serializer.Serialize(writer, this);
                    xmlRule = writer.ToString();
                }

                using (XmlReader reader = new XmlTextReader(new StringReader(xmlRule)))
                {
                    clone = serializer.Deserialize(reader);
                }
            }
            catch
            {
                //fail silently on error
            }

            return clone;
        }

        #endregion

        #region expression tree validation

 
        /// <summary>
        /// Only the last temporal constraint may have an undefined begin time or keep its history.
        /// Every earlier one must erase history, because earlier histories are cleared each time
        /// they promote an event into the next level. An empty or null list passes.
        /// </summary>
        internal void Ratify()
        {
            if (HasTemporalConstraints)
            {
                int lastConstraint = TemporalConstraints.Count - 1;
                for (int i = 0; i <= lastConstraint; i++)  // first to Nth temporal constraint
                {
                    // reference the tempoal constraint under test
                    TemporalConstraint tempConstraint = TemporalConstraints[i];

                    // don't allow BeginTime with non-local history, because tracking the begin time in an external log
                    // is more trouble than its worth -- avoid excessive use of usage history
                    if (tempConstraint.IsBeginTimeUndefined && i < lastConstraint)
                    {
                        throw new ApplicationException("A temporal constraint with undefined begin time cannot be nested inside another temporal constraint.");
                    }

                    // don't allow Non-EraseHistory TC with non-local history for similar reasons
                    if (!tempConstraint.EraseHistory && i < lastConstraint)
                    {
                        throw new ApplicationException("A temporal constraint nested inside another temporal constraint must have 'true' value for its EraseHistory property.");
                    }
                }
            }
        }

        /// <summary>
        /// Clears the event histories whose temporal constraint erases history
        /// </summary>
        internal void ClearHistoryConditionally()
        {
            if (HasTemporalConstraints)
            {
                foreach (EventHistory eventHist in EventHistories)
                {
                    if (eventHist.TemporalConstraint.EraseHistory)
                    {
                        eventHist.Clear();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Name of expression
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// This expression's parent
        /// </summary>
        [XmlIgnore]
        internal virtual Expression Parent
        {
            get;
            set;
        }

        /// <summary>
        ///  a map of window event keys and expressions that are sensitive to that event
        /// </summary>
        [XmlIgnore]
        internal virtual Dictionary<WindowEventKey, HashSet<Expression>> WindowExpressions
        {
            get { return m_windowExpressions; }
            set { m_windowExpressions = value; }
        }

        /// <summary>
        /// flags this expression to be a vitual root
        /// </summary>
        public bool IsVirtualRoot
        {
            get;
            set;
        }

        /// <summary>
        /// Determines whether the expression is being evaluated as a root
        /// </summary>
        [XmlIgnore]
        public bool IsEvaluatingAsRoot
        {
            get;
            set;
        }

        /// <summary>
        /// The root of the expression tree
        /// </summary>
        [XmlIgnore]
        public virtual Expression Root
        {
            get
            {
                Expression expression = this;
                // Follows Parent links to the top; the tree must be free of cycles or this never
                // ends.
                while (expression.Parent != null)
                    expression = expression.Parent;
                return expression;
            }
        }

        /// <summary>
        /// The virtual root of the expression tree
        /// </summary>
        [XmlIgnore]
        public virtual Expression VirtualRoot
        {
            // Climbs until the first expression flagged IsVirtualRoot, which may be this one, or
            // until the real root. Evaluation and the Evaluated event are driven from this point,
            // not necessarily from Root.
            get
            {
                Expression virtualRoot;
                for (virtualRoot = this;
                        virtualRoot.Parent != null && !virtualRoot.IsVirtualRoot;
                        virtualRoot = virtualRoot.Parent)
                { }

                return virtualRoot;
            }
        }

        /// <summary>
        /// Is this an orphan, no siblings
        /// </summary>
        [XmlIgnore]
        internal virtual bool IsRoot
        {
            // True only for the top of the tree, ignoring any virtual root flag.
            get { return Parent == null; }
        }

        /// <summary>
        /// This expressions unique key
        /// </summary>
        public Guid Key
        {
            get;
            set;
        }

        /// <summary>
        /// TemporalConstraint field list
        /// </summary>
        public List<TemporalConstraint> TemporalConstraints
        {
            get;
            set;
        }

        /// <summary>
        /// Does this object use temporal constraints?
        /// </summary>
        [XmlIgnore]
        internal bool HasTemporalConstraints
        {
            get
            {
                bool result = (this.TemporalConstraints != null) && (this.TemporalConstraints.Count > 0);
                return result;
            }
        }

        /// <summary>
        /// Event histories managed by this expression
        /// </summary>
        [XmlIgnore]
        internal List<EventHistory> EventHistories
        {
            // Built lazily on first access, one history per temporal constraint in list order.
            // After that it is never rebuilt, so constraints added or replaced later get no
            // history. Without constraints an empty list is returned, and it is cached only when
            // no list exists yet.
            get
            {
                // cascading event histories (a stack of logs) mest be initialization as exact copies of
                // temporal constraint list -- each node in the tree has a cascading stack -- when a
                // cascading stack is required by an evaluator method the stack is constructed at that time
                if (HasTemporalConstraints)
                {
                    if (m_cascadingEventHistories == null)
                    {
                        int tempConstraintCount = TemporalConstraints.Count; // iterate TC list 
                        m_cascadingEventHistories = new List<EventHistory>();
                        for (int ii = 0; ii < tempConstraintCount; ii++)
                        {
                            EventHistory eventHist = new EventHistory();
                            eventHist.TemporalConstraint = TemporalConstraints[ii];
                            m_cascadingEventHistories.Add(eventHist);
                        }
                    }
                }
                // without temporal constraints the expression gets an empty history list
                else if (m_cascadingEventHistories == null)
                {
                    m_cascadingEventHistories = new List<EventHistory>();
                }

                Debug.Assert(m_cascadingEventHistories != null, "m_cascadingEventHistories should not be null " +
                        "after a call to the EventHistories getter.");

                return m_cascadingEventHistories;
            }
        }

        /// <summary>
        /// Flags an expression to be passive -- not an active node in the rule
        /// </summary>
        public bool IsPassive
        {
            get;
            set;
        }

        /// <summary>
        /// Get/Set the evaluation context
        /// </summary>
        [XmlIgnore]
        internal EvaluationContext EvaluationContext
        {
            get { return m_evaluationContext; }
            set { m_evaluationContext = value; }
        }

        /// <summary>
        /// Get/Set the Rule Context
        /// </summary>
        [XmlIgnore]
        internal RuleContext RuleStateContext
        {
            get { return m_ruleContext; }
            set { m_ruleContext = value; }
        }

        [XmlIgnore]
        internal object UsageLock { get { return m_usageLock; } }

        [XmlIgnore]
        internal bool UsageLoaded { get; set; }

        #region Helper Methods

        /// <summary>
        /// Evaluate the rule, setting the virtual root flag
        /// </summary>
        /// <param name="args"></param>
        protected void EvaluateRoot(BaseRuleEventArg args)
        {
            if (!IsPassive)
            {
                try
                {
                    VirtualRoot.IsEvaluatingAsRoot = true;
                    VirtualRoot.Evaluate(args); // iniate evaluation of the entire expression tree
                    // If Evaluate throws, the flag is not reset here; the catch blocks finalize
                    // and unlock instead.
                    VirtualRoot.IsEvaluatingAsRoot = false;
                }
                catch (Core.RuleExecutionException RuleExecEx)
                {
                    Root.RuleStateContext.OwningRule.FinalizeExpressionSettings(RuleExecEx.RC);
                    Root.RuleStateContext.UnlockEvaluation();
                }
                catch (Core.UsageDataNotReadyException)
                {
                    Root.RuleStateContext.OwningRule.FinalizeExpressionSettings(RuleExecutionState.EvaluationFailure);
                    Root.RuleStateContext.UnlockEvaluation();

                    AdvisorTraceSource.Instance.TraceInfo(String.Format("Rule evaluation was aborted because " +
                                                            "usage data was not ready. " +
                                                            "Root expression key: {0}", Root.Key));
                }
                catch (OperationCanceledException)
                {
                    Root.RuleStateContext.OwningRule.FinalizeExpressionSettings(RuleExecutionState.EvaluationCancelled);
                    Root.RuleStateContext.UnlockEvaluation();
                    AdvisorTraceSource.Instance.TraceDebug(String.Format("Rule evaluation was aborted because " +
                                                            "of thread cancel. " +
                                                            "Root expression key: {0}", Root.Key));
                }
                catch (Exception e)
                {
                    // if we make it to here, the exception is unknown (not an advisor exception handled above)
                    // the evaluation is finalized as failed and the exception is logged

                    Root.RuleStateContext.OwningRule.FinalizeExpressionSettings(RuleExecutionState.EvaluationFailure);
                    Root.RuleStateContext.UnlockEvaluation();

                    // Log the message
                    AdvisorTraceSource.Instance.TraceException(String.Format("{0}Exception from EvaluateRoot() for Expression Key: {1}> ", string.Empty, Key.ToString()) + e.Message);
                }
            }
            else
            {
                Root.RuleStateContext.OwningRule.FinalizeExpressionSettings(RuleExecutionState.EvaluationFailure);
                Root.RuleStateContext.UnlockEvaluation();
            }
        }

        protected static Type ms_boolType = typeof(bool);

        /// <summary>
        /// The event is raised only from a real or virtual root. Without subscribers, a root-level
        /// evaluation is finalized as a failure and unlocked so the rule does not stay locked.
        /// </summary>
        protected virtual void OnEvaluated(object result, BaseRuleEventArg args)
        {
            if (Evaluated != null)
            {
                if (IsRoot || IsVirtualRoot)
                {
                    EvaluatedEventArgs evalArgs = new EvaluatedEventArgs(result, args);
                    Evaluated(this, evalArgs);
                }
            }
            else
            {
                if (IsVirtualRoot || IsEvaluatingAsRoot)
                {
                    Root.RuleStateContext.OwningRule.FinalizeExpressionSettings(RuleExecutionState.EvaluationFailure);
                    Root.RuleStateContext.UnlockEvaluation();
                }
            }
        }

        internal event EventHandler<EvaluatedEventArgs> Evaluated;
        
        //
        // Populates this.WindowExpressions map for WindowExpression and its subclasses
        //
        protected virtual void AddWindowExpressionKeys()
        {
            // base class has no window event sensitivity
        }

        // helper function for AddWindowExpressionKeys()
        protected virtual void AddWindowExpressionKey(WindowEventKey key)
        {
            // WindowExpressions may be null on initial setting
            if (m_windowExpressions != null)
            {
                if (!m_windowExpressions.ContainsKey(key))
                {
                    m_windowExpressions[key] = new HashSet<Expression>() { this };
                }
                else
                {
                    m_windowExpressions[key].Add(this);
                }
            }
        }

        /// <summary>
        /// Applies a window event update; the base class does nothing
        /// </summary>
        /// <param name="key"></param>
        /// <param name="args"></param>
        internal virtual void ApplyUpdate(WindowEventKey key, EventArgs args)
        {
        }


        //
        // This base-class update routine handles updating history events
        //
        protected virtual void UpdateEventHistories()
        {
            // for every event history
            // update it to the window time frame
            foreach (EventHistory eventHist in EventHistories)
            {
                eventHist.TemporalConstraint.UpdateTimeWindow(DateTime.Now);
                eventHist.TrimExpiredEvents();
            }
        }

        internal virtual void FinalizeSettingState(RuleExecutionState execState)
        {
        }

        // most derived classes will want to call this helper function at the end of Evaluate()
        protected bool TestTemporalConstraints()
        {
            // must not enter this method unless the usage is valid
            if (!Root.UsageLoaded) {throw new MelmeNex.Core.UsageDataNotReadyException();}

            bool tempConstraintsSatisfied = false;

            // Expired events are trimmed first so thresholds count only events inside the current
            // time window.
            UpdateEventHistories();

            // finish the evaluation of this root expression -- check temproal constraints
            int lastEventHist = EventHistories.Count - 1;
            for (int ii = 0; ii < EventHistories.Count; ii++)
            {
                EventHistory eventHist = EventHistories[ii]; // set the next event log (to shorten code below)
                TemporalConstraint tempConstraint = eventHist.TemporalConstraint;  // reference next temporal constraint

                if (!tempConstraint.IsThresholdMet(eventHist.EventCount))  // if event count doesn't exceed threshold, break
                {
                    break;
                }

                // the count has exceeded -- record this occurance in next log daisy-chained or
                // the root expression fired according to this sliding window

                if (ii < lastEventHist)  // if next log
                {
                    // Promotes only the newest event of the lower level; the others are discarded
                    // by the Clear below.
                    int lastEvent = eventHist.ReadOnlyEventLog.Count - 1;
                    EventHistories[ii + 1].AddEvent(eventHist.ReadOnlyEventLog[lastEvent]);
                    EventHistories[ii + 1].isDirty = true;

                    eventHist.Clear();
                }
                else  // reached top level, root expression can fire
                {
                    tempConstraintsSatisfied = true;
                    break;
                }
            }

            return tempConstraintsSatisfied;
        }

        /// <summary>
        /// Records the current time only in the first, lowest level of the cascade; higher levels
        /// receive events only through promotion in TestTemporalConstraints. The lock is the tree
        /// root's, so all expressions of one rule serialize their usage logging.
        /// </summary>
        protected void LogUsage()
        {
            if (!HasTemporalConstraints)
                return;

            DateTime now;
            bool lockTaken = false;
            object usageLock = Root.UsageLock;
            try
            {
                Monitor.Enter(usageLock, ref lockTaken);
                now = DateTime.Now;
                // The same timestamp goes into the history and into the evaluation context's
                // logged-event list, with index 0 naming the history level.
                EventHistories[0].AddEvent(now);         // add this window event to the rule's history
                EventHistories[0].isDirty = true;
                Root.EvaluationContext.AddToLoggedEventHistories(new ExpressionLoggedHistEvent(this, 0, now));
            }
            finally
            {
                if (lockTaken) Monitor.Exit(usageLock);
            }
        }

        public void UnlogRecentUsage(ExpressionLoggedHistEvent loggedHistoryEvent)
        {
        }

        /// <summary>
        /// Traverses the expression Pre-Order
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        protected IEnumerable TraversePreOrder(Expression root)
        {
            yield return root;

            #region traverse per type
            // traverse the tree vertically by expression type

            // a Binary expression has right and left sub-expressions
            if (root is BinaryExpression)
            {
                BinaryExpression binaryExpr = root as BinaryExpression;

                // handle left
                if (binaryExpr.Left != null)
                {
                    foreach (Expression child in this.TraversePreOrder(binaryExpr.Left))
                    {
                        yield return child;
                    }
                }

                // handle right
                if (binaryExpr.Right != null)
                {
                    foreach (Expression child in this.TraversePreOrder(binaryExpr.Right))
                    {
                        yield return child;
                    }
                }
            }
            // NotExpression, only one child
            else if (root is NotExpression)
            {
                NotExpression notExpr = root as NotExpression;

                // handle left
                foreach (Expression child in this.TraversePreOrder(notExpr.Operand))
                {
                    yield return child;
                }
            }
            // Session has several children
            else if (root is Session)
            {
                Session sessionExpr = root as Session;

                // handle state criteria
                if (sessionExpr.StateCriteria != null)
                {
                    foreach (Expression child in this.TraversePreOrder(sessionExpr.StateCriteria))
                    {
                        yield return child;
                    }
                }

                // handle comparison criteria
                if (sessionExpr.ComparisonCriteria != null)
                {
                    foreach (Expression child in this.TraversePreOrder(sessionExpr.ComparisonCriteria))
                    {
                        yield return child;
                    }
                }

                // handle reset criteria
                if (sessionExpr.ResetCriteria != null)
                {
                    foreach (Expression child in this.TraversePreOrder(sessionExpr.ResetCriteria))
                    {
                        yield return child;
                    }
                }
            }
            else if (root is QueryExpression)
            {
                QueryExpression list = root as QueryExpression;

                // if the QueryExpression has parameters, get paramter expressions
                if (list.Parameters != null && list.Parameters.Count > 0)
                {
                    foreach (ParameterDefinition parameter in list.Parameters)
                    {
                        foreach (Expression child in this.TraversePreOrder(parameter.Value))
                        {
                            yield return child;
                        }
                    }
                }
            }

            #endregion
        }

        protected void ThrowIfEvaluationThreadCancelled()
        {
            // locate the TLS store
            TLSStore store = ApplicationEventThreadMgr.GetTLSStore();

            // if a store was found, check for cancel requests
            if (store != null)
            {
                var cancelToken = store.CancelToken;
                if (cancelToken.IsCancellationRequested)
                {
                    store.CancelToken.ThrowIfCancellationRequested();
                }
            }
        }

        [Conditional("DEBUG")]
        protected virtual void LogEvaluationResult(object result)
        {
            StringBuilder branch = new StringBuilder(Key.ToString(), 255);

            //trace every evaluation through their respective branches
            //a common error is how we build out the m_parents of our builders.
            //this works to monitor that how we are building is accurate
            Expression expression = this;
            while (expression.Parent != null)
            {
                expression = expression.Parent;
                branch.AppendFormat(" <- {0}", expression.Key.ToString());
            }

            string resultLog = (result == null ? "fail" : result.ToString());
            string message = String.Format("{0} evaluated to {1}. Path: [{2}] - ThreadId: [{3}]",
                this.GetType().Name,
                resultLog,
                branch.ToString(),
                System.Threading.Thread.CurrentThread.ManagedThreadId);
        }

        #endregion

        #region members

        public abstract uint Version { get; set; }

        // the usage window history managed by this expression
        List<EventHistory> m_cascadingEventHistories;

        protected Dictionary<WindowEventKey, HashSet<Expression>> m_windowExpressions;

        EvaluationContext m_evaluationContext;

        RuleContext m_ruleContext;

        #region Windowing and Versioning Support

        abstract internal Type ValueType { get; }

        protected object m_usageLock = new object();

        #endregion

        #endregion
    }

}
