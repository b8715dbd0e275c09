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
/// Data layer for the budget lookup record over the Budgets table. It loads and filters only,
/// because DeleteKeys always throws.
/// </summary>
public class MiniBudgetDLO : ZenvatoDLO
{		
	// Length Constants
	private const UInt32 LENGTH_BUDGET_ID = 30;
	
	// Class Data Members
	private static volatile MiniBudgetDLO	s_DLO = null;		// The singleton Data Layer Object to be used by all instances of MiniBudgetDHO
	/// <summary>
	/// Lock object for the double-checked creation in Instance, paired with the volatile s_DLO.
	/// </summary>
	private static object s_syncRoot = new object();
	
    // Constructor
    
    // Make this class a singleton
	protected MiniBudgetDLO()
		: base()
	{
	}



	
    // Public methods
    
    // Override the DLO methods that fill in DLO-specific information so that the base class knows how to handle:

    #region DLO Data Members
	
	public override string TableName
	{
		get { return @"Budgets"; }			// Budgets table
	}
	
    /// <summary>
    /// BudgetGuid is both the primary key and the column used by the concurrency check in
    /// GetWhereClause.
    /// </summary>
    public override string PrimaryKeyColumnNames
    {
        get { return @"BudgetGuid"; }		// BudgetGuid column is the primary key for Budgets
    }

	public override string RevisionColumnNames
	{
		get { return @"LastUpdateCounter"; }	// Budgets table stores our revision numbers
	}
	
	protected override string DefaultOrderByColumns
	{
		get { return @"BudgetID"; }			// Default sorting order in SQL
	}

	#endregion

    #region Public Factory
    
    // Create a newly allocated DHO object.
    public override EntityDHO CreateDHO()
    {
		return (new MiniBudgetDHO());
	}
	
    // Given an enumerated value, convert that into its DB column name.
    public override string ColumnNameFromEnum(Enum value)
    {
		// Stays null for enum values not listed below.
		string columnName = null;

		switch((DataTypes.PropertyEnums.MiniBudgetProperty)value)
		{
		    case DataTypes.PropertyEnums.MiniBudgetProperty.ID:
		        columnName = @"BudgetID";
		        break;
		    case DataTypes.PropertyEnums.MiniBudgetProperty.Description:
		        columnName = @"BudgetDescription";
		        break;
		    case DataTypes.PropertyEnums.MiniBudgetProperty.Guid:
		        columnName = @"BudgetGuid";
		        break;
		    case DataTypes.PropertyEnums.MiniBudgetProperty.Revision:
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
		    case @"ID":
		        columnName = @"BudgetID";
		        break;
		    case @"Description":
		        columnName = @"BudgetDescription";
		        break;
		    case @"Guid":
		        columnName = @"BudgetGuid";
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
        // The cast throws InvalidCastException if the DHO is not a MiniBudgetDHO.
        MiniBudgetDHO properDHO = (MiniBudgetDHO)dho;
		IDbDataParameter parm = command.CreateParameter();
		
		switch((DataTypesUtil.PropertyEnums.MiniBudgetProperty)sortOrder.Property)
		{
		    case DataTypes.PropertyEnums.MiniBudgetProperty.ID:
	            parm.Value = properDHO.ID;
	            parm.DbType = DbType.String;
	            // The ID size of 30 matches LENGTH_BUDGET_ID.
	            parm.Size = 30;	
	            break;
		    case DataTypes.PropertyEnums.MiniBudgetProperty.Description:
	            parm.Value = properDHO.Description;
	            parm.DbType = DbType.String;
	            parm.Size = 50;	
	            break;
		    case DataTypes.PropertyEnums.MiniBudgetProperty.Guid:
	            parm.Value = properDHO.Guid.ToByteArray();
	            parm.DbType = DbType.Binary;
	            parm.Size = 16;	
	            break;
		    case DataTypes.PropertyEnums.MiniBudgetProperty.Revision:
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
		// Deletion is refused regardless of which keys are passed.
		throw new InvalidOperationException(@"You cannot delete a MiniBudget!");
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
		// Only GUID and string ID keys are supported. Any other key type is logged and rejected.
		string[] columnList = null;

		// Attempt to get the appropriate list of key comparison
		// clauses based on the KeyInfo given
		if (key is KeyInfo<Guid>)
		{
			columnList = new string[] {@"BudgetGuid"}; 
		}
		else if (key is KeyInfo<String>)
		{
			columnList = new string[] {@"BudgetID"}; 
		}
		else
		{
			Log.Error(LogFile.LogCategory.App, @"Bad key type given for MiniBudget");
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
		// Only BudgetID parts are length-checked. A null ID string would throw instead of
		// returning false.
		for (int index = 0; index < columns.Length; index++)
		{
			switch(columns[index])
			{
				case @"BudgetID":
				    // For example, a 31-character ID fails against the limit of 30.
				    result = ((key.KeyValue(index) as string).Length <= LENGTH_BUDGET_ID);
				    break;
		    }

			// If we hit a no count, break out of the look and return false
			if (!result)
			{
				break;
			}
		}
		
		return result;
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
		
		MiniBudgetDHO dho = (MiniBudgetDHO)baseDHO;
		
		if (groupNumber == 0)
		{
			// The read order is ID, description, GUID, revision, the same as the select list.
			dho.ID = GetString(record, currentColumn++);
			dho.Description = GetString(record, currentColumn++);
			dho.Guid = GetGuid(record, currentColumn++);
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
        	returnList += @"""BudgetID"", ""BudgetDescription"", ""BudgetGuid"", ""LastUpdateCounter""";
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
		string concurrencyText = @"""BudgetGuid"" = ? AND ""LastUpdateCounter"" = ?";
		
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
        // List filtering is delegated to the full budget data layer.
        BudgetDLO.Instance.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
	}

    #endregion
	
    #region DLO Properties
	
	// Return the singleton instance of this DLO.  As an alternative to this method,
	// subclasses may also choose to allocate the DLO itself manually with the new operator, but that
	// will not provide for any sharing of the DLO itself.
	public static MiniBudgetDLO Instance
	{
		// Double-checked locking: the instance is created at most once.
		get { 
			if (s_DLO == null) {
				lock (s_syncRoot) {
					if (s_DLO == null) {
						s_DLO = new MiniBudgetDLO();
					}
				}
			}
			return s_DLO; 
		}
	}
	
    #endregion
}
}
