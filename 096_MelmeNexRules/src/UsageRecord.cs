/*
 * Holds one counted value for a rule and expression pair, together with IsNew and IsDirty flags
 * that every constructor sets to true and false.
 */
using System;
using System.Security.Principal;

namespace MelmeNex.Rules
{
  /// <summary>
  /// Used for a single instance of aggregate data.
  /// </summary>
  public class UsageRecord
  {
    public UsageRecord()
    {
      IsNew = true;
      IsDirty = false;
    }
    
    /// <summary>
    /// Chains to the parameterless constructor, so records built with data also start new and not
    /// dirty; RecordNumber, ContextID and UserId stay unset.
    /// </summary>
    public UsageRecord(Guid ruleGuid, Guid exprGuid, string value, int count, DateTime? ts) : this()
    {
      RuleGuid = ruleGuid;
      ExpressionGuid = exprGuid;
      Value = value;
      Count = count;
      Timestamp = ts;
    }

    /// <summary>
    /// the record data
    /// </summary>
    public int RecordNumber { get; set; }
    
    public string ContextID { get; set; }
    public string UserId { get; set; }
    public Guid RuleGuid {get; set;}
    public Guid ExpressionGuid {get; set;}
    public string Value {get; set;}
    public int Count {get; set;}
    /// <summary>
    /// Nullable, so a record can carry no timestamp.
    /// </summary>
    public DateTime? Timestamp {get; set;}
    
    public bool IsNew { get; set; }
    public bool IsDirty { get; set; }
  }
}
