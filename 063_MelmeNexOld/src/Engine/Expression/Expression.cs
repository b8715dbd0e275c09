using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.IO;

using MelmeNex.Old.Utilities;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Engine.Exceptions;

namespace MelmeNex.Old.Engine.Expression
{
	/// <summary>
	/// Abstract Expression class. All concrete expression classes are derived from this
	/// base class.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(NotExpression))]
	[XmlInclude(typeof(NotEqualExpression))]
	[XmlInclude(typeof(GTExpression))]
	[XmlInclude(typeof(BetweenExpression))]
	[XmlInclude(typeof(InExpression))]
	[XmlInclude(typeof(OrExpression))]
	[XmlInclude(typeof(Session))]
	[XmlInclude(typeof(QueryExpression))]
	[XmlInclude(typeof(EqualExpression))]
	[XmlInclude(typeof(FocusExpression))]
	[XmlInclude(typeof(CreateWindowExpression))]
	[XmlInclude(typeof(ControlValueChangedExpression))]
	[XmlInclude(typeof(CellValueChangedExpression))]
	[XmlInclude(typeof(ValueOfExpression))]
	[XmlInclude(typeof(MultiplyOperator))]
	[XmlInclude(typeof(WindowSignalExpression))]
	[XmlInclude(typeof(UIElementInvokedExpression))]
	[XmlInclude(typeof(Pair))]
	[XmlInclude(typeof(ArrayList))]
	[XmlInclude(typeof(ValueTypes))]
	[XmlInclude(typeof(WindowExpression))]
	[XmlInclude(typeof(GTEExpression))]
	[XmlInclude(typeof(AndExpression))]
	[XmlInclude(typeof(SessionEvaluator))]
	[XmlInclude(typeof(UnaryExpression))]
	[XmlInclude(typeof(BinaryExpression))]
	[XmlInclude(typeof(ConstantExpression))]
	public abstract class Expression : ICloneable
	{
		/// <summary>
		/// Protected member
		/// </summary>
		protected static System.Type ms_boolType = typeof(System.Boolean);	
		/// <summary>
		/// Maps each window event key to the set of nodes to evaluate when that event arrives.
		/// Nodes in one tree share a single instance through the WindowExpressions setter.
		/// </summary>
		protected Dictionary<WindowEventKey, HashSet<Expression>> m_windowExpressions = null;	
		private List<EventHistory> m_cascadingEventHistories = null;	
		protected object m_usageLock = new object();
        /// <summary>
        /// Changed only through Interlocked, so two threads cannot both evaluate the same tree at
        /// once. Only the root's copy of this field is used as the tree lock.
        /// </summary>
        protected int m_evaludationLock = 0; // 0 = is unlocked, 1 = is locked
        private EvaluationContext m_evaluationContext = null;

		/// <summary>
		/// Raised when a root or virtual root expression has been evaluated
		/// </summary>
		internal event EventHandler<EvaluatedEventArgs> Evaluated;

        #region Properties
		/// <summary>
		/// Gets or set descriptive information about the expression
		/// </summary>
        public String Description { get; set; }

		/// <summary>
		/// Gets or sets the parent expression.  This member is
		/// used for reconstructing an expression tree at deserialization time.
		/// </summary>
		[XmlIgnore]
		internal virtual Expression Parent { get;  set;	}

        /// <summary>
		/// String keys that identify Session factories
		/// </summary>
		[XmlIgnore]
		internal virtual Dictionary<WindowEventKey, HashSet<Expression>> WindowExpressions
		{
			get
			{
				return m_windowExpressions;
			}
			set
			{
				m_windowExpressions = value;
			}
		}
        public bool IsVirtualRoot { get; set; } = false;
        [XmlIgnore]
        public bool IsEvaluatingAsRoot { get; set; } = false;
        [XmlIgnore]
		public virtual Expression Root
		{
			get
			{
				Expression expr = this;
				while (expr.Parent != null)
				{
					expr = expr.Parent;
				}
				return expr;
			}
		}

        [XmlIgnore]
        public virtual Expression VirtualRoot
        {
            get
            {
                Expression expr = this;
                while (expr.Parent != null && !expr.IsVirtualRoot)
                {
                    expr = expr.Parent;
                }
                return expr;
            }
        }

        [XmlIgnore]
        internal virtual bool IsRoot
		{
			get
			{
				return (this.Parent == null);
			}
		}
        /// <summary>
        /// unique key (1-1) to each expression returned on new instance
        /// </summary>
        public Guid Key { get; set; }

        /// <summary>
        /// Return the ValueType of this Expression (e.g. System.Boolean, 
        /// System.Int32, System.Double, System.String
        /// </summary>
        internal abstract System.Type ValueType { get; }

        /// <summary>
        /// Gets or sets the temporal constraints associated with the expression
        /// </summary>
		public List<TemporalConstraint> TemporalConstraints { get; set; }

        [XmlIgnore]
		internal bool HasTemporalConstraints
		{
			get
			{
				bool hasTemporalConstraints = (TemporalConstraints != null) && (TemporalConstraints.Count > 0);
				return hasTemporalConstraints;
			}
		}
        
        /// <summary>
        /// Built lazily with one history per temporal constraint, in the same order. If constraints
        /// are added after the first read, they get no history. Without constraints this returns an
        /// empty list that stays cached.
        /// </summary>
        [XmlIgnore]
		internal List<EventHistory> EventHistories
		{
			get
			{
				if (HasTemporalConstraints)
				{
					if (m_cascadingEventHistories == null)
					{
						m_cascadingEventHistories = new System.Collections.Generic.List<EventHistory>();
						for (int i = 0; i < TemporalConstraints.Count; i++)
						{
							EventHistory eventHistory = new EventHistory();
							eventHistory.TemporalConstraint = TemporalConstraints[i];
							m_cascadingEventHistories.Add(eventHistory);
						}
					}
				}
                else
                {
                    if (m_cascadingEventHistories == null)
                    {
                        m_cascadingEventHistories = new System.Collections.Generic.List<EventHistory>();
                    }
                }			
                return m_cascadingEventHistories;
			}
		}

        public bool IsPassive { get; set; } = false;

        [XmlIgnore]
        internal EvaluationContext EvaluationContext
        {
            get { return m_evaluationContext; }
            set { m_evaluationContext = value; }
        }

        [XmlIgnore]
        internal object UsageLock
		{
			get
			{
				return m_usageLock;
			}
		}

        [XmlIgnore]
        internal bool UsageLoaded { get; set; } = false;
		#endregion

        #region Constructors
        public Expression()
        {
            Description = string.Empty;
            IsEvaluatingAsRoot = false;
            IsVirtualRoot = false;
        }
        #endregion

        #region Abstract Methods
        internal abstract object Evaluate(BaseWindowEventArgs args);
		public abstract UInt32 Version { get; set; }
		#endregion

		#region Internal Methods
		/// <summary>
		/// Called by the provide framework when an item in this expression
		/// has changed.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="args"></param>
		internal virtual void ApplyUpdate(WindowEventKey key, EventArgs args)
		{
		}
		
		/// <summary>
		/// Handle transitional state resetting
		/// </summary>
		internal virtual void ResetTransientStates()
		{
		}

		/// <summary>
		/// Handle non-transitional evaluator state resetting
		/// </summary>
		internal virtual void ResetNonTransientStates()
		{
		}

		/// <summary>
		/// Get a dictionary that maps each unique key to it's expression node
		/// </summary>
		/// <returns></returns>
		internal IDictionary<Guid,Expression> GetExpressionMap()
		{
			Dictionary<Guid, Expression> expressionMap = new Dictionary<Guid, Expression>();

			foreach(Expression expr in TraversePreOrder(this))
			{
				Guid key = expr.Key;
				if(key != System.Guid.Empty)
				{
					if(expressionMap.ContainsKey(key) == false)
					{
						expressionMap[key] = expr;
					}
				}
			}
			
			return expressionMap;
		}

		/// <summary>
		/// Get an IList of Expression objects for this expression tree.  The
		/// list will be in pre order as a result of traversing in preorder.
		/// </summary>
		/// <returns></returns>
		internal IList<Expression> GetExpressionList()
		{
			List<Expression> list = new List<Expression>();
			
			foreach(Expression expr in TraversePreOrder(this))
			{
				list.Add(expr);
			}

			return list;
		}

		/// <summary>
		/// Ratifies this Expression.  At a minimum, this method should perform
		/// per instance validation.  May be derived by other expression to perform
		/// instance validation.
		/// </summary>
		internal void Ratify()
		{
			// validate temporal constraints
			if(HasTemporalConstraints)
			{
				// Only the last constraint may have an undefined begin time or keep its history.
				// Every earlier one hands its latest event on and must be cleared, which matches
				// how TestTemporalConstraints cascades.
				int max = TemporalConstraints.Count - 1;
				for(int i=0; i<=max; i++)
				{
					TemporalConstraint tc = TemporalConstraints[i];
					if(tc.IsBeginTimeUndefined && (i < max))
					{
						throw new ApplicationException("A temporal constraint with undefined begin time cannot be nested inside another temporal constraint.");
					}
					if(tc.EraseHistory == false && (i < max))
					{
						throw new ApplicationException("A temporal constraint nested inside another temporal constraint must have 'true' value for its EraseHistory property.");
					}
				}
			}
		}

		/// <summary>
		/// Clear the entire history conditionally. Exit early
		/// if the last temporal constraint in the list is a conditional
		/// pass-thru node.
		/// </summary>
		internal void ClearHistoryConditionally()
		{
			if(HasTemporalConstraints)
			{
				foreach(EventHistory eventHistory in EventHistories)
				{
					if(eventHistory.TemporalConstraint.EraseHistory == true)
					{
						eventHistory.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Lock the evaluator. The return value indicates whether the
		/// evaluation can proceed.
		/// </summary>
		/// <returns>true if the evaluation can proceed, false otherwise </returns>
		internal bool TryLockEvaluation()
		{
			bool result = false;
			// Succeeds only when the flag moves from 0 to 1, so exactly one caller gets true until
			// UnlockEvaluation sets it back to 0.
			if (0 == Interlocked.CompareExchange(ref m_evaludationLock, 1, 0))
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Unlock the evaluator
		/// </summary>
		internal void UnlockEvaluation()
		{
			Interlocked.Exchange(ref m_evaludationLock, 0);
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Evaluate the root of this expression.
		/// </summary>
		/// <param name="args"></param>
		protected void EvaluateRoot(BaseWindowEventArgs args)
		{
            if (IsPassive == false) // Passive expressions don't ever evaluate at runtime, they are called from code causing the Session to change state
            {
                // The lock is taken on the root, but evaluation starts at the virtual root. Nested
                // virtual roots therefore share one lock for the whole tree.
                if (Root.TryLockEvaluation())
                {
                    // On success the lock is not released here. OnEvaluated releases it when no
                    // Evaluated handler is attached, so with a handler attached it stays locked
                    // until that handler's side unlocks it. Only exceptions unlock it directly.
                    try
                    {
                        VirtualRoot.IsEvaluatingAsRoot = true;
                        VirtualRoot.Evaluate(args);
                        VirtualRoot.IsEvaluatingAsRoot = false;
                    }
                    catch (UsageDataNotReadyException)
                    {
                        Root.UnlockEvaluation();
                        IPALogger.Instance.WriteEvent(LogFile.RecordType.Warn, $"Rule evaluation was aborted because usage data was not ready. Root expression key: {Root.Key}");
                    }
                    catch (Exception ex)
                    {
                        Root.UnlockEvaluation();
                        IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, "Exception from EvaluateRoot() for Expression Key: " + Key.ToString() + "> " + ex.Message);
                    }
                }
                else
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Verbose, $"Evaluation was skipped because the root expression {Root.Key} is locked");
                }
            }
		}

		/// <summary>
		/// Perform post evaluation processing. Derived class should
		/// call base functionality if they override.
		/// <param name="result">object The value of the evaluation</param>	
		/// <param name="args">BaseWindowEventArgs</param>
		/// </summary>
		protected virtual void OnEvaluated(Object result, BaseWindowEventArgs args)
		{
			LogEvaluationResult(result);
			// The delegate is copied to a local first, so an unsubscribe on another thread cannot
			// null it between the check and the call.
			EventHandler<EvaluatedEventArgs> evaluated = Evaluated;
			if (evaluated != null)
			{
                // Only the root and virtual roots raise Evaluated. Inner nodes just log their
                // result.
                if (IsRoot || IsVirtualRoot)
                {
                    EvaluatedEventArgs evaluatedArgs = new EvaluatedEventArgs(result, args);
                    evaluated(this, evaluatedArgs);
                }
			}
			else
			{
                // With no subscriber, nobody else will release the tree lock, so a root or virtual
                // root that is evaluating as root releases it here.
                if ((IsRoot || IsVirtualRoot) && IsEvaluatingAsRoot)
                {
                    Root.UnlockEvaluation();
                }
            }
		}

		/// <summary>
		/// Add window expression keys to define the set of expressions associated
		/// with a given window.
		/// </summary>
		/// <remarks>
		/// Derived classes should override this method to register the 
		/// window event keys.
		/// </remarks>
		protected virtual void AddWindowExpressionKeys()
		{
		}

		/// <summary>
		/// Add a window event key into the "WindowExpressions" table so that
		/// this node will get evaluated properly assuming that the window
		/// call this node to process.
		/// </summary>
		/// <param name="key">string</param>
		protected virtual void AddWindowExpressionKey(WindowEventKey key)
		{
			if(m_windowExpressions != null)
			{
				if(m_windowExpressions.ContainsKey(key) == false)
				{
					// With a null table the key is silently not registered, so the node never
					// evaluates on that event. The set keeps one entry per node even if it is
					// registered twice.
					m_windowExpressions[key] = new HashSet<Expression> { this };
				}
				else
				{
					m_windowExpressions[key].Add(this);
				}
			}
		}

        /// <summary>
		/// Update the time windows and remove and event timestamps that have expired
		/// </summary>
        protected virtual void UpdateEventHistories()
        {
            foreach (EventHistory eventHistory in EventHistories)
            {
                // Each time window is moved to the current clock before expired timestamps are
                // trimmed, so the event counts reflect the present moment.
                eventHistory.TemporalConstraint.UpdateTimeWindow(DateTime.Now);
                eventHistory.TrimExpiredEvents();
            }
        }

		/// <summary>Evaluate the temporal constraints
		/// </summary>
		protected bool TestTemporalConstraints()
		{
            if (Root.UsageLoaded == false)
            {
                throw new UsageDataNotReadyException();
            }
			bool value = false;
            UpdateEventHistories();
			// Histories cascade. When constraint i meets its threshold, its newest timestamp
			// becomes one event of constraint i+1 and history i is cleared. For example, with
			// thresholds 3 and 2, three events in the first window add one event to the second.
			// The result is true only after the last constraint is met.
			int maxEventHistory = EventHistories.Count - 1;
			for(int i=0; i<EventHistories.Count; i++)
			{
				EventHistory eventHistory = EventHistories[i];
				TemporalConstraint temporalConstraint = eventHistory.TemporalConstraint;
				
				if(temporalConstraint.IsThresholdMet(eventHistory.EventCount)==false)
				{
					break;
				}
				else
				{					
					if(i < maxEventHistory)
					{
						// The threshold was met, so the log is assumed to hold at least one event.
						// With an empty log the index would be -1.
						int lastEvent = eventHistory.ReadOnlyEventLog.Count-1;
						EventHistories[i + 1].AddEvent(eventHistory.ReadOnlyEventLog[lastEvent]);

						eventHistory.Clear();
					}
					else
					{
						value = true;
						break;
					}
				}
			}
			return value;
		}

		/// <summary>
		/// Log usage data for this expression
		/// </summary>
		protected void LogUsage()
		{
			// Only the first constraint records raw events. The later ones are fed by the cascade
			// in TestTemporalConstraints.
			if(HasTemporalConstraints == false)
				return;

            bool lockTaken = false;
            object usageLock = null;
            try
            {
                // Assigning inside the call lets the finally block release exactly the object that
                // was locked. lockTaken prevents an Exit call when Enter did not succeed.
                Monitor.Enter(usageLock = Root.UsageLock, ref lockTaken);
                EventHistories[0].AddEvent(DateTime.Now);
            }
            finally
            {
                if (lockTaken) Monitor.Exit(usageLock);
            }
		}

		/// <summary>
		/// Traverse the Expression tree in preorder
		/// </summary>
		/// <param name="root">GP.Engine.Expression.Expression to traverse</param>
		/// <returns></returns>
		protected System.Collections.IEnumerable TraversePreOrder(Expression root)
		{
            yield return root;

            // Only binary, Not, Session and Query nodes are walked into. Children of any other
            // unary or composite type are not visited, so they are missing from GetExpressionMap
            // and GetExpressionList.
            if (root is BinaryExpression)
			{
				BinaryExpression binary = root as BinaryExpression;
				if (binary.Left != null)
				{					
                    foreach(Expression child in this.TraversePreOrder(binary.Left))
                    {
                        yield return child;
                    }                    
					
				}
				if (binary.Right != null)
				{					
                    foreach (Expression child in this.TraversePreOrder(binary.Right))
                    {
                        yield return child;
                    }                  
				}
			}
            else if (root is NotExpression)
			{
				NotExpression unary = root as NotExpression;
				
				foreach(Expression child in this.TraversePreOrder(unary.Operand))
                {
                    yield return child;
                }
            }
			else if (root is Session)
			{
				Session session = root as Session;

				// StateCriteria and ComparisonCriteria are optional, like ResetCriteria.
				if(session.StateCriteria != null)
				{
					foreach(Expression child in this.TraversePreOrder(session.StateCriteria))
                    {
                        yield return child;
                    }
				}
                
				if(session.ComparisonCriteria != null)
				{
					foreach(Expression child in this.TraversePreOrder(session.ComparisonCriteria))
                    {
                        yield return child;
                    }
				}
                
				if(session.ResetCriteria != null)
				{
					foreach(Expression child in this.TraversePreOrder(session.ResetCriteria))
                    {
                        yield return child;
                    }                    
				}
			}
			
			else if (root is QueryExpression)
			{
				QueryExpression q = root as QueryExpression;

				if (q.Parameters != null && q.Parameters.Count > 0)
				{
					foreach(ParameterDefinition parameterDefinition in q.Parameters)
					{
						foreach(Expression child in TraversePreOrder(parameterDefinition.Value))
                        {
                            yield return child;
                        }
					}
				}
			}
		}

		protected virtual void LogEvaluationResult(Object result)
		{
    		// Compares for exact equality with these flag combinations, so any extra flag in the
    		// level turns this logging off.
    		if(IPALogger.Instance.CurrentLoggingLevel == (LogFile.LoggingLevel.Date | LogFile.LoggingLevel.Detail)
            || IPALogger.Instance.CurrentLoggingLevel == (LogFile.LoggingLevel.Date | LogFile.LoggingLevel.Verbose))
            {
                string path = Key.ToString();
                Expression e = this;
                while (e.Parent != null)
                {
                    e = e.Parent;
                    // Builds a path from this node up to the root. For example, "c<-b<-a" means
                    // node c under b under a.
                    path += "<-" + e.Key.ToString();
                }
                String value = (result == null) ? ("fail") : (result.ToString());
                string logMessage = $"{GetType().Name} evaluated to {value}. Path: [{path}] - ThreadId: [{Thread.CurrentThread.ManagedThreadId}]";
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Details, logMessage);
			}
		}
        
        #region GP.Engine.Expression.ICloneable Members

        public object Clone()
		{
			// Cloning is a round trip through XmlSerializer. Members marked XmlIgnore, such as
			// Parent, WindowExpressions, locks and histories, are not copied, and derived types
			// must be listed in XmlInclude. Any failure returns null.
			Object clone = null;

			try
			{	
				string xml = null;

				// serialize this object

				XmlSerializer serializer = new XmlSerializer(this.GetType());
				using(StringWriter writer = new StringWriter())
				{
					serializer.Serialize(writer,this);
					xml = writer.ToString();					
				}
				
				// deserialize this object

				using(XmlReader reader = new XmlTextReader(new StringReader(xml)))
				{
					clone = serializer.Deserialize(reader);
				}				
			}
			catch
			{				
			}
			return clone;
		}

		#endregion

		#endregion
	}
}
