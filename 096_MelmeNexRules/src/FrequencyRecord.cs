using System;

namespace MelmeNex.Rules
{
    /// <summary>
    /// Stores the session, timestamp and guids that indicate where an expression was located and how
    /// long ago its validity expired.
    /// </summary>
    public class FrequencyRecord : ExpressionUsageRecord
    {
        /// <summary>
        /// returns the <see cref="ExpressionUsageType.Frequency"/> for this instance
        /// </summary>
        public override ExpressionUsageType Type
        {
            get { return ExpressionUsageType.Frequency; }
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        public FrequencyRecord()
        {
            // A new instance is marked as not yet stored and unchanged.
            IsNew = true;
            IsDirty = false;
        }

        /// <summary>
        /// Alternate ctor.
        /// </summary>
        /// <param name="ruleGuid"></param>
        /// <param name="exprGuid"></param>
        /// <param name="ts"></param>
        public FrequencyRecord(Guid ruleGuid, Guid exprGuid, DateTime ts) : this()
        {
            // Chains to the default constructor, so IsNew is true and IsDirty is false here as
            // well.
            RuleGuid = ruleGuid;
            ExpressionGuid = exprGuid;
            Timestamp = ts;
        }

        /// <summary>
        /// Line item in db, just for reference.
        /// </summary>
        public int RecordNumber { get; set; }

        /// <summary>
        /// context that the frequency occured under
        /// </summary>
        public string ContextID{ get; set; }

        /// <summary>
        /// user id that the frequency occured under
        /// </summary>
        public string UserId{ get; set; }

        /// <summary>
        /// record's rule guid address information stored
        /// in the context store
        /// </summary>
        public Guid RuleGuid {get;set;}

        /// <summary>
        /// record's expression guid address information stored
        /// in the context store
        /// </summary>
        public Guid ExpressionGuid{ get; set; }

        /// <summary>
        /// timestamp the if the frequency 
        /// </summary>
        public DateTime Timestamp{ get; set; }

        /// <summary>
        /// denotes whether or not the instance is new to the db or comes from 
        /// a live version.  If IsNew is false the instance is from the database,
        /// thus if true the instance is new to the store and has been cached.
        /// </summary>
        public bool IsNew{ get; set; }

        /// <summary>
        /// the instance has been overwritten by new data.
        /// </summary>
        public bool IsDirty{ get; set; }
    }
}
