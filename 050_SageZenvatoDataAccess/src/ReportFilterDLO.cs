/*
 * Maps ReportFilterDHO objects to the ReportFilter table through one shared instance. It supplies
 * the table name, column lists, SQL fragments, parameters and key columns that its ZenvatoDLO base
 * calls back into. Reads select the ten group-0 columns in a fixed order, and FillDHOFromReader
 * consumes them by position. Inserts bind named parameters with UKEY as an output, and
 * PostExecuteCommand copies the generated UKEY back into RecordNumber. Updates set the group-0
 * columns and match rows on both GUID and LastUpdateCounter, so a row changed since it was read is
 * not matched. Property names and enum values are turned into column names by two parallel
 * switches that must stay in step.
 */
#region Usings

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Pervasive.Data.SqlClient;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes.PropertyEnums;

#endregion

namespace Sage.Zenvato.DataAccess
{
  public class ReportFilterDLO
    : ZenvatoDLO
  {

    #region Properties

    public override String TableName
    {
      get
      {
        return "ReportFilter";
      }
    }

    /// <summary>
    /// LastUpdateCounter holds the row revision. It is written on insert, bumped by the update SET
    /// clause and checked in the WHERE clause.
    /// </summary>
    public override String RevisionColumnNames
    {
      get
      {
        return "LastUpdateCounter";
      }
    }

    #endregion Properties

    #region Methods

    public override EntityDHO CreateDHO()
    {
      return new ReportFilterDHO();
    }

    /// <summary>
    /// Four properties map to differently named columns: Guid to GUID, UsesRecordNumberAlways to
    /// IsUsesRecordNumber, Revision to LastUpdateCounter and RecordNumber to UKEY. Any value with
    /// no case, Selection included, returns null.
    /// </summary>
    public override String ColumnNameFromEnum( Enum value )
    {
      String returnValue = null;
      switch ( (ReportFilterProperty)value )
      {
        case ReportFilterProperty.FilterNumber:
          returnValue = "FilterNumber";
          break;
        case ReportFilterProperty.Guid:
          returnValue = "GUID";
          break;
        case ReportFilterProperty.UsesRecordNumberAlways:
          returnValue = "IsUsesRecordNumber";
          break;
        case ReportFilterProperty.Revision:
          returnValue = "LastUpdateCounter";
          break;
        case ReportFilterProperty.ReportId:
          returnValue = "ReportId";
          break;
        case ReportFilterProperty.ScreenType:
          returnValue = "ScreenType";
          break;
        case ReportFilterProperty.SubType:
          returnValue = "SubType";
          break;
        case ReportFilterProperty.RecordNumber:
          returnValue = "UKEY";
          break;
        case ReportFilterProperty.WhatType:
          returnValue = "WhatType";
          break;
      }

      return returnValue;
    }

    /// <summary>
    /// This is the same mapping keyed by property-name string and must match ColumnNameFromEnum
    /// case for case. Unlisted names, including "Selection", return null.
    /// </summary>
    public override String ColumnNameFromProperty( String propertyName )
    {
      String returnValue = null;
      switch ( propertyName )
      {
        case "FilterNumber":
          returnValue = "FilterNumber";
          break;
        case "Guid":
          returnValue = "GUID";
          break;
        case "UsesRecordNumberAlways":
          returnValue = "IsUsesRecordNumber";
          break;
        case "Revision":
          returnValue = "LastUpdateCounter";
          break;
        case "ReportId":
          returnValue = "ReportId";
          break;
        case "ScreenType":
          returnValue = "ScreenType";
          break;
        case "SubType":
          returnValue = "SubType";
          break;
        case "RecordNumber":
          returnValue = "UKEY";
          break;
        case "WhatType":
          returnValue = "WhatType";
          break;
      }
      return returnValue;
    }

    /// <summary>
    /// Creates one parameter holding the DHO's current value of the property named in sortOrder,
    /// typed for that column, and attaches it under parameterName.
    /// </summary>
    protected override IDbDataParameter AppendValueParameter( IDbCommand command, String parameterName, PropertySortOrder sortOrder, EntityDHO dho )
    {
      ReportFilterDHO data = (ReportFilterDHO)dho;
      IDbDataParameter param = command.CreateParameter();
      ReportFilterProperty property = (ReportFilterProperty)sortOrder.Property;

      switch ( property )
      {
        case ReportFilterProperty.FilterNumber:
          param.Value = data.FilterNumber;
          param.DbType = DbType.UInt16;
          break;
        case ReportFilterProperty.Guid:
          // The Guid travels as its 16 raw bytes from ToByteArray, bound as binary, to match how
          // AddGuidParameter and GetGuid treat the GUID column.
          param.Value = data.Guid.ToByteArray();
          param.DbType = DbType.Binary;
          param.Size = 16;
          break;
        case ReportFilterProperty.UsesRecordNumberAlways:
          param.Value = data.UsesRecordNumberAlways;
          // The Boolean is declared as a Byte, the same way the insert and update parameters and
          // GetBooleanByte treat IsUsesRecordNumber.
          param.DbType = DbType.Byte;
          break;
        case ReportFilterProperty.Revision:
          param.Value = data.Revision;
          param.DbType = DbType.Int32;
          break;
        case ReportFilterProperty.ReportId:
          param.Value = data.ReportId;
          param.DbType = DbType.Int16;
          break;
        case ReportFilterProperty.ScreenType:
          param.Value = data.ScreenType;
          param.DbType = DbType.UInt16;
          break;
        case ReportFilterProperty.SubType:
          param.Value = data.SubType;
          param.DbType = DbType.UInt16;
          break;
        case ReportFilterProperty.RecordNumber:
          param.Value = data.RecordNumber;
          // RecordNumber is a UInt32 bound as Int32, matching FillDHOFromReader, which reads UKEY
          // with GetInt32 and casts the result.
          param.DbType = DbType.Int32;
          break;
        case ReportFilterProperty.WhatType:
          param.Value = data.WhatType;
          param.DbType = DbType.UInt16;
          break;
        default:
          // An unlisted property throws before the parameter is added, so the command's parameter
          // collection is left unchanged.
          throw new InvalidCastException( "Unknown property given." );
      }

      param.ParameterName = parameterName;
      command.Parameters.Add( param );

      return param;
    }

    /// <summary>
    /// The key's runtime type picks the lookup column. KeyInfo&lt;uint&gt; matches UKEY, the
    /// RecordNumber value, while KeyInfo&lt;Guid&gt;, which ReportFilterDHO.Key returns, matches
    /// GUID. Any other key type is logged and rejected with ArgumentException.
    /// </summary>
    protected override String[] LookupKeyColumnNames( KeyInfoBase key )
    {
      String[] columns = null;
      if ( key is KeyInfo<uint> )
      {
        columns = new String[] { "UKEY" };
      }
      else if ( key is KeyInfo<Guid> )
      {
        columns = new String[] { "GUID" };
      }
      else
      {
        Log.Error(LogFile.LogCategory.Exception, "Bad key type given for ReportFilter");
        throw new ArgumentException( "Unknown key type", "key" );
      }

      return columns;
    }

    protected override void PostExecuteCommand( DbOperationType operation, EntityDHO dho, Int32 groupNumber, DbOperationContext dbOperation, IDbCommand command )
    {
      base.PostExecuteCommand( operation, dho, groupNumber, dbOperation, command );

      // Only a group-0 insert of a DHO still marked as added reads the generated key back.
      if ( DbOperationType.Insert == operation )
      {
        ReportFilterDHO data = (ReportFilterDHO)dho;
        if ( ( 0 == groupNumber ) && data.IsAdded )
        {
          // Index 0 relies on AddInsertCommandParametersForDHO adding the :UKEY output before any
          // of its other parameters. Reordering those calls would copy a different value into
          // RecordNumber.
          IDbDataParameter param = ( (IList)command.Parameters )[0] as IDbDataParameter; // Get the operate parameter
          if ( null != param )
          {
            data.RecordNumber = Convert.ToUInt32( param.Value );
          }
        }
      }
    }

    /// <summary>
    /// Reads columns by position, starting wherever currentColumn stands after the base call, which
    /// receives it by ref. The order must match SelectFieldsForGroup: FilterNumber, GUID,
    /// IsUsesRecordNumber, LastUpdateCounter, ReportId, ScreenType, Selection, SubType, UKEY,
    /// WhatType. On return, currentColumn points just past WhatType.
    /// </summary>
    protected override void FillDHOFromReader( Int32 groupNumber, IDataRecord record, EntityDHO baseDHO, ref Int32 currentColumn )
    {
      base.FillDHOFromReader( groupNumber, record, baseDHO, ref currentColumn );
      ReportFilterDHO data = (ReportFilterDHO)baseDHO;
      switch ( (PropertyGroupEnum)groupNumber )
      {
        case PropertyGroupEnum.Group_0:
          data.FilterNumber = GetUInt16( record, currentColumn );
          ++currentColumn;
          data.Guid = GetGuid( record, currentColumn );
          ++currentColumn;
          data.UsesRecordNumberAlways = GetBooleanByte( record, currentColumn );
          ++currentColumn;
          data.MyRevision.RevisionNumber = (UInt32)GetInt32( record, currentColumn );
          ++currentColumn;
          data.ReportId = GetInt16( record, currentColumn );
          ++currentColumn;
          data.ScreenType = GetUInt16( record, currentColumn );
          ++currentColumn;
          // Selection's getter creates the value object if needed, so the binary data can be
          // assigned without a null check.
          data.Selection.Value = GetBinaryData( record, currentColumn, 121 );
          ++currentColumn;
          data.SubType = GetUInt16( record, currentColumn );
          ++currentColumn;
          data.RecordNumber = (UInt32)GetInt32( record, currentColumn );
          ++currentColumn;
          data.WhatType = GetUInt16( record, currentColumn );
          ++currentColumn;

          data.IsUnchanged = true; // done after setting props
          break;
        // Group 0 is the only group this class defines, so any other group number throws
        // ApplicationException.
        default:
          throw new ApplicationException( String.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name ) );
      }

    }

    /// <summary>
    /// Appends this class's quoted column list to the base selection, adding ", " only when the
    /// base returned a non-empty string. For example, a base result of "a" becomes "a,
    /// \"FilterNumber\", …". A null base result yields the list alone, because null += string gives
    /// the string.
    /// </summary>
    protected override String SelectFieldsForGroup( Int32 groupNumber )
    {
      string returnValue = base.SelectFieldsForGroup( groupNumber );
      if ( null != returnValue && returnValue.Length > 0 )
      {
        returnValue += ", ";
      }

      switch ( (PropertyGroupEnum)groupNumber )
      {
        case PropertyGroupEnum.Group_0:
          returnValue += "\"FilterNumber\", \"GUID\", \"IsUsesRecordNumber\", \"LastUpdateCounter\", \"ReportId\", \"ScreenType\", \"Selection\", \"SubType\", \"UKEY\", \"WhatType\"";
          break;
        default:
          throw new ApplicationException( String.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name ) );
      }
      return returnValue;
    }

    /// <summary>
    /// UKEY is bound as an output parameter with placeholder 0 so the inserted row's key can be
    /// read back in PostExecuteCommand. The other values come straight from the DHO.
    /// </summary>
    protected override void AddInsertCommandParametersForDHO( EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, Boolean isReusingCmd )
    {
      base.AddInsertCommandParametersForDHO( baseDHO, command, dbOperation, isReusingCmd );

      IDbDataParameter param;
      ReportFilterDHO data = (ReportFilterDHO)baseDHO;

      param = AddParameter( command, isReusingCmd, ":UKEY", DbType.UInt32, 0 );
      param.Direction = ParameterDirection.Output;
      param = AddParameter( command, isReusingCmd, ":ReportId", DbType.Int16, data.ReportId );
      param = AddParameter( command, isReusingCmd, ":FilterNumber", DbType.UInt16, data.FilterNumber );
      param = AddParameter( command, isReusingCmd, ":ScreenType", DbType.UInt16, data.ScreenType );
      param = AddGuidParameter( command, isReusingCmd, ":GUID", data.Guid );
      param = AddParameter( command, isReusingCmd, ":WhatType", DbType.UInt16, data.WhatType );
      param = AddParameter( command, isReusingCmd, ":SubType", DbType.UInt16, data.SubType );
      param = AddParameter( command, isReusingCmd, ":IsUsesRecordNumber", DbType.Byte, data.UsesRecordNumberAlways );
      param = AddBinaryParameter( command, isReusingCmd, ":Selection", data.Selection.Value );
      // The stored counter starts one above the DHO's revision, so a new DHO at revision 0 inserts
      // LastUpdateCounter 1.
      param = AddParameter( command, isReusingCmd, ":LastUpdateCounter", DbType.Int32, (Int32)data.MyRevision.RevisionNumber + 1 );
    }

    /// <summary>
    /// The parameters are added in the same order as the ? placeholders in
    /// GetUpdateColumnsForGroup: ReportId, FilterNumber, ScreenType, GUID, WhatType, SubType,
    /// IsUsesRecordNumber, Selection, LastUpdateCounter. Keep the two lists aligned when editing
    /// either one.
    /// </summary>
    protected override void AddUpdateCommandParametersForDHO( Int32 groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, Boolean isReusingCmd )
    {
      base.AddUpdateCommandParametersForDHO( groupNumber, baseDHO, command, dbOperation, isReusingCmd );

      IDbDataParameter param;
      ReportFilterDHO data = (ReportFilterDHO)baseDHO;

      switch ( (PropertyGroupEnum)groupNumber )
      {
        case PropertyGroupEnum.Group_0:
          param = AddParameter( command, isReusingCmd, ":ReportId", DbType.Int16, data.ReportId );
          param = AddParameter( command, isReusingCmd, ":FilterNumber", DbType.UInt16, data.FilterNumber );
          param = AddParameter( command, isReusingCmd, ":ScreenType", DbType.UInt16, data.ScreenType );
          param = AddGuidParameter( command, isReusingCmd, ":GUID", data.Guid );
          param = AddParameter( command, isReusingCmd, ":WhatType", DbType.UInt16, data.WhatType );
          param = AddParameter( command, isReusingCmd, ":SubType", DbType.UInt16, data.SubType );
          param = AddParameter( command, isReusingCmd, ":IsUsesRecordNumber", DbType.Byte, data.UsesRecordNumberAlways );
          param = AddBinaryParameter( command, isReusingCmd, ":Selection", data.Selection.Value );
          // The revision is passed unchanged because the SET clause itself adds 1 ("= ?+1"). For
          // example, revision 7 stores 8.
          param = AddParameter( command, isReusingCmd, ":LastUpdateCounter", DbType.Int32, (Int32)data.MyRevision.RevisionNumber );
          break;
        default:
          throw new ApplicationException( String.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name ) );
      }
    }

    /// <summary>
    /// Adds the WHERE values, GUID then revision, in the order of the placeholders in
    /// GetWhereClause.
    /// </summary>
    protected override void AddUpdateWhereParametersForDHO( Int32 groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, Boolean isReusingCmd )
    {
      base.AddUpdateWhereParametersForDHO( groupNumber, baseDHO, command, dbOperation, isReusingCmd );

      IDbDataParameter param;

      ReportFilterDHO data = (ReportFilterDHO)baseDHO;

      param = AddGuidParameter( command, isReusingCmd, ":WhGUID", data.Guid );
      UInt32 revision = data.MyRevision.RevisionNumber;
      // The revision is bumped only for groups above 0; for example, revision 5 with group 1 gives
      // 6. Group 0 matches the revision as it was read, and the other methods here throw for any
      // group except 0.
      if ( 0 < groupNumber )
      {
        revision++;
      }
      AddParameter( command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revision );

    }

    /// <summary>
    /// Builds the SET list after any base columns, using the same separator rule as
    /// SelectFieldsForGroup. LastUpdateCounter is incremented inside the SQL rather than in code.
    /// </summary>
    protected override string GetUpdateColumnsForGroup( int groupNumber )
    {
      String returnValue = base.GetUpdateColumnsForGroup( groupNumber );
      if ( null != returnValue && returnValue.Length > 0 )
      {
        returnValue += ", ";
      }

      switch ( (PropertyGroupEnum)groupNumber )
      {
        case PropertyGroupEnum.Group_0:
          returnValue += "\"ReportId\" = ?, \"FilterNumber\" = ?, \"ScreenType\" = ?, \"GUID\" = ?, \"WhatType\" = ?, \"SubType\" = ?, \"IsUsesRecordNumber\" = ?, \"Selection\" = ?, \"LastUpdateCounter\" = ?+1";
          break;
        default:
          throw new ApplicationException( String.Format( "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name ) );
      }

      return returnValue;
    }

    /// <summary>
    /// An update or delete matches only when both GUID and LastUpdateCounter equal the values read.
    /// If another save has already bumped the counter, no row is affected. When the base supplies
    /// its own condition, the two conditions are parenthesized and joined with AND.
    /// </summary>
    protected override string GetWhereClause()
    {
      string returnValue = base.GetWhereClause();

      string commonWhere = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
      if ( null == returnValue || returnValue.Length == 0 )
        returnValue = commonWhere;
      else
        returnValue = String.Format( "({0}) AND ({1})", returnValue, commonWhere );

      return returnValue;
    }



    #endregion Methods

    #region Fields _______________________________________________________________________ : ReportFilterDLO [Instance]
    /// <summary>
    /// The single instance of the self-typed object that is cached for use
    /// </summary>
    public static ReportFilterDLO Instance
    {
      get
      {
        // Double-checked locking: the volatile field lets the first check skip the lock once the
        // instance exists. The second check inside the lock stops two threads that both saw null
        // from creating two instances.
        if ( null == s_DLO )
        {
          lock ( s_syncRoot )
          {
            if ( null == s_DLO )
            {
              s_DLO = new ReportFilterDLO();
            }
          }
        }
        return s_DLO;
      }
    }
    #endregion _____________________________________________________________________________________ [Instance] : ReportFilterDLO

    #region _____________________________________________________________________________________ Constructors
    /// <summary>
    /// Factory-style constructor that protects instance creation
    /// </summary>
    protected ReportFilterDLO()
    {
    }
    #endregion __________________________________________________________________________________ Constructors

    #region _____________________________________________________________________________________ Fields
    // The instance
    private static volatile ReportFilterDLO s_DLO;
    /// <summary>
    /// A private lock object, so code outside this class cannot take the same lock.
    /// </summary>
    private static object s_syncRoot = new Object();
    #endregion __________________________________________________________________________________ Fields
  }

}
