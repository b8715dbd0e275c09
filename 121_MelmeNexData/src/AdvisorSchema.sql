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
