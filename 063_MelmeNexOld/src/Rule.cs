namespace MelmeNex.Old
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading;
  using System.Text;
  using System.Xml.Serialization;
  using MelmeNex.Old.Engine;
  using MelmeNex.Old.Engine.Expression;
  using MelmeNex.Old.Interfaces;
  using MelmeNex.Old.Security;
  using MelmeNex.Old.Utilities;

  /// <summary>
  /// Rule object, consisting of a criteria, consequence
  /// </summary>
  [Serializable]
  public class Rule : IUsageDataPersistence, ICloneable
  {
    private const uint SCHEMA_VERSION = 2;
    public const string XML_ROOT = "Rule";

    public delegate void RulePassedHandler(Rule sender);
    public delegate void RuleFailedHandler(Rule sender);

    /// <summary>
    /// Rule events
    /// </summary>
    public event RulePassedHandler RulePassedEvent;
    public event RuleFailedHandler RuleFailedEvent;

    public event LoadUsageHandler LoadUsageFailedEvent;

    #region Private members
    private EvaluationContext m_evaluationContext = new EvaluationContext();
    /// <summary>
    /// Criteria that acts as a guard to whether the consequence (Action) gets executed
    /// </summary>
    private Expression m_criteria;
    /// <summary>
    /// Whether or not the rule should be evaluated on events.
    /// </summary>
    private bool m_enabled;
    private int m_completedActionsCount;
    private int m_finishActionCount;
    private IDictionary<Guid, Expression> m_expressionMap = null;
    private IList<Expression> m_expressionList = null;
    private bool m_PrePerformActionsDoneOnce = false;

    #endregion

    #region Public List

    public string Description { get; set; }

    public static volatile bool s_abortLoad = false;


    #endregion


    public Rule()
    {
      Initialize();
    }

    public Rule(Expression expression)
    {
      Initialize();
      Criteria = expression;
    }

    protected void Initialize()
    {
      Actions = new ActionList();
      Enabled = true;
      MetaDataFields = new List<MetaDataField>();

      Signature = string.Empty;
      Description = string.Empty;
    }

    public uint Version
    {
      get
      {
        return SCHEMA_VERSION;
      }
      set
      {
        // Only schema version 2 is accepted; any other value, such as from deserialization,
        // throws.
        if (value != SCHEMA_VERSION)
        {
          throw new IncompatibleVersionException(Version);
        }
      }
    }

    public bool Enabled
    {
      get
      {
        // A rule found corrupt by Validate reports disabled whatever m_enabled holds.
        return !IsCorrupt && m_enabled;
      }
      set
      {
        m_enabled = value;
      }
    }

    public Guid GUID { get; set; }

    public Expression Criteria
    {
      get
      {
        return m_criteria;
      }
      set
      {
        if (m_criteria != value)
        {
          // Handlers are moved from the old criteria root to the new one so only the current
          // criteria triggers actions.
          DetachActions();
          m_criteria = value;
          AttachActions();

          if (m_criteria != null)
          {
            m_criteria.EvaluationContext = EvaluationContext;
          }
        }
      }
    }

    public ActionList Actions { get; set; }

    public List<MetaDataField> MetaDataFields { get; set; }

    public string Signature { get; set; }

    [XmlIgnore]
    public bool IsCorrupt { get; private set; }

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    /// <summary>
    /// Determines if rule is expired
    /// </summary>
    [XmlIgnore]
    public bool IsExpired
    {
      get
      {
        return IsRuleExpired();
      }
    }

    [XmlIgnore]
    public IDictionary<Guid, Expression> ExpressionMap
    {
      // The map is built once from the criteria and cached; it is not rebuilt if Criteria is set
      // to something else later.
      get
      {
        if (m_expressionMap == null)
          m_expressionMap = Criteria.GetExpressionMap();
        return m_expressionMap;
      }
    }

    /// <summary>
    /// Gets collection of expressions in the criteria.
    /// </summary>
    [XmlIgnore]
    public IList<Expression> Expressions
    {
      get
      {
        if (m_expressionList == null)
          m_expressionList = Criteria.GetExpressionList();
        return m_expressionList;
      }
    }

    [XmlIgnore]
    public EvaluationContext EvaluationContext
    {
      get
      {
        return m_evaluationContext;
      }
      set
      {
        m_evaluationContext = value;
      }
    }

    protected void EvaluatedHandler(object sender, EvaluatedEventArgs args)
    {
      // Transient state is reset on every evaluation, whatever the result.
      Criteria.ResetTransientStates();
      object evalResult = args.EvaluationResult;
      // Only a boolean true runs the actions; null, false or a non-boolean result just unlocks the
      // criteria.
      if (evalResult != null && evalResult is bool && (bool)evalResult)
      {
        PerformActions(args);
      }
      else
      {
        Criteria.UnlockEvaluation();
      }
    }

    protected void PerformActions(EvaluatedEventArgs args)
    {
      IPALogger.Instance.WriteEvent(LogFile.RecordType.MessageLog, string.Format("Rule '{0}' evaluated to true, {1} actions are present", this.GUID, this.Actions.Count));
      PrePerformActions();
      // Without at least one passed and one failed SignalAction nothing would unlock the criteria
      // after execution, so the actions are skipped and the criteria unlocked here.
      if (m_finishActionCount < 2) //if there's less than 2 'finished actions' then we can't nobody knows when we are done.
      {
        string msg = string.Format("Need 2 SignalAction's instead of {0} for rule {1}.  Will not execute actions because Criteria will not be unlocked", m_finishActionCount, this.GUID);
        IPALogger.Instance.WriteEvent(LogFile.RecordType.MessageLog, msg);
        Criteria.UnlockEvaluation();
        return;
      }

      try
      {
        RuleExecutor ruleExecutor = new RuleExecutor();
        //If this execution is done from user interaction, then this event's window element will
        //be the parent window.  This is used for more than just window jumping, just in case.
        //This could probably be moved to evaluation context, however the window element would 
        //be a temporary copy.  That requires changing all expressions.
        QueueCollectionOfActionsToExec(ruleExecutor, args.FiredEventArgs.WindowElement, null);
        ruleExecutor.DoExecution();
      }
      catch (Exception e)
      {
        IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, string.Format("Rule '{0}' failed to execute its actions: {1}", this.GUID, e.Message));
        Criteria.UnlockEvaluation();
        return;
      }
    }

    /// <summary>
    /// Adds actions to the action execution queue.
    /// </summary>
    internal void QueueCollectionOfActionsToExec(RuleExecutor ruleExecutor, IWindowIdentification winIdentification, ActionDataContainer triggerAction)
    {
      // If the executor lock is not obtained, nothing is queued for this call.
      if (ruleExecutor.GetLock()) //prevent more from entering
      {
        try
        {
          bool canExecute;
          foreach (var action in Actions)
          {
            try
            {
              //No dependency and there is no parent action
              canExecute = false;

              // With no trigger action only top-level actions, those with an empty
              // DependentUponId, are queued.
              if (triggerAction == null) //the trigger is proxy for a rule execution (rule causes the action)
              {
                if (action.Header.DependentUponId == Guid.Empty) //this is a rule level action.
                {
                  canExecute = true;
                }
              }
              else if (triggerAction.Header.Id != Guid.Empty && action.Header.DependentUponId == triggerAction.Header.Id)
              {
                // Dependents whose condition is not met stay marked DidNotRun.
                action.Result = ActionResult.DidNotRun; //start off setting the result
                if (!action.Header.DependentUponIdFailure && triggerAction.Result == ActionResult.Passed)
                {
                  canExecute = true;
                }
                else if (action.Header.DependentUponIdFailure && triggerAction.Result != ActionResult.Passed)
                {
                  canExecute = true;
                }
              }
              if (canExecute)
              {
                IActionService actionService = ActionServiceMetaFactory.Instance.RequestService(action.Header.Classification);

                if (action is SignalActionDataContainer)
                {
                  IPALogger.Instance.WriteEvent(LogFile.RecordType.MessageLog, string.Format("SignalAction {0} is being executed", (action as SignalActionDataContainer).SignalType));
                }
                else
                {
                  IPALogger.Instance.WriteEvent(LogFile.RecordType.MessageLog, string.Format("Action '{0}' is being executed", action.Header.Classification));
                }

                action.ResetResult(); //every time that the action is thrown into the queue, set default values for it.
                action.Element = winIdentification;
                //allow sevice prepare action interface to do last minute work.
                //ex: SQLExecute may need to deploy SQL
                action.ActionData = actionService.PrepareActionData(action.ActionData);
                action.ExpressionVariables = EvaluationContext.Variables;
                ruleExecutor.AddToQueue(actionService, this, action);
              }
            }
            catch (KeyNotFoundException) //couldn't find action! maybe it hadn't been programmed yet
            {
              IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, String.Format("Could not execute action: {0}", action.Header.Classification));
            } //end catch
          }//end for each loop
        }
        finally
        {
          // The lock must be released even when queuing throws, or the executor will not run later
          // actions.
          ruleExecutor.ReleaseLock(); //always release this otherwise the ruleExecutor will not execute the next actions
        }
      }//end lock
    }

    /// <summary>
    /// Prepare for Execution work.
    /// </summary>
    protected void PrePerformActions()
    {
      // The completed count restarts on every run so ActionCompleted compares against this run
      // only.
      m_completedActionsCount = 0;
      foreach (var a in Actions)
      {
        a.ResetResult();

        // Handlers are attached and finish actions counted only on the first run; doing it again
        // would subscribe twice and inflate m_finishActionCount.
        if (!m_PrePerformActionsDoneOnce)
        {
          if (a.Header.Classification == SignalActionService.CLASSIFICATION)
          {
            (a as SignalActionDataContainer).SignalEvent += new SignalActionDataContainer.SignalHandler(Rule_SignalEvent);
            //see if this signal action is actionfailed or actionpassed.  
            //Either of these two evenets should count has 1 of 2 options to exit the execution
            if (((a as SignalActionDataContainer).SignalType == SignalActionTypes.ActionPassed ||
                (a as SignalActionDataContainer).SignalType == SignalActionTypes.ActionFailed) && !m_PrePerformActionsDoneOnce)
            {
              m_finishActionCount++; //increase the var if this is the exit condition.
            }
          }
          else
          {
            a.ActionExecuted += new ActionExecutedHandler(ActionCompleted);
          }
        }
      }

      m_PrePerformActionsDoneOnce = true;
    }

    protected void AttachActions()
    {
      if (Criteria != null)
        Criteria.Root.Evaluated += EvaluatedHandler;
    }

    protected void DetachActions()
    {
      if (Criteria != null)
        Criteria.Root.Evaluated -= EvaluatedHandler;
    }

    public void AddMetaDataField(string key, string value)
    {
      MetaDataField f = new MetaDataField(key, value);
      MetaDataFields.Add(f);
    }

    /// <summary>
    /// Performs an integrity check against this rule, given signature.
    /// If rule is corrupt, this rule will be disabled and errors will be logged.
    /// </summary>
    public void Validate()
    {
      try
      {
        // A signature check that throws is treated the same as a failed check and marks the rule
        // corrupt.
        IsCorrupt = !RuleSignature.Validate(this);
        if (IsCorrupt)
        {
          IPALogger.Instance.WriteEvent(LogFile.RecordType.Warning, string.Format("rule {0} was disabled because tampering was detected", GUID));
        }
      }
      catch (Exception e)
      {
        IsCorrupt = true;
        IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, e.Message);
      }
    }

    public void Ratify()
    {
      foreach (Expression expression in Expressions)
      {
        expression.Ratify();
      }
    }

    /// <summary>
    /// Recursively walk the dependency chain given a parent action.
    /// </summary>
    /// <param name="list"></param>
    public void WalkDependencyChain(List<ActionDataContainer> list)
    {
      // Follows DependentUponId links from the last item, adding each parent found; a chain that
      // loops back to an earlier item would recurse without end.
      if (list.Count > 0 && list[list.Count - 1].Header.DependentUponId != Guid.Empty)
      {
        foreach (ActionDataContainer d in Actions)
        {
          if (d != list[list.Count - 1] && list[list.Count - 1].Header.DependentUponId == d.Header.Id)
          {
            list.Add(d);
            WalkDependencyChain(list);
            break;
          }
        }
      }
    }

    private enum RuleCompletionStatus
    {
      NotSet = 0,
      Passed = 1,
      Failed = 2,
    }

    private void FinishedRoutine(RuleCompletionStatus status, bool clearUsageData)
    {
      try
      {
        if (clearUsageData)
          OnExecutionVotePassed();
      }
      finally
      {
        // The criteria is unlocked before the pass or fail events are raised, so handlers see a
        // rule that can be evaluated again.
        Criteria.UnlockEvaluation();

        //call these last so any unexpected exceptions are handle 1st
        if (status == RuleCompletionStatus.Passed)
          OnRulePassed();
        else if (status == RuleCompletionStatus.Failed)
          OnRuleFailed();
      }
    }

    private void ActionCompleted(object sender, ActionExecutedEventArgs args)
    {
      ActionDataContainer currentAction = (sender as ActionDataContainer);

      m_completedActionsCount++;
      // With no finish signals, the rule ends once every action has reported; usage data is
      // cleared only if all of them passed, and no pass or fail event is raised.
      if (m_finishActionCount == 0 && m_completedActionsCount == Actions.Count)
      {
        //So we are done.  We don't have any more actions.
        //Determine if all ran, that means everything passed.
        bool clearRuleUsage = false;
        bool fail = false;

        foreach (var action in Actions)
        {
          if (action.Result != ActionResult.Passed)
          {
            fail = true;
          }
        }

        clearRuleUsage = !fail;

        FinishedRoutine(RuleCompletionStatus.NotSet, clearRuleUsage);
      }
      else
      {
        //currentAction could be empty.  This event is needed for restrictions for the time being.
        //Ideally this should be rewritten to send a RuleEvent and inherit from that.
        if (currentAction != null)
        { //now go back and pick up the actions that can now execute... this might be stopping
          // A completed action releases the actions that depend on it, matched by id and by
          // whether the dependency is on failure.
          OnCanExecuteNext(currentAction);
        }
      }
    }

    /// <summary>
    /// Notify delegate holders
    /// </summary>
    /// <param name="sender"></param>
    void Rule_SignalEvent(ActionDataContainer sender)
    {
      SignalActionDataContainer actionContainer = sender as SignalActionDataContainer;
      if (actionContainer == null)
        return;

      if (actionContainer.SignalType == SignalActionTypes.ActionPassed)
      {
        // Usage data is cleared only when the signal action is marked as an execution voter.
        FinishedRoutine(RuleCompletionStatus.Passed, actionContainer.Header.IsExecutionVoter);
        return;
      }

      //a signal type of actionfailed or anything else has to fall into this category!
      FinishedRoutine(RuleCompletionStatus.Failed, actionContainer.Header.IsExecutionVoter);
    }

    private void OnExecutionVotePassed()
    {
      foreach (Expression expr in ExpressionMap.Values)
      {
        expr.ClearHistoryConditionally();

        if (expr is Session)
        {
          (expr as Session).ClearContextHistoryConditionally();
        }
      }
    }

    private void OnCanExecuteNext(ActionDataContainer currentAction)
    {
      RuleExecutor ruleExecutor = new RuleExecutor();
      QueueCollectionOfActionsToExec(ruleExecutor, currentAction.Element, currentAction); //now go identify the ones that can go
      Thread thread = new Thread(ThreadProc);
      // Actions run on a new STA thread, which Windows Forms work requires.
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start(ruleExecutor);
    }

    private void ThreadProc(object parm)
    {
      RuleExecutor ruleExecutor = parm as RuleExecutor;
      if (ruleExecutor != null)
        ruleExecutor.DoExecution();
    }

    private bool IsRuleExpired()
    {
      bool ruleExpired = false;
      DateTime now = DateTime.Now;

      if (StartDate.HasValue == true)
      {
        // Being before StartDate also counts as expired; either bound may be absent, and the check
        // uses local time.
        if (now < StartDate)
        {
          ruleExpired = true;
        }
      }

      if (EndDate.HasValue == true)
      {
        if (now > EndDate)
        {
          ruleExpired = true;
        }
      }
      return ruleExpired;
    }


    #region Session serialization/deseriazliation
    private void CreateSessionUsageRecords(List<UsageRecord> usageRecords, Session session)
    {
      Guid exprGuid = session.Key;
      UsageRecord sessionRecord;
      if (session.IsThresholdMet)
      {
        // A met threshold is stored as one record with count -1 instead of the context history;
        // loading treats any -1 key as "threshold met" and skips the contexts.
        sessionRecord = new UsageRecord(GUID, exprGuid, session.IsThresholdMet.ToString(), -1, null);
        usageRecords.Add(sessionRecord);
      }
      else
      {
        int contextCount = session.ContextHistory.Count;
        if (contextCount > 0)
        {
          string serializedContext = "";
          int recordSize = 50;

          XmlSerializer objectWrite = new XmlSerializer(typeof(EvaluationContext));
          for (int i = 0; i < contextCount; i++)
          {
            EvaluationContext context = session.ContextHistory.ElementAt(i);
            using (var writer = new System.IO.StringWriter()){
              objectWrite.Serialize(writer, context);

              //convert string to bytes
              string xmlContext = writer.ToString();
              var encoding = new UTF8Encoding();

              serializedContext = Convert.ToBase64String(encoding.GetBytes(xmlContext));

              //Chop it up into 50 byte chunks and create usage records out of it.
              int startPos = 0;
              int currentHandle;
              bool done = true;
              int timestampHandle = 0;
              string currentStr;
              // An empty serialized string produces no records at all for that context.
              if (serializedContext.Length > 0)
              {
                done = false;
              }
              while (!done)
              {
                // Takes a full 50-character chunk or whatever remains, so the last chunk may be
                // shorter; the loop ends once startPos reaches the string length.
                currentHandle = serializedContext.Length - startPos > recordSize ? recordSize : serializedContext.Length - startPos;
                currentStr = serializedContext.Substring(startPos, currentHandle);
                startPos += currentHandle;
                // Each chunk of one context gets the context's evaluation time plus 0, 1, 2...
                // milliseconds so the chunks keep distinct timestamps; a 120-character Base64
                // string gives chunks of 50, 50 and 20 at +0, +1 and +2 ms, all sharing count i.
                usageRecords.Add(new UsageRecord(GUID, exprGuid, currentStr, i, context.EvalutionTime.AddMilliseconds(timestampHandle++)));
                if (serializedContext.Length <= startPos)
                {
                  done = true;
                }
              }
            }
          }
        }
      }
    }

    private void RebuildSessionUsageData(Dictionary<Guid, Dictionary<int, List<UsageRecord>>> sessionUsageData)
    {
      XmlSerializer objectRead = new XmlSerializer(typeof(EvaluationContext));
      foreach (Guid key in sessionUsageData.Keys)
      {
        try
        {
          if (s_abortLoad)
            return;

          // A -1 record marks the session threshold as met, so its other chunks for this key are
          // not decoded.
          if (sessionUsageData[key].ContainsKey(-1))
          {
            (ExpressionMap[key] as Session).IsThresholdMet = true;
            continue;
          }

          foreach (int i in sessionUsageData[key].Keys)
          {
            string serializedContext = "";

            // Chunks are joined in record-number order; joining in any other order would break the
            // Base64 and the deserialize below would throw.
            var values = sessionUsageData[key][i].OrderBy(r => r.RecordNumber);

            foreach (UsageRecord record in values)
            {
              serializedContext += record.Value;
            }
            byte[] data = Convert.FromBase64String(serializedContext);
            string decodedContext = Encoding.UTF8.GetString(data);
            using (var reader = new System.IO.StringReader(decodedContext))
            {
              EvaluationContext context = (EvaluationContext)objectRead.Deserialize(reader);

              //Take the Session out of the rule which will list the session's proper context..
              (ExpressionMap[key] as Session).ContextHistory.AddLast(context);
            }
          }
        }
        catch (Exception e)
        {
          LoadUsageEventArgs args = new LoadUsageEventArgs();
          args.RuleGuid = GUID;
          args.Message = e.Message;
          args.StackTrace = e.StackTrace;

          OnLoadUsageFailed(args);
          IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, string.Format("Expression node for GUID {0} threw the following exception during RebuildSessionUsageData in Rule: {1}.", key, e.Message));
          (ExpressionMap[key] as Session).ContextHistory.Clear();
        }
      }
    }

    private void OnLoadUsageFailed(LoadUsageEventArgs loadUsageEventArg)
    {
      LoadUsageHandler handler = LoadUsageFailedEvent;
      if (handler != null)
      {
        handler(loadUsageEventArg);
      }
    }

    #endregion
    #region IUsageDataPersistence Members


    void IUsageDataPersistence.LoadUsageData(IEnumerable<UsageRecord> usageRecords)
    {
      // Null or empty input leaves the current usage data untouched.
      if (usageRecords == null || usageRecords.Count() == 0)
        return;

      IPALogger.Instance.WriteEvent(LogFile.RecordType.InformationLog, String.Format("loading usage data for rule {0}", GUID));

      Dictionary<Guid, Dictionary<int, List<UsageRecord>>> temporarySessionRecords = new Dictionary<Guid, Dictionary<int, List<UsageRecord>>>();

      lock (Criteria.UsageLock)
      {
        foreach (UsageRecord record in usageRecords)
        {
          // Setting s_abortLoad from another thread stops loading between records, leaving
          // whatever has been restored so far.
          if (s_abortLoad)
            return;

          if (ExpressionMap.ContainsKey(record.ExpressionGuid))
          {
            Expression expr = ExpressionMap[record.ExpressionGuid];
            if (expr is Session)
            {

              if (!temporarySessionRecords.ContainsKey(expr.Key))
                temporarySessionRecords.Add(expr.Key, new Dictionary<int, List<UsageRecord>>());

              if (!temporarySessionRecords[expr.Key].ContainsKey(record.Count))
                temporarySessionRecords[expr.Key].Add(record.Count, new List<UsageRecord>());
              temporarySessionRecords[expr.Key][record.Count].Add(record);
              continue;
            }
            else
            {
              // For non-session expressions Value holds the index into EventHistories, written by
              // GetUsageData as i.ToString(); a non-numeric value throws here.
              int index = Int32.Parse(record.Value);
              // A missing timestamp, or one on the DateTime.MinValue date, means the record
              // carries a plain count, not an event time.
              if (record.Timestamp == null || record.Timestamp.Value.Date == DateTime.MinValue.Date)
              {
                expr.EventHistories[index].EventCount += (uint)record.Count;
              }
              else
              {
                expr.EventHistories[index].AddEvent(record.Timestamp.Value);
              }
            }
          }
          else
          {
            IPALogger.Instance.WriteEvent(LogFile.RecordType.Warning, String.Format("Expression node for GUID {0} was not found in the rule.", record.ExpressionGuid));
          }
        }//end foreach

        //Sessions have to rebuilt at the end (so if it don't exist it's added later by this call)
        if (temporarySessionRecords.Count > 0)
        {
          RebuildSessionUsageData(temporarySessionRecords);
        }
      }
    }

    IEnumerable<UsageRecord> IUsageDataPersistence.GetUsageData()
    {
      List<UsageRecord> usageRecords = new List<UsageRecord>();

      lock (Criteria.UsageLock)
      {
        foreach (Guid guid in ExpressionMap.Keys)
        {
          Expression expr = ExpressionMap[guid];
          if (expr is Session)
          {
            CreateSessionUsageRecords(usageRecords, expr as Session);
          }
          else if (expr.HasTemporalConstraints)
          {
            List<EventHistory> eventHistories = expr.EventHistories;
            for (int i = 0; i < eventHistories.Count; i++)
            {
              EventHistory eventHistory = eventHistories[i];
              // Histories with no begin time are stored as a single count record with no timestamp
              // instead of one record per event.
              if (eventHistory.TemporalConstraint.IsBeginTimeUndefined)
              {
                UsageRecord record = new UsageRecord(GUID, guid, i.ToString(), (int)eventHistory.EventCount, null);
                usageRecords.Add(record);
              }
              else
              {
                uint count = 0;
                // Events are written newest first, so the cut-off below keeps the most recent
                // ones.
                var events = eventHistory.ReadOnlyEventLog.OrderByDescending(d => d.ToUniversalTime());
                foreach (DateTime eventLog in events)
                {
                  UsageRecord record = new UsageRecord(GUID, guid, i.ToString(), 1, eventLog);
                  usageRecords.Add(record);

                  //1 extra record is desired for working the lifetime out (adding days...)
                  if (eventHistory.TemporalConstraint.Threshold < count)
                    break;
                  ++count;
                }
              }
            }
          }
        }//end foreach
      }
      return usageRecords;
    }

    void IUsageDataPersistence.ClearUsageData()
    {
      lock (Criteria.UsageLock)
      {
        foreach (Expression expr in ExpressionMap.Values)
        {
          if (expr is Session)
          {
            (expr as Session).ClearContextHistory();
          }
          else if (expr.HasTemporalConstraints)
          {
            foreach (EventHistory eventHistory in expr.EventHistories)
            {
              eventHistory.Clear();
            }
          }

        }//end foreach        
      }
    }



    #endregion

    #region ICloneable Members

    public virtual object Clone()
    {
      object _clone = null;

      try
      {
        string xml = null;
        XmlSerializer serializer = new XmlSerializer(GetType());
        using (System.IO.StringWriter writer = new System.IO.StringWriter())
        {
          serializer.Serialize(writer, this);
          xml = writer.ToString();
        }

        // Cloning is a round trip through XML, so members marked XmlIgnore, such as IsCorrupt and
        // EvaluationContext, are not carried over.
        using (System.Xml.XmlReader reader = new System.Xml.XmlTextReader(new System.IO.StringReader(xml)))
        {
          _clone = serializer.Deserialize(reader);
        }
      }
      catch (Exception e)
      {
        string _errorMessage = string.Format("Could not clone {0} due to {1}", GetType().Name, e.Message);
        IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, _errorMessage);
      }

      // Returns null if serialization fails; the error is logged only.
      return _clone;
    }

    #endregion

    public virtual void OnRulePassed()
    {
      RulePassedHandler handler = RulePassedEvent;
      if (handler != null) { handler(this); }
    }

    public virtual void OnRuleFailed()
    {
      RuleFailedHandler handler = RuleFailedEvent;
      if (handler != null) { handler(this); }
    }
  }

  /// <summary>
  /// Rule meta data
  /// </summary>
  public class MetaDataField
  {
    public MetaDataField()
    {
      Name = string.Empty;
      Value = string.Empty;
    }

    public MetaDataField(string name, string value)
    {
      Name = name;
      Value = value;
    }

    public string Name { get; set; }

    public string Value { get; set; }
  }
}
