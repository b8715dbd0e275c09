CREATE TABLE IF NOT EXISTS AdvisorRules (
    Guid TEXT PRIMARY KEY,
    StartDate TEXT,
    EndDate TEXT,
    RuleData TEXT NOT NULL
);
CREATE TABLE IF NOT EXISTS AdvisorUsageData (
    RuleGuid TEXT NOT NULL,
    ExpressionGuid TEXT NOT NULL,
    Value TEXT,
    Count INTEGER,
    Timestamp TEXT,
    ContextId TEXT,
    UserId TEXT
);
CREATE TABLE IF NOT EXISTS AdvisorFrequencyData (
    RuleGuid TEXT NOT NULL,
    ExpressionGuid TEXT NOT NULL,
    Timestamp TEXT,
    Type INTEGER,
    ContextId TEXT,
    UserId TEXT
);
CREATE TABLE IF NOT EXISTS ContextKeyValueData (
    Context TEXT NOT NULL,
    UserId TEXT NOT NULL,
    KeyName TEXT NOT NULL,
    TextValue TEXT,
    PRIMARY KEY (Context, UserId, KeyName)
);
CREATE TABLE IF NOT EXISTS WindowTrackingData (
    ContextID TEXT,
    UserId TEXT,
    MachineId TEXT,
    WindowName TEXT,
    DateCaptured TEXT,
    ActivationCount INTEGER,
    ActivationTime INTEGER
);
CREATE TABLE IF NOT EXISTS MessageHistory (
    RecordNumber INTEGER PRIMARY KEY AUTOINCREMENT,
    ContextID TEXT,
    UserId TEXT,
    WindowsTitleHash TEXT,
    MessageGuid TEXT,
    MessageTitle TEXT,
    Timestamp TEXT,
    DisplayActionPayload TEXT,
    IsBookmarked INTEGER,
    Revision INTEGER,
    RuleEvaluationDisplayCount INTEGER
);
CREATE TABLE IF NOT EXISTS PEPTracking (
    RecordNumber INTEGER PRIMARY KEY AUTOINCREMENT,
    Timestamp TEXT,
    ContextID TEXT,
    UserID TEXT,
    MachineID TEXT,
    ActionId TEXT,
    RelatedActionId TEXT,
    PEPSourceType INTEGER,
    PEPActionType INTEGER,
    Count INTEGER
);
CREATE TABLE IF NOT EXISTS OnDemandData (
    GuidIdentifier TEXT,
    OnDemandDestinationType INTEGER,
    ContextID TEXT,
    UserID TEXT,
    MachineID TEXT,
    ColumnName TEXT,
    VariableContents TEXT,
    RuleActionIdentifier TEXT,
    TimeStamp TEXT
);
CREATE TABLE IF NOT EXISTS DoNotShowAgain (
    ContextID TEXT NOT NULL,
    UserID TEXT NOT NULL,
    MessageID TEXT NOT NULL,
    Timestamp TEXT,
    PRIMARY KEY (ContextID, UserID, MessageID)
);
CREATE TABLE IF NOT EXISTS MessageFrequency (
    ContextID TEXT NOT NULL,
    UserID TEXT NOT NULL,
    Category TEXT NOT NULL,
    FrequencyPercentage REAL,
    IsBlocked INTEGER,
    Timestamp TEXT,
    PRIMARY KEY (ContextID, UserID, Category)
);
