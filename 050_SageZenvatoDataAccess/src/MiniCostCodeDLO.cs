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
/// Data layer for the cost code lookup record over the CostCode table. It loads and filters only,
/// because DeleteKeys always throws.
/// </summary>
public class MiniCostCodeDLO : MaintenanceDLO
{		
	// Length Constants
	private const UInt32 LENGTH_COST_CODE_ID = 20;
	
	// Class Data Members
	private static volatile MiniCostCodeDLO	s_DLO = null;		// The singleton Data Layer Object to be used by all instances of MiniCostCodeDHO
	/// <summary>
	/// Lock object for the double-checked creation in Instance, paired with the volatile s_DLO.
	/// </summary>
	private static object s_syncRoot = new object();
	
    // Constructor
    
    // Make this class a singleton
	protected MiniCostCodeDLO()
		: base()
	{
	}



	
    // Public methods
    
    // Override the DLO methods that fill in DLO-specific information so that the base class knows how to handle:

    #region DLO Data Members
	
	public override string TableName
	{
		get { return @"CostCode"; }			// Cost Code table
	}
	
    /// <summary>
    /// The concurrency check in GetWhereClause compares against this same column.
    /// </summary>
    public override string RevisionColumnNames
    {
        get { return @"LastUpdateCounter"; }	// Cost Code table stores our revision numbers
    }
	
	/// <summary>
	/// No DefaultOrderByColumns is given here, so sort order is left to the base class.
	/// </summary>
	protected override string InactiveColumnName
	{
		get { return @"CostIsInactive"; }	// This column indicates whether the Cost Code is inactive or not
	}
	
	#endregion

    #region Public Factory
    
    // Create a newly allocated DHO object.
    public override EntityDHO CreateDHO()
    {
		return (new MiniCostCodeDHO());
	}
	
    // Given an enumerated value, convert that into its DB column name.
    public override string ColumnNameFromEnum(Enum value)
    {
		// Stays null for enum values not listed below. Cost codes have no Type property.
		string columnName = null;

		switch((DataTypes.PropertyEnums.MiniCostCodeProperty)value)
		{
		    case DataTypes.PropertyEnums.MiniCostCodeProperty.Description:
		        columnName = @"CostDescription";
		        break;
		    case DataTypes.PropertyEnums.MiniCostCodeProperty.Guid:
		        columnName = @"GUID";
		        break;
		    case DataTypes.PropertyEnums.MiniCostCodeProperty.ID:
		        columnName = @"CostCodeID";
		        break;
		    case DataTypes.PropertyEnums.MiniCostCodeProperty.Inactive:
		        columnName = @"CostIsInactive";
		        break;
		    case DataTypes.PropertyEnums.MiniCostCodeProperty.RecordNumber:
		        columnName = @"CostRecordNumber";
		        break;
		    case DataTypes.PropertyEnums.MiniCostCodeProperty.Revision:
		        columnName = @"LastUpdateCounter";
		        break;
		}

        return columnName;
    }

    // Given a property value, convert that into its DB column name.
    public override string ColumnNameFromProperty(string propertyName)
    {
		string columnName = null;

		switch(propertyName)
		{
		    case @"Description":
		        columnName = @"CostDescription";
		        break;
		    case @"Guid":
		        columnName = @"GUID";
		        break;
		    case @"ID":
		        columnName = @"CostCodeID";
		        break;
		    case @"Inactive":
		        columnName = @"CostIsInactive";
		        break;
		    case @"RecordNumber":
		        columnName = @"CostRecordNumber";
		        break;
		    case @"Revision":
		        columnName = @"LastUpdateCounter";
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
        // The cast throws InvalidCastException if the DHO is not a MiniCostCodeDHO.
        MiniCostCodeDHO properDHO = (MiniCostCodeDHO)dho;
		IDbDataParameter parm = command.CreateParameter();
		
		switch((DataTypesUtil.PropertyEnums.MiniCostCodeProperty)sortOrder.Property)
		{
		    case DataTypes.PropertyEnums.MiniCostCodeProperty.Description:
	            parm.Value = properDHO.Description;
	            parm.DbType = DbType.String;
	            parm.Size = 30;	
	            break;
		    case DataTypes.PropertyEnums.MiniCostCodeProperty.Guid:
	            parm.Value = properDHO.Guid.ToByteArray();
	            parm.DbType = DbType.Binary;
	            parm.Size = 16;	
	            break;
		    case DataTypes.PropertyEnums.MiniCostCodeProperty.ID:
	            parm.Value = properDHO.ID;
	            parm.DbType = DbType.String;
	            // The ID size of 20 matches LENGTH_COST_CODE_ID.
	            parm.Size = 20;	
	            break;
		    case DataTypes.PropertyEnums.MiniCostCodeProperty.Inactive:
	            parm.Value = properDHO.Inactive;
	            parm.DbType = DbType.Byte;
	            break;
		    case DataTypes.PropertyEnums.MiniCostCodeProperty.RecordNumber:
	            parm.Value = properDHO.RecordNumber;
	            parm.DbType = DbType.Int32;
	            break;
		    case DataTypes.PropertyEnums.MiniCostCodeProperty.Revision:
	            parm.Value = properDHO.Revision;
	            parm.DbType = DbType.UInt32;
	            break;
        // An unmapped property throws before any parameter is added to the command.
        default:
			throw new InvalidCastException(@"Unknown property given.");
		}
		
		parm.ParameterName = parameterName;
		command.Parameters.Add(parm);
		
		return parm;
	}

	// Override this method to delete based on the given key(s).  We are overriding this method
	// with an implementation that always throws to avoid problems with the base's Delete.
	public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
	{
		// Deletion is refused for every key collection.
		throw new InvalidOperationException(@"You cannot delete a MiniCostCode!");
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
		// The order of names in each array is the order of the key's values, which later methods
		// index by position.
		string[] columnList = null;

		// Attempt to get the appropriate list of key comparison
		// clauses based on the KeyInfo given
		if (key is KeyInfo<Boolean, String>)
		{
			// The inactive flag comes first and the ID second, matching reader columns 0 and 1 in
			// GetKeyFromReader.
			columnList = new string[] {@"CostIsInactive",@"CostCodeID"}; 
		}
		else if (key is KeyInfo<Int32>)
		{
			columnList = new string[] {@"CostRecordNumber"}; 
		}
		else if (key is KeyInfo<String>)
		{
			columnList = new string[] {@"CostCodeID"}; 
		}
		else if (key is KeyInfo<Guid>)
		{
			columnList = new string[] {@"GUID"}; 
		}
		else
		{
			Log.Error(LogFile.LogCategory.App, @"Bad key type given for MiniCostCode");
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
		// Only CostCodeID parts are checked. A null ID string would throw instead of returning
		// false.
		for (int index = 0; index < columns.Length; index++)
		{
			switch(columns[index])
			{
				case @"CostCodeID":
				    // For example, a 21-character code fails against the limit of 20, so the
				    // lookup can be skipped.
				    result = ((key.KeyValue(index) as string).Length <= LENGTH_COST_CODE_ID);
				    break;
		    }

			// If we hit a no count, break out of the look and return false
			if (!result)
			{
				// Stops at the first part that is too long.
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
			// Positions 0 and 1 assume the compound key columns are selected first, flag then ID.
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
		// The base columns come first. The reads below must follow the order of
		// SelectFieldsForGroup.
		base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
		
		MiniCostCodeDHO dho = (MiniCostCodeDHO)baseDHO;
		
		if (groupNumber == 0)
		{
			// This read order must match the select list one for one.
			dho.Description = GetString(record, currentColumn++);
			dho.Guid = GetGuid(record, currentColumn++);
			dho.ID = GetString(record, currentColumn++);
			dho.Inactive = GetBooleanByte(record, currentColumn++);
			dho.RecordNumber = GetInt32(record, currentColumn++);
			dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
        	// Marks the freshly loaded record as unmodified so that loading does not count as an
        	// edit.
        	dho.IsUnchanged = true;
        }
        else
        {
            throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",groupNumber.ToString(),GetType().Name));
        }
    }
	
    //	Returns a list of column names specific to the group number provided.  These names are
    // then used to build the SELECT clause within the Fetch() operation, and are used to
    // instruct the provider about the fields it should return.
    protected override string SelectFieldsForGroup(int groupNumber)
    {
        string returnList = base.SelectFieldsForGroup(groupNumber);
        
        // A separator is added only when the base returned columns.
        if ((returnList != null) && (returnList.Length > 0))
        {
        	returnList += @", ";
        }
        
        if (groupNumber == 0)
        {
        	// This column order must match the sequence of reads in FillDHOFromReader.
        	returnList += @"""CostDescription"", ""GUID"", ""CostCodeID"", ""CostIsInactive"", ""CostRecordNumber"", ""LastUpdateCounter""";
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
		// Positional placeholders: the GUID parameter comes first, then the revision.
		string concurrencyText = @"""GUID"" = ? AND ""LastUpdateCounter"" = ?";
		
		if ((clause != null) && (clause.Length > 0))
		{
			// Parentheses keep the base clause's operators separate from the concurrency test.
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
        // List filtering is delegated to the full cost code data layer.
        CostCodeDLO.Instance.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
	}

    #endregion
	
    #region DLO Properties
	
	// Return the singleton instance of this DLO.  As an alternative to this method,
	// subclasses may also choose to allocate the DLO itself manually with the new operator, but that
	// will not provide for any sharing of the DLO itself.
	public static MiniCostCodeDLO Instance
	{
		// Double-checked locking: the instance is created at most once.
		get { 
			if (s_DLO == null) {
				lock (s_syncRoot) {
					if (s_DLO == null) {
						s_DLO = new MiniCostCodeDLO();
					}
				}
			}
			return s_DLO; 
		}
	}
	
    #endregion
}
}
