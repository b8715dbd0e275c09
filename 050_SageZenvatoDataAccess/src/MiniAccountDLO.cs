namespace Sage.Zenvato.DataAccess
{
using System;
using System.Data;
using System.Text;
using System.Collections;

using DataTypes=Sage.Zenvato.DataTypes;
using DataTypesUtil=Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

/// <summary>
/// Data layer for the account lookup record over the Chart table. It loads and filters only,
/// because DeleteKeys always throws.
/// </summary>
public class MiniAccountDLO : MaintenanceDLO
{		
	// Length Constants
	private const UInt32 LENGTH_ACCOUNT_ID = 15;
	
	// Class Data Members
	private static volatile MiniAccountDLO	s_DLO = null;		// The singleton Data Layer Object to be used by all instances of MiniAccountDHO
	/// <summary>
	/// Lock object for the double-checked creation in Instance. It pairs with the volatile s_DLO so
	/// that another thread never sees a half-built instance.
	/// </summary>
	private static object s_syncRoot = new object();
	
    // Constructor
    
    // Make this class a singleton
	protected MiniAccountDLO()
		: base()
	{
	}



	
    // Public methods
    
    // Override the DLO methods that fill in DLO-specific information so that the base class knows how to handle:

    #region DLO Data Members
	
	public override string TableName
	{
		get { return @"Chart"; }			// Account table
	}
	
    /// <summary>
    /// The optimistic concurrency check in GetWhereClause compares against this same column.
    /// </summary>
    public override string RevisionColumnNames
    {
        get { return @"LastUpdateCounter"; }	// Account table stores our revision numbers
    }
	
	protected override string DefaultOrderByColumns
	{
		get { return @"AccountID"; }			// Default sorting order in SQL
	}

	protected override string InactiveColumnName
	{
		get { return @"AccountIsInactive"; }	// This column indicates whether the Account Type is inactive or not
	}
	
	#endregion

    #region Public Factory
    
    // Create a newly allocated DHO object.
    public override EntityDHO CreateDHO()
    {
		return (new MiniAccountDHO());
	}
	
    // Given an enumerated value, convert that into its DB column name.
    public override string ColumnNameFromEnum(Enum value)
    {
		// Stays null for any enum value not listed below, so callers get null rather than an
		// exception for an unmapped property.
		string columnName = null;

		// The cast assumes the caller passes a MiniAccountProperty value. An enum of another type
		// is reinterpreted by its numeric value.
		switch((DataTypes.PropertyEnums.MiniAccountProperty)value)
		{
		    case DataTypes.PropertyEnums.MiniAccountProperty.Description:
		        columnName = @"AccountDescription";
		        break;
		    case DataTypes.PropertyEnums.MiniAccountProperty.Guid:
		        columnName = @"GUID";
		        break;
		    case DataTypes.PropertyEnums.MiniAccountProperty.ID:
		        columnName = @"AccountID";
		        break;
		    case DataTypes.PropertyEnums.MiniAccountProperty.Inactive:
		        columnName = @"AccountIsInactive";
		        break;
		    case DataTypes.PropertyEnums.MiniAccountProperty.RecordNumber:
		        columnName = @"GLAcntNumber";
		        break;
		    case DataTypes.PropertyEnums.MiniAccountProperty.Revision:
		        columnName = @"LastUpdateCounter";
		        break;
		    case DataTypes.PropertyEnums.MiniAccountProperty.Type:
		        columnName = @"AccountType";
		        break;
		}

        return columnName;
    }

    // Given a property value, convert that into its DB column name.
    public override string ColumnNameFromProperty(string propertyName)
    {
		// Matching is exact and case-sensitive, and unknown names return null.
		string columnName = null;

		switch(propertyName)
		{
		    case @"Description":
		        columnName = @"AccountDescription";
		        break;
		    case @"Guid":
		        columnName = @"GUID";
		        break;
		    case @"ID":
		        columnName = @"AccountID";
		        break;
		    case @"Inactive":
		        columnName = @"AccountIsInactive";
		        break;
		    case @"RecordNumber":
		        columnName = @"GLAcntNumber";
		        break;
		    case @"Revision":
		        columnName = @"LastUpdateCounter";
		        break;
		    case @"Type":
		        columnName = @"AccountType";
		        break;
		}

        return columnName;
    }

	#endregion

    #region DLO Methods
		
	// Appends a value parameter to the given command using the provided parameter name.  The value will be based on DHO given
	// and the specific property being sorted on.  Returns the Parameter object appended.
	protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
															 PropertySortOrder sortOrder, EntityDHO dho)
	{
        // The cast throws InvalidCastException if the DHO is not a MiniAccountDHO.
        MiniAccountDHO properDHO = (MiniAccountDHO)dho;
		IDbDataParameter parm = command.CreateParameter();
		
		switch((DataTypesUtil.PropertyEnums.MiniAccountProperty)sortOrder.Property)
		{
		    case DataTypes.PropertyEnums.MiniAccountProperty.Description:
	            parm.Value = properDHO.Description;
	            parm.DbType = DbType.String;
	            // These sizes bound the parameter to the column width. The ID size of 15 matches
	            // LENGTH_ACCOUNT_ID.
	            parm.Size = 30;	
	            break;
		    case DataTypes.PropertyEnums.MiniAccountProperty.Guid:
	            parm.Value = properDHO.Guid.ToByteArray();
	            parm.DbType = DbType.Binary;
	            parm.Size = 16;	
	            break;
		    case DataTypes.PropertyEnums.MiniAccountProperty.ID:
	            parm.Value = properDHO.ID;
	            parm.DbType = DbType.String;
	            parm.Size = 15;	
	            break;
		    case DataTypes.PropertyEnums.MiniAccountProperty.Inactive:
	            parm.Value = properDHO.Inactive;
	            parm.DbType = DbType.Byte;
	            break;
		    case DataTypes.PropertyEnums.MiniAccountProperty.RecordNumber:
	            parm.Value = properDHO.RecordNumber;
	            parm.DbType = DbType.Int32;
	            break;
		    case DataTypes.PropertyEnums.MiniAccountProperty.Revision:
	            parm.Value = properDHO.Revision;
	            parm.DbType = DbType.UInt32;
	            break;
		    case DataTypes.PropertyEnums.MiniAccountProperty.Type:
	            parm.Value = properDHO.Type;
	            parm.DbType = DbType.UInt16;
	            break;
        // Any property without a case ends here, so a new enum member needs a case added before it
        // can be filtered or sorted on.
        default:
			throw new InvalidCastException(@"Unknown property given.");
		}
		
		// The name is set only after the switch, so an unknown property throws before anything is
		// added to the command.
		parm.ParameterName = parameterName;
		command.Parameters.Add(parm);
		
		return parm;
	}

	// Override this method to delete based on the given key(s).  We are overriding this method
	// with an implementation that always throws to avoid problems with the base's Delete.
	public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
	{
		// The deletion refusal holds for every key collection, including an empty one.
		throw new InvalidOperationException(@"You cannot delete a MiniAccount!");
	}

    #endregion

    #region Key Methods

    // Set the DLO up with a different key.  This sets the DLO up to work with a new
    // set of (possibly compound) keys by changing the clause that gets tacked on at 
    // the end of a select statement when loading in a DHO
    
	// Given a KeyInfo type, populate the SQL fragment used to compare against the
	// columns selected with this key.  The column names needed are unqualified.
	protected override string[] LookupKeyColumnNames(KeyInfoBase key)
	{
		// The order of names in each array is the order of the key's values. ValidateKeyLengths
		// and GetKeyFromReader index by that same position.
		string[] columnList = null;

		// Attempt to get the appropriate list of key comparison
		// clauses based on the KeyInfo given
		if (key is KeyInfo<Boolean, String>)
		{
			// The inactive flag comes first and the ID second, matching KeyInfo<Boolean, String>
			// and reader columns 0 and 1 in GetKeyFromReader.
			columnList = new string[] {@"AccountIsInactive",@"AccountID"}; 
		}
		else if (key is KeyInfo<Int32>)
		{
			columnList = new string[] {@"GLAcntNumber"}; 
		}
		else if (key is KeyInfo<Guid>)
		{
			columnList = new string[] {@"GUID"}; 
		}
		else if (key is KeyInfo<String>)
		{
			columnList = new string[] {@"AccountID"}; 
		}
		else
		{
			Log.Error(LogFile.LogCategory.App, @"Bad key type given for MiniAccount");
			throw new ArgumentException(@"Unknown key type", "key");
		}
		
		return columnList;
	}

	// Ensures that the length of any protion of a key does not exceed a specified length.
	// This is useful when trying to select using a key that could not be in the 
	// database in the first place.
	// Returns a TRUE if the key is valid and false if not.
	protected override bool ValidateKeyLengths(KeyInfoBase key)
	{
		bool result = true;
	
		// Loop through each key part, and validate as needed
		string[] columns = LookupKeyColumnNames(key);
		// Only AccountID parts are checked, and other key columns always pass. A null ID string
		// would throw NullReferenceException here instead of returning false.
		for (int index = 0; index < columns.Length; index++)
		{
			switch(columns[index])
			{
				case @"AccountID":
				    // For example, a 16-character ID fails because it exceeds the limit of 15, so
				    // no row could match it.
				    result = ((key.KeyValue(index) as string).Length <= LENGTH_ACCOUNT_ID);
				    break;
		    }

			// If we hit a no count, break out of the look and return false
			if (!result)
			{
				// Stops at the first part that is too long, so a later part can never turn the
				// result back to true.
				break;
			}
		}
		
		return result;
	}
		
	// Override this method to let us know what to do if we run into a nullable type,
	// since we have to know how to handle nullable types in DB fields
	protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
	{
		KeyInfoBase returnKey = null;
		
		if (keyInfoType is KeyInfo<Boolean, String>)
		{
			// Column positions 0 and 1 assume the key columns are selected first, in the order
			// given by LookupKeyColumnNames.
			Boolean boolValue1 = GetBooleanByte(reader, 0);
			String  str = GetString(reader, 1);
			returnKey = new KeyInfo<Boolean, String>(boolValue1, str);
		}
		else
		{
			returnKey = base.GetKeyFromReader(reader, keyInfoType);
		}

		return returnKey;
	}

    #endregion
	
    #region DLO Fill Methods
	
    // Given a DataReader and a DHO, fill the DHOBase with the proper
    // column from the reader.  Note that this function should only fill
    // the column from the reader and not do any other logic (such as
    // marking properties as valid)
    protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
    {
		// The base reads its own columns first and advances currentColumn past them. The reads
		// below continue from there in the order of SelectFieldsForGroup.
		base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
		
		MiniAccountDHO dho = (MiniAccountDHO)baseDHO;
		
		if (groupNumber == 0)
		{
			// This read order must match the column list in SelectFieldsForGroup one for one.
			// Reordering either side alone misassigns fields.
			dho.Description = GetString(record, currentColumn++);
			dho.Guid = GetGuid(record, currentColumn++);
			dho.ID = GetString(record, currentColumn++);
			dho.Inactive = GetBooleanByte(record, currentColumn++);
			dho.RecordNumber = GetInt32(record, currentColumn++);
			dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
			dho.Type = (DataTypes.AccountType)GetUInt16(record, currentColumn++);
        	// Marks the freshly loaded record as unmodified so that loading does not count as an
        	// edit.
        	dho.IsUnchanged = true;
        }
        else
        {
            // Only group 0 exists for this record.
            throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",groupNumber.ToString(),GetType().Name));
        }
    }
	
    //	Returns a list of column names specific to the group number provided.  These names are
    // then used to build the SELECT clause within the Fetch() operation, and are used to
    // instruct the provider about the fields it should return.
    protected override string SelectFieldsForGroup(int groupNumber)
    {
        string returnList = base.SelectFieldsForGroup(groupNumber);
        
        // A separator is added only when the base contributed columns, so the list never starts
        // with a comma.
        if ((returnList != null) && (returnList.Length > 0))
        {
        	returnList += @", ";
        }
        
        if (groupNumber == 0)
        {
        	// This column order must match the sequence of reads in FillDHOFromReader.
        	returnList += @"""AccountDescription"", ""GUID"", ""AccountID"", ""AccountIsInactive"", ""GLAcntNumber"", ""LastUpdateCounter"", ""AccountType""";
		}
        else
        {
            throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",groupNumber.ToString(),GetType().Name));
        }
        
        return returnList;
    }

    // Return the full WHERE clause to include in a Select statement IN ADDITION to the Key comparison
    // specified via LookupKeyColumnNames.  This includes the WHERE, AND, et al.
    // This is basically all the requests for optimistic concurrency
    protected override string GetWhereClause()
    {
        string clause = base.GetWhereClause();
		// The two ? placeholders are positional. Their parameters must be supplied as GUID first,
		// then revision.
		string concurrencyText = @"""GUID"" = ? AND ""LastUpdateCounter"" = ?";
		
		if ((clause != null) && (clause.Length > 0))
		{
			// Both sides are wrapped in parentheses so that an OR in the base clause cannot bind
			// across the concurrency test.
			clause = string.Format("({0}) AND ({1})", clause, concurrencyText);
		}
		else
		{
			clause = concurrencyText;
		}
		
        return clause;
    }
    
	// Append a WHERE clause to the StringBuilder text which is already populated
	// with the basic information.  Used from within ListEnumerator
    public override void AppendWhereClause(IDbCommand command, StringBuilder whereText, EntitySortOrder filter, EntityDHO dho, bool isForEnumerator, bool isMovingForward)
    {
        // Filtering for list enumeration is delegated to the full account data layer, so both
        // build the same WHERE text.
        AccountDLO.Instance.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
	}

    #endregion
	
    #region DLO Properties
	
	// Return the singleton instance of this DLO.  As an alternative to this method,
	// subclasses may also choose to allocate the DLO itself manually with the new operator, but that
	// will not provide for any sharing of the DLO itself.
	public static MiniAccountDLO Instance
	{
		// Double-checked locking: the lock is taken only while the instance is still null, and
		// creation happens at most once.
		get { 
			if (s_DLO == null) {
				lock (s_syncRoot) {
					if (s_DLO == null) {
						s_DLO = new MiniAccountDLO();
					}
				}
			}
			return s_DLO; 
		}
	}
	
    #endregion
}
}
