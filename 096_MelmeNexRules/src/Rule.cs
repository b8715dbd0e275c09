using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using MelmeNex.Core;
using MelmeNex.Security;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Rules
{
  /// <summary>
  /// Business rule executed by the SageRuleEngine.
  /// </summary>
  [Serializable()]
  public class Rule : IUsageDataPersistence, ICloneable
  {
    public const string XML_ROOT = "Rule";

    #region RuleCompetionStatus Enum
    private enum RuleCompletionStatus
    {
      NotSet,
      Passed,
      Failed
    }
    #endregion

    #region Events/Delegates

    // Delegates for the two rule outcomes: passed or failed
    public delegate void RulePassedHandler(Rule sender);
    public delegate void RuleFailedHandler(Rule sender);

    // Rule outcome event definitions
    public event RulePassedHandler RulePassedEvent;
    public event RuleFailedHandler RuleFailedEvent;

    #endregion

    #region Member Variables

    private EvaluationContext m_evaluationContext = new EvaluationContext();
    private Expression m_criteria;
    private bool m_enabled;
    private int m_signalActionCount;
    private IDictionary<Guid, Expression> m_expressionMap;
    private IList<Expression> m_expressionList;
    private RuleCompletionStatus m_rule_signalActionCompletionStatus;
    private ApplicationEventThreadMgr m_threadMgr;
    private OrderedConcurrencyMgr m_concurrencyMgr = ApplicationEventThreadMgr.GetSingleOrderedConcurrencyManagementObject();
    private bool m_PrePerformActionsDone = false;
    private int m_pendingActions;

    #endregion

    #region Constructor(s)

    /// <summary><see cref="Rule"/> class constructor.</summary>
    public Rule()
    {
      Initialize();
    }

    /// <summary><see cref="Rule"/> class constructor.</summary>
    /// <param name="expression">A give expression to use as part of the rule.</param>
    public Rule(Expression expression)
    {
      Initialize();
      Criteria = expression;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Defines the description of a rule.
    /// </summary>
    public string Description
    {
      get;
      set;
    }

    public uint Version
    {
      get;
      set;
    }

    public bool Enabled
    {
      get
      {
        // A rule that failed signature validation always reads as disabled, whatever value was
        // stored.
        return !IsCorrupt && m_enabled;
      }
      set
      {
        m_enabled = value;
      }
    }

    public Guid GUID
    {
      get;
      set;
    }

    public Expression Criteria
    {
      get
      {
        return m_criteria;
      }
      set
      {
        // The Evaluated handler is moved from the old root to the new one. This keeps the rule
        // from reacting to both roots, or to neither.
        if (m_criteria != value)
        {
          DetachActions();

          m_criteria = value;

          AttachActions();

          if (m_criteria != null)
          {
            m_criteria.EvaluationContext = this.EvaluationContext;
            m_criteria.RuleStateContext = this.RuleStateContext;
          }
        }
      }
    }

    /// <summary>
    /// List of actions upon criteria being met
    /// </summary>
    public ActionList Actions
    {
      get; set;
    }

    public List<MetaDataField> MetaDataFields
    {
      get; set;
    }

    public XmlElement XMLSignature
    {
      get; set;
    }

    [XmlIgnore()]
    public bool IsCorrupt
    {
      get;
      private set;
    }

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    [XmlIgnore()]
    public bool IsExpired
    {
      get
      {
        return this.IsRuleExpired();
      }
    }

    [XmlIgnore()]
    public IDictionary<Guid, Expression> ExpressionMap
    {
      get
      {
        // The map is built once, from the first Criteria, and cached. It is not rebuilt when
        // Criteria changes later, and reading it with a null Criteria throws.
        if (m_expressionMap == null)
        {
          m_expressionMap = Criteria.GetExpressionMap();
        }

        return m_expressionMap;
      }
    }

    [XmlIgnore()]
    public IList<Expression> Expressions
    {
      get
      {
        if (m_expressionList == null)
        {
          m_expressionList = Criteria.GetExpressionList();
        }

        return m_expressionList;
      }
    }

    [XmlIgnore()]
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

    [XmlIgnore()]
    public RuleContext RuleStateContext
    {
      get;
      private set;
    }

    #endregion

    #region Public Methods
    
    internal void SetThreadMgt(ApplicationEventThreadMgr threadMgr)
    {
      if (threadMgr == null)
      {
        throw new ArgumentNullException(GetType().Name + ": ThreadMgr arg cannot be null.");
      }
      m_threadMgr = threadMgr;
    }

    //This is for setting the rule persistence related events
    internal void SetRulePersistence(RulePersistence rulePersistEvents)
    {
      this.RuleStateContext.RulePersistenceEvents = rulePersistEvents;
    }

    protected void EvaluatedHandler(object sender, EvaluatedEventArgs args)
    {
    try
    {

      // The transient states are cleared before the result is acted on, whether the criteria
      // matched or not.
      Criteria.ResetTransientStates();

      object result = args.EvaluationResult;

      // Only a boxed true runs the actions. A null or non-bool result is handled the same as
      // false.
      if (result != null && result is bool && (bool)result)
      {
        PerformActions(args);
      }
      else
      {
        // Do not take the sessions into account since they have not performed any actions.
        FinalizeExpressionSettings(RuleExecutionState.Executed);
        // A false result never reaches an action, so the evaluation lock is released here.
        // Otherwise the rule would stay locked.
        UnlockRule();
      }
    }
    catch (Exception)
    {
        //Some malfunctions not related to the rule ocurrs ex: null reference, invalid cast, etc. 
        UnlockRule();
    }
    }

    /// <summary>
    /// Reset comes before unlock, so the next evaluation never sees variables left over from this
    /// one.
    /// </summary>
    protected void UnlockRule()
    {
      //We reset the evaluation context before leaving the evaluation phase
      this.EvaluationContext.Reset();
      RuleStateContext.UnlockEvaluation();
    }

    protected void PerformActions(EvaluatedEventArgs args)
    {
      PrePerformActions();
      AdvisorTraceSource.Instance.TraceInfo(string.Format(   
                   GetType().Name +
                   ": Rule '{0}' evaluated to true, {1} actions are present, {2} signal actions.", GUID, Actions.Count, m_signalActionCount));
      try
      {
        if (args.FiredEventArgs == null)
        {
          throw new ArgumentNullException(GetType().Name + ": No EventArgs passed when performing actions.");
        }
        BaseWindowEventArgs realEventArgs = args.FiredEventArgs as BaseWindowEventArgs;
        ActionsEventDescription eventDescription = null;
        if (realEventArgs != null)
        {
          WindowActionEventDescription windowDescription = new WindowActionEventDescription();
          windowDescription.ExpressionType = realEventArgs.eventType;
          windowDescription.IsTopwindow = realEventArgs.WindowIdKey.IsTopWindow;
          windowDescription.WindowId = realEventArgs.WindowIdKey.Id;
          // A child window takes its top-window Id from TopWindowIdKey. A top window is its own
          // top window.
          windowDescription.TopWindowId = (windowDescription.IsTopwindow) ? realEventArgs.WindowIdKey.Id : realEventArgs.WindowIdKey.TopWindowIdKey.Id;
          windowDescription.AvailWindowEvents = realEventArgs.EventCallbacks;
          windowDescription.WinMsgMonitor = realEventArgs.WinMsgMonitor;
          eventDescription = windowDescription;
        }
        else
        {
          BaseRuleEventArg eventArgs = args.FiredEventArgs;
          eventDescription = new ActionsEventDescription();
          eventDescription.ExpressionType = eventArgs.eventType;
        }

        // When the criteria matched but no action was dispatched, the rule is finished here. No
        // completion callback would ever arrive to do it.
        int spawnedActions = QueueCollectionOfActionsToExec(eventDescription, null);

        if (spawnedActions == 0)
        {
            RuleFinishedRoutine(true);
        }

      }
      catch (Exception)
      {
        //This should always be handled by the global execption architecture
        throw;
      }
    }

    /// <summary>
    /// Picks the actions to dispatch and returns how many were dispatched. With a null trigger,
    /// only actions with no dependency are queued. With a trigger, only actions whose
    /// DependentUponId equals the trigger's Id are considered. A zero return tells the caller that
    /// nothing further will run from this point.
    /// </summary>
    internal int QueueCollectionOfActionsToExec(ActionsEventDescription eventDescription, ActionDataContainer triggerAction)
    {
      int spawnedActions = 0;
      bool queueAction;
      foreach (ActionDataContainer container in Actions)
      {
        try
        {
          queueAction = false;

          if (triggerAction == null)
          {
            //Idle actions (don't have dependencies)
            if (container.Header.DependentUponId == Guid.Empty)
            {
              queueAction = true;
            }
          }
          else
          {
            // An empty trigger Id is never treated as a parent. Without that check, every action
            // with no dependency would be queued again after each completion.
            if (triggerAction.Header.Id != Guid.Empty &&
              container.Header.DependentUponId == triggerAction.Header.Id)
            {
              //Default to blocked (we don't want to block Frequency actions since these have to
              //reset internally).
              container.Result = ActionResult.RequirementNotSatisfied;

              // A normal dependent runs only when its parent Completed. A dependent flagged
              // DependentUponIdFailure runs only when its parent ended in any other result. Each
              // dependent therefore runs on exactly one of the two branches.
              if (!container.Header.DependentUponIdFailure && triggerAction.Result == ActionResult.Completed)
              {
                queueAction = true;
              }
              else if (container.Header.DependentUponIdFailure && triggerAction.Result != ActionResult.Completed)
              {
                queueAction = true;
              }
            }
          }

          if (queueAction)
          {
            IActionService service = AdvisorSystem.Instance.RequestService(container.Header.Classification) as IActionService;
            // An action whose classification has no IActionService is skipped without being
            // counted. If no action is counted, the rule finishes at once instead of waiting for a
            // completion event.
            if (service != null)
            {
              //Debug: to trace execution ordering
              if (container is SignalActionDataContainer)
              {
                  AdvisorTraceSource.Instance.TraceInfo(string.Format("SignalAction {0} is being executed", ((SignalActionDataContainer)container).SignalType));
              }
              else
              {
                  AdvisorTraceSource.Instance.TraceInfo(string.Format("Action '{0}' is being executed", container.Header.Classification));
              }

              container.ResetResult();
              container.EventDescription = eventDescription;

              // Prepartion/setup of action data
              container.ActionData = service.PrepareActionData(container.ActionData);

              //evalution variables are set and made available to the actions.
              container.ExpressionVariables = this.EvaluationContext.Variables;

              // Dispatch the action for processing via the service
              System.Threading.Interlocked.Increment(ref m_pendingActions);
              ExecuteAction(service, container);

              // This counts only dispatched work. The dispatched work finishes later, on the
              // thread manager, after this method returns.
              spawnedActions++;
            }
          }

        }
        catch (KeyNotFoundException)
        {
          //don't handle, we're searching a list and looking for a focus window,
          //This could lead to exceptions that could be ignored.
        }
      }

      return spawnedActions;
    }

    private void ExecuteAction(IActionService service, ActionDataContainer actionContainer)
    {
      //Assign the service to each actionContainer and put it on the thread for excution.
      if (service != null)
      {
        // Every action goes through the same OrderedConcurrencyMgr. Actions from this rule
        // therefore run in the order they were queued, not in parallel.
        m_threadMgr.DoSingleOrderedWork((payload) =>
        {
          service.ExecuteAction(this, actionContainer);
        }, m_concurrencyMgr, null);
      }
    }

    private int OnCanExecuteNext(ActionDataContainer currentAction)
    {
      int spawnedActions = QueueCollectionOfActionsToExec(currentAction.EventDescription, currentAction);
      return spawnedActions ;
    }

    /// <summary>
    /// Resets every action's result before a run. Handlers are wired only on the first run. Signal
    /// actions feed Rule_SignalEvent; all other actions feed ActionCompleted.
    /// </summary>
    protected void PrePerformActions()
    {
      // figure out what SignalAction outcome we're expecting
      this.m_rule_signalActionCompletionStatus = RuleCompletionStatus.NotSet;
      m_pendingActions = 0;

      foreach (ActionDataContainer container in Actions)
      {
        container.ResetResult();
        // The guard stops handlers and m_signalActionCount from piling up when the rule fires
        // again. Without it, one completion would raise several ActionCompleted calls and advance
        // the dependency chain more than once.
        if (!m_PrePerformActionsDone)
        {
          if (container.Header.Classification == SignalActionService.CLASSIFICATION)
          {
            ((SignalActionDataContainer)container).SignalEvent += new SignalActionDataContainer.SignalHandler(Rule_SignalEvent);

            if (((SignalActionDataContainer)container).SignalType == SignalActionTypes.Success || ((SignalActionDataContainer)container).SignalType == SignalActionTypes.Failure)
            {
              m_signalActionCount++;
            }
          }
          else
          {
            //All Signal actions in the rule have be counted before hooking up the complete action events
            container.ActionExecuted += new ActionExecutedHandler(ActionCompleted);
          }
        }
      }

      //This to ensure that we do not add the signal event more than once into the action containers
      //This might happen when a frequency rule is triggered more than what the threshold is defined in the rule
      m_PrePerformActionsDone = true;
    }

    /// <summary>
    /// Attaches actions to a criteria.
    /// </summary>
    protected void AttachActions()
    {
      if (Criteria != null)
      {
        Criteria.Root.Evaluated += new EventHandler<EvaluatedEventArgs>(this.EvaluatedHandler);
      }
    }

    /// <summary>
    /// Detaches actions from a criteria.
    /// </summary>
    protected void DetachActions()
    {
      if (Criteria != null)
      {
        Criteria.Root.Evaluated -= new EventHandler<EvaluatedEventArgs>(this.EvaluatedHandler);
      }
    }

    public void AddMetaDataField(string key, string value)
    {
      MetaDataField metaField = new MetaDataField(key, value);
      this.MetaDataFields.Add(metaField);
    }

    public void Validate(XmlNode xmlNode)
    {
      try
      {
        // Validate entire Rule XMLNode with entire XMLSignature by computing a hash
        IsCorrupt = !RuleSignature.Validate(xmlNode);

        if (IsCorrupt)
        {
          AdvisorTraceSource.Instance.TraceWarning(string.Format("rule {0} was disabled because tampering was detected", GUID));
        }
      }
      catch (Exception ex)
      {
        IsCorrupt = true;
        AdvisorTraceSource.Instance.TraceException(ex.Message);
      }
    }
    public void Validate()
    {

      // The rule re-serializes itself and checks the signature over that XML. Any failure in
      // loading or validating is swallowed, and IsCorrupt keeps its previous value.
      XmlSerializer ser = new XmlSerializer(this.GetType());
      using (StringWriter textWriter = new StringWriter())
      {
        XmlSerializerNamespaces names = new XmlSerializerNamespaces();
        ser.Serialize(textWriter, this);
        XmlDocument documentRule = new XmlDocument();
        try
        {
          documentRule.LoadXml(textWriter.ToString());
          Validate(documentRule.SelectSingleNode(XML_ROOT));
        }
        catch (Exception)
        {
        }
      }
    }

    /// <summary>
    /// Whether Rule is valid
    /// </summary>
    /// <returns>Validity</returns>
    public void Ratify()
    {
      foreach (Expression expression in Expressions)
      {
        expression.Ratify();
      }
    }


    internal void ApplyToTrigger(Expression expression, WindowEventKey key, BaseRuleEventArg args)
    {
      // The update is applied only when this call takes the evaluation lock. While a run is in
      // progress, triggers are dropped, not queued.
      if (RuleStateContext.TryLockEvaluation())
      {
        expression.ApplyUpdate(key, args);
      }
    }

    internal bool CanBeDeployedDuringProcessing()
    {
        // The rule can be deployed mid-processing only when none of its actions has the
        // BubbleAction classification.
        ActionDataContainer font = Actions.FirstOrDefault(delegate(ActionDataContainer entry)
        {
            if (String.Compare(entry.Header.Classification, "BubbleAction") == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        });
        return font == null;
    }

    /// <summary>
    /// Extends the list from its last entry toward the root of the dependency chain. Each step adds
    /// the first action whose Id equals the last entry's DependentUponId. The walk stops at an
    /// action with no dependency. A cycle among the actions would recurse without end.
    /// </summary>
    public void WalkDependencyChain(List<ActionDataContainer> list)
    {
      if (list.Count > 0 && list[(list.Count - 1)].Header.DependentUponId != Guid.Empty)
      {
        foreach (ActionDataContainer container in Actions)
        {
          if (container != list[(list.Count - 1)] &&
            list[(list.Count - 1)].Header.DependentUponId == container.Header.Id)
          {
            list.Add(container);
            WalkDependencyChain(list);
            return;
          }
        }
      }
    }

    #endregion Public Methods

    #region Private and protected methods

    /// <summary>
    /// Initializes a rule.
    /// </summary>
    protected void Initialize()
    {
      Actions = new ActionList();
      Enabled = true;
      MetaDataFields = new List<MetaDataField>();
      XMLSignature = new XmlDocument().CreateElement("XMLSignature");
      Description = string.Empty;

      // Sets the signature key on RuleSignature from this constructor, so every Rule that is built
      // sets it again.
      RuleSignature.SetSignatureKey(AdvisorSystem.Instance.GetSignatureKey());

      RuleStateContext = new RuleContext(this);
    }

    #endregion Private and protected methods

    #region Private methods

    /// <summary>
    /// Sends a RuleSignalStatus event to the MainSageRuleEngine to indicate whether a rule
    /// "passed" or "failed".
    /// </summary>
    /// <param name="status">Whether rule status is pass or failed</param>
    private void SendRuleSignalCompletionStausEvent(RuleCompletionStatus status)
    {
      switch (status)
      {
        case RuleCompletionStatus.Passed:
          OnRulePassed();
          break;
        case RuleCompletionStatus.Failed:
          OnRuleFailed();
          break;
      }
    }


    /// <summary>
    /// Called when action is completed
    /// </summary>
    /// <param name="sender">null, since sent on completion from rule</param>
    /// <param name="args">Arguments from a completed action in input, not used here</param>
    private void ActionCompleted(object sender, ActionExecutedEventArgs args)
    {
    try
    {
      //only want owning action to do this check and spawning of others

      ActionDataContainer acontainer = sender as ActionDataContainer;

      bool allActionsCompleted = false;

      // if we didn't spawn any other actions, check to see if the other actions are complete.
      // if so, evaluate signal action results and return status if necessary.
      if (acontainer != null)
      {
        // A completed action queues its dependents. The rule is treated as finished only when no
        // dispatched action is still outstanding.
        OnCanExecuteNext(acontainer);
        if (System.Threading.Interlocked.Decrement(ref m_pendingActions) == 0)
        {
          allActionsCompleted = true;
        }
      }
      else
      {
        // A null sender arrives from Rule_SignalEvent. Once a signal action has reported, the rule
        // is treated as finished.
        allActionsCompleted = true;
      }
      RuleFinishedRoutine(allActionsCompleted);
    }catch(Exception)
    {
        //Some malfunctions not related to the rule ocurrs ex: null reference, invalid cast, etc. 
        UnlockRule();
    }
    }


    private void RuleFinishedRoutine(bool allActionsCompleted)
    {
    try {
      if (allActionsCompleted)
      {
        //we need to capture this before we run the next command because
        //reset executes the ClearUsageInExpressions would clear again.
        RuleCompletionStatus status = this.m_rule_signalActionCompletionStatus;

        ClearUsageInExpressions();

        FinalizeExpressionSettings(RuleExecutionState.Executed);
        UnlockRule();

        // The outcome event is raised after the unlock, so handlers see a rule that can already be
        // evaluated again. A NotSet status raises no event.
        SendRuleSignalCompletionStausEvent(status);
      }
    }catch (Exception)
    {
        //Some malfunctions not related to the rule ocurrs ex: null reference, invalid cast, etc. 
        UnlockRule();
    }
    }

    internal void FinalizeExpressionSettings(RuleExecutionState execState)
    {
      //We only need to go through the session, because we want to finalize
      //their set/commit state
      foreach (Expression expr in this.ExpressionMap.Values)
      {
        if(expr is FrequencyExpression)
          ((FrequencyExpression)expr).FinalizeSettingState(execState);
      }
    }

    /// <summary>
    /// Handles a SignalEvent from an ActionDataContainer.
    /// </summary>
    private void Rule_SignalEvent(ActionDataContainer sender)
    {
      SignalActionDataContainer actionContainer = sender as SignalActionDataContainer;
      if (actionContainer == null) return;

      // Success maps to Passed. Every other signal type, including ones that are not Success or
      // Failure, maps to Failed.
      switch (actionContainer.SignalType)
      {
        case SignalActionTypes.Success:
          this.m_rule_signalActionCompletionStatus = RuleCompletionStatus.Passed;
          break;
        default:
          this.m_rule_signalActionCompletionStatus = RuleCompletionStatus.Failed;
          break;
      }

      ActionCompleted(sender, null);
    }

    /// <summary>
    /// Clears usages in expression transient and history (depending on history type)
    /// </summary>
    private void ClearUsageInExpressions()
    {
      foreach (Expression expr in this.ExpressionMap.Values)
      {
        expr.ClearHistoryConditionally();

        if (expr is Session)
        {
          (expr as Session).ClearContextHistoryConditionally();
        }
      }
    }

    private void UnlogUsageInExpressions()
    {
    }

    /// <summary>
    /// Returns whether the Rule is expired
    /// </summary>
    /// <returns></returns>
    private bool IsRuleExpired()
    {
        bool isExpired = false;

        // The check uses local time. A rule counts as expired both before StartDate and after
        // EndDate, so "expired" also covers rules that have not started yet.
        DateTime now = DateTime.Now;

        if (StartDate != null)
        {
            if (now < StartDate)
            {
                isExpired = true;
            }
        }

        if (EndDate != null)
        {
            if (now > EndDate)
            {
                isExpired = true;
            }
        }

        return isExpired;
    }

    private void CreateSessionUsageRecords(List<UsageRecord> usageRecords, Session session)
    {
      Guid expressionGuid = session.Key;

      // A met threshold is stored as a single record with count -1 and no timestamp.
      // RebuildSessionUsageData looks for exactly that -1 key.
      if (session.IsThresholdMet)
      {
        UsageRecord newRecord = new UsageRecord(this.GUID, expressionGuid, session.IsThresholdMet.ToString(), -1, null);
        usageRecords.Add(newRecord);
      }
      else
      {
        int sessionSize = session.ContextHistory.Count;
        if (sessionSize > 0)
        {
          /*
           * NOTE: Consequential application of the SQL BASE64 algorithm forces a notable
           * line break which limits the length of our usage input. The default value 
           * of 50 seen here ensures the algorithm is applied in a repeated fashion while 
           * maintaining the integrity of the BASE64 algorithm for strings of any length.
           * 
           * Increasing this value will result in a decrease in accuracy of the data retrieved
           * during reconstruction of the string inputted into the database which consequently 
           * increases the probability that the restored input isn't identical to the one inserted.
           * */
          string contextRecord = "";
          // Each context is stored as base64 cut into pieces of 50 characters or fewer. For
          // example, 120 characters become pieces of 50, 50 and 20.
          int recordSize = 50;

          XmlSerializer serializer = new XmlSerializer(typeof(EvaluationContext));

          //foreach context enlisted in the session history
          for (int i = 0; i < sessionSize; i++)
          {
            EvaluationContext context = session.ContextHistory.ElementAt(i);

            //Convert the binary node contents to Base64 data; length is dependent on the number of bytes in the object
            using (StringWriter textWriter = new StringWriter())
            {
              serializer.Serialize(textWriter, context);

              string sourceString = textWriter.ToString();

              //Build a UTF8 encoding state detector to convert the provided Source String to base64
              UTF8Encoding encoding = new UTF8Encoding();

              //Encode the Source String to base64
              contextRecord = Convert.ToBase64String(encoding.GetBytes(sourceString));

              //Store 'recordSize' of the base64 encoded string in the database
              int startIndextId = 0;
              int subLength = 0;
              int subElementIndex = 0;

              string buffer = null;

              do
              {
                subLength = contextRecord.Length - startIndextId > recordSize ? recordSize : contextRecord.Length - startIndextId;

                // Retrieve 'recordSize' of the base64 encoded string
                buffer = contextRecord.Substring(startIndextId, subLength);

                startIndextId += subLength;

                //Create a session entry object with the recovered values and add it to the list
                UsageRecord record = new UsageRecord(this.GUID,
                                                      expressionGuid,
                                                      buffer,
                                                      i,
                                                      context.EvalutionTime.AddMilliseconds(subElementIndex++));

                usageRecords.Add(record);
              }
              while (contextRecord.Length > startIndextId);

            }
          }
        }
      }
    }

    /// <summary>
    /// Rebuilds the session usage data back into the rule
    /// </summary>
    private void RebuildSessionUsageData(Dictionary<Guid, Dictionary<int, List<UsageRecord>>> sessionUsageData)
    {
      XmlSerializer serializer = new XmlSerializer(typeof(EvaluationContext));

      foreach (Guid expressionGuid in sessionUsageData.Keys)
      {
        // Check if threshold is defined for the checkpoiunt. Loaded usage data will have a count of -1 in the first element
        //indicating that the service threshold has been met.
        if (sessionUsageData[expressionGuid].ContainsKey(-1))
        {
          ((Session)ExpressionMap[expressionGuid]).IsThresholdMet = true;
        }
        else
        {
          foreach (int index in sessionUsageData[expressionGuid].Keys)
          {
            string bufferedFragment = "";

            //Order the session data by the Timestamp offsetbefore summing up fragments containing a fragment of the usage input
            IEnumerable<UsageRecord> orderedEntries = sessionUsageData[expressionGuid][index].OrderBy(r => r.Timestamp);

            foreach (UsageRecord record in orderedEntries)
            {
              bufferedFragment += record.Value;
            }

            //recover a 64 based string which will be restored to a regular readable string immediately following it
            //ensure base64 strings are of course of a length that is a multiple of four (4)
            byte[] bufferFragmentBytes = Convert.FromBase64String(bufferedFragment);

            //Decoding based on utf8 encoding using application UTF8 Encoding
            string contextXml = System.Text.Encoding.UTF8.GetString(bufferFragmentBytes);

            using (StringReader textReader = new StringReader(contextXml))
            {
              EvaluationContext context = (EvaluationContext)serializer.Deserialize(textReader);
              ((Session)ExpressionMap[expressionGuid]).ContextHistory.AddLast(context);
            }
          }
        }
      }
    }

    #endregion

    #region IUsageDataPersistence Members

    void IUsageDataPersistence.LoadUsageData(IEnumerable<UsageRecord> usageRecords)
    {
      if (usageRecords == null || usageRecords.Count() == 0)
      {
        return;
      }

      AdvisorTraceSource.Instance.TraceDebug(string.Format("loading usage data for rule {0}", this.GUID));

      Dictionary<Guid, Dictionary<int, List<UsageRecord>>> sessionUsageData = new Dictionary<Guid, Dictionary<int, List<UsageRecord>>>();

      // Loading runs under the criteria's usage lock, so histories are not changed while records
      // are being applied.
      lock (Criteria.UsageLock)
      {
        foreach (UsageRecord record in usageRecords)
        {
          if (ExpressionMap.ContainsKey(record.ExpressionGuid))
          {
            Expression expression = ExpressionMap[record.ExpressionGuid];
            if (expression is Session)
            {
              //We need to deserialize the node contexts; not the events. we organize these by their count as we do for the events
              if(!sessionUsageData.ContainsKey(expression.Key))
              {
                sessionUsageData.Add(expression.Key, new Dictionary<int, List<UsageRecord>>());
              }

              if(!sessionUsageData[expression.Key].ContainsKey(record.Count))
              {
                sessionUsageData[expression.Key].Add(record.Count, new List<UsageRecord>());
              }

              sessionUsageData[expression.Key][record.Count].Add(record);
            }
            else
            {
              // For non-session expressions, Value holds the EventHistories index that
              // GetUsageData wrote with i.ToString().
              int transientCount = Int32.Parse(record.Value);
              // A record with no timestamp, or one dated on MinValue's date, adds a bulk count.
              // Any other record logs a single dated event.
              if (record.Timestamp == null || record.Timestamp.Value.Date == DateTime.MinValue.Date)
              {
                expression.EventHistories[transientCount].EventCount += (uint)record.Count;
              }
              else
              {
                expression.EventHistories[transientCount].AddEvent(record.Timestamp.Value);
              }
            }
          }
          else
          {
            AdvisorTraceSource.Instance.TraceWarning(string.Format("Expression node for GUID {0} was not found in the rule.", record.ExpressionGuid));
          }
        }

        /*
         * Rebuild the session usage data into the rule
         * Note: use the key from the usage record
         * Note: a non-empty session list implies that usage data has been loaded from the database; however, this list may contain zero elements
         * if a new checkpoint with no activity happens to store an empty evaluation context but has none in the history buffer
         * */

        if (sessionUsageData.Count > 0)
        {
          RebuildSessionUsageData(sessionUsageData);
        }
      }
    }

    IEnumerable<UsageRecord> IUsageDataPersistence.GetUsageData()
    {
      List<UsageRecord> usageRecords = new List<UsageRecord>();

      foreach (Guid expressionGuid in ExpressionMap.Keys)
      {
        Expression expression = ExpressionMap[expressionGuid];

        //We need to consider context histories of checkpoints without time traps.
        if (expression is Session)
        {
          this.CreateSessionUsageRecords(usageRecords, expression as Session);
        }
        else if (expression.HasTemporalConstraints)
        {
          List<EventHistory> histories = expression.EventHistories;
          for (int i = 0; i < histories.Count; i++)
          {
            EventHistory history = histories[i];
            // A history with no begin time is saved as one count record. A history with a begin
            // time is saved as one record per logged date, each with count 1.
            if (history.TemporalConstraint.IsBeginTimeUndefined)
            {
              UsageRecord newRecord = new UsageRecord(this.GUID, expressionGuid, i.ToString(), (int)history.EventCount, null);
              newRecord.IsDirty = history.isDirty;
              usageRecords.Add(newRecord);
            }
            else
            {
              foreach (DateTime date in history.ReadOnlyEventLog)
              {
                UsageRecord newRecord = new UsageRecord(this.GUID, expressionGuid, i.ToString(), 1, date);
                newRecord.IsDirty = history.isDirty;
                usageRecords.Add(newRecord);
              }
            }
          }
        }
      }

      return usageRecords;
    }

    void IUsageDataPersistence.ClearUsageData()
    {
      foreach (Expression expression in ExpressionMap.Values)
      {
        if (expression is Session)
        {
          (expression as Session).ClearContextHistory();
        }
        else if (expression.HasTemporalConstraints)
        {
          foreach (EventHistory history in expression.EventHistories)
          {
            history.Clear();
          }
        }
      }
    }

    #endregion
    #region ICloneable Members
	
    /// <summary>
    /// Public method to allow a deep clone, not a shallow.
    /// </summary>
    /// <returns>A serialized and deserialized clone.</returns>
    public virtual object Clone()
    {
      object resultRule = null;
      try
      {
        string strRule = null;

        /*
         * Step 1: Serialize this Rule as a string
         */
        XmlSerializer serializer = new XmlSerializer(this.GetType());
        using (StringWriter textWriter = new StringWriter())
        {
          serializer.Serialize(textWriter, this);
          strRule = textWriter.ToString();
        }

        /*
         * Step 2: Deserialize a copy of this Rule from the string obtained in Step 1
         */
        using (XmlReader reader = new XmlTextReader(new StringReader(strRule)))
        {
          resultRule = serializer.Deserialize(reader);

		  Rule ruleConcrete = resultRule as Rule;
          if (ruleConcrete != null)
          {
            // The thread manager is not serialized, so it is copied by hand. Without it, actions
            // on the clone would fail at dispatch.
            ruleConcrete.m_threadMgr = m_threadMgr;
          }
        }
      }
      catch (Exception ex)
      {
        string errorMessage = string.Format("Could not clone {0} due to {1}", this.GetType().Name, ex.Message);

        AdvisorTraceSource.Instance.TraceException(errorMessage);
      }

      // Null is returned when serializing or deserializing fails. The error is only traced.
      return resultRule;
    }

    #endregion
    #region Virtual event dispatchers

    public virtual void OnRulePassed()
    {
      RulePassedHandler handler = RulePassedEvent;
      if (handler != null)
      {
        handler(this);
      }
    }

    public virtual void OnRuleFailed()
    {
      RuleFailedHandler handler = RuleFailedEvent;
      if (handler != null)
      {
        handler(this);
      }
    }
    #endregion
  }

  /// <summary>
  /// Simple name/value pairs to allow meta-data type informatino to be saved in the GraphSet
  /// </summary>
  public class MetaDataField
  {
    #region Constructor(s)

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

    #endregion

    public string Name
    {
      get;
      set;
    }
    public string Value
    {
      get;
      set;
    }
  }

  /// <summary>
  /// Base class for wrapping a collection type as a concreteObject.
  /// </summary>

  public class ActionList: IEnumerable<ActionDataContainer>, IXmlSerializable
  {
    private List<ActionDataContainer> m_list = new List<ActionDataContainer>();

    #region IXmlSerializable Members

    public ActionList()
  {
  }
    public int Count
    {
      get
      {
        return m_list.Count;
      }
    }

    public void Add(ActionDataContainer item)
    {
      m_list.Add(item);
    }

    #region IEnumerable<ActionDataContainer> Members

    public IEnumerator<ActionDataContainer> GetEnumerator()
    {
      return m_list.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return m_list.GetEnumerator();
    }
    #endregion
    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      if (reader.NodeType != System.Xml.XmlNodeType.Element)
      {
        return;
      }

      int elementDepth = 0;
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(ActionDataContainer));

      bool isEmptyElement = reader.IsEmptyElement;
      reader.ReadStartElement();
      if (isEmptyElement)
      {
        return;
      }
      // Reads ActionDataContainer elements at the outer level. A nested element raises
      // elementDepth, and an end tag at depth zero returns, which leaves the reader past the
      // list's closing tag.
      while (!reader.EOF)
      {
        switch (reader.NodeType)
        {
          case XmlNodeType.Element:
            if (elementDepth == 0)
            {
              if (string.Compare(reader.Name, "ActionDataContainer") == 0)
              {
                object container = null;

                // Read attribute 'xsi:type' value of type 'SignalActionDataContainer'
                string attributeValue = reader.GetAttribute("xsi:type");
                // A container whose xsi:type is SignalActionDataContainer is built and read
                // directly. Every other xsi:type goes through the base-type serializer.
                if (string.Compare(attributeValue, typeof(SignalActionDataContainer).Name) == 0)
                {
                  // Create a new instance of the 'SignalActionDataContainer' class derived from the 'ActionDataContainer' type
                  container = new SignalActionDataContainer();

                  // Deserialize the content into the reference of the 'ActionDataContainer' type;
                  // We need access to the reference since the same branded objects arn't recognized and the ReadXml method must be called accordingly
                  ((ActionDataContainer)container).ReadXml(reader);
                }
                else
                {
                  // Deserialize to the earliest type 'ActionDataContainer'
                  container = xmlSerializer.Deserialize(reader);
                }

                //container must be an ActionDataContainer
                if (container is ActionDataContainer)
                {
                  m_list.Add(container as ActionDataContainer);
                }
              }
              else
              {
                reader.ReadStartElement();
                elementDepth++;
              }
            }
            else
            {
              reader.ReadStartElement();
              elementDepth++;
            }
            break;
          case XmlNodeType.EndElement:
            reader.ReadEndElement();

            if (elementDepth > 0)
            {
              elementDepth--;
            }

            if (elementDepth == 0)
            {
              return;
            }

            break;
          default:
            reader.Read();
            break;
        }
      }
    }

    public void WriteXml(XmlWriter writer)
    {
      XmlSerializer ser = new XmlSerializer(typeof(ActionDataContainer));
      foreach (ActionDataContainer action in m_list)
      {
        ser.Serialize(writer, action);
      }
    }
  }
    #endregion
}
