namespace MelmeNex.Core
{
    /// <summary>
    /// The outcome of running an action.
    /// </summary>
    public enum ActionResult
    {
        /// <summary>
        /// NotSet is -1 so that the zero default means Failed, not unset; code that checks for "not
        /// set" must compare with NotSet explicitly.
        /// </summary>
        NotSet = -1,
        Failed = 0,
        Passed = 1,
        DidNotRun = 2,
        // Names the services and rules of this version report with: success, completion and a
        // good result are Passed; failure and an error result are Failed.
        Success = Passed,
        Completed = Passed,
        ResultOk = Passed,
        Defined = Passed,
        Failure = Failed,
        ResultError = Failed,
        RequirementNotSatisfied = 3,
        Undefined = 4
    }

    /// <summary>
    /// Where on-demand data is stored.
    /// </summary>
    public enum OnDemandDestinationType
    {
        /// <summary>
        /// These values are numbered explicitly, so a stored number stays tied to the same
        /// destination.
        /// </summary>
        AppData = 0,
        CommonData = 1
    }

    /// <summary>
    /// The kind of activity recorded in PEP data.
    /// </summary>
    public enum PEPActionType
    {
        /// <summary>
        /// Numbering starts at 1, so a zero value matches no defined action.
        /// </summary>
        MessageShown = 1,
        MessageClicked = 2,
        MessageClosed = 3,
        Tracking = 4,
        Expansion = 5,
        Unsave = 6,
        Dismiss = 7,
        Invoke = 8,
        Output = 9,
        Message = 10
    }

    /// <summary>
    /// The origin of a PEP record.
    /// </summary>
    public enum PEPSourceType
    {
        /// <summary>
        /// Starts at 1, so an uninitialized zero is not a valid source.
        /// </summary>
        Rule = 1,
        ManualInvocation = 2,
        History = 3,
        Message = 4,
        Function = 5
    }

    /// <summary>
    /// Private window messages.
    /// </summary>
    public enum PrivateMessages
    {
        /// <summary>
        /// Zero means no private message.
        /// </summary>
        None = 0,
        DestroySubclass = 1,
        MultiUseWindowInfo = 2,
        HandlesAdvisorCOMInterface = 3,
        AdvisorCOMInterface = 4
    }

    /// <summary>
    /// The type of value held by a rule variable.
    /// </summary>
    public enum RuleVariableType
    {
        /// <summary>
        /// Unknown is zero and is what a new RuleVariable starts with.
        /// </summary>
        Unknown = 0,
        Int = 1,
        Double = 2,
        String = 3,
        Date = 4,
        IList = 5,
        IDictionary = 6,
        BOOLEAN = 7,
        Table = 8,
        Control = 9,
        KeyVal = 10,
        ValueList = 11,
        General = 12
    }

    /// <summary>
    /// What a chained service step tells the chain: go on to the next step, or cancel this one.
    /// </summary>
    public enum Outcomes
    {
        CanTransfer = 0,
        CancelStep = 1
    }
}
