/*
 * Maps AutoFillLocation rows to AutoFillLocationDHO objects for the shared DLO base, which calls
 * these overrides to build SQL text and bind parameters. The table has no separate id: RecType and
 * LocationText form the key, are the only columns, and are read, written and matched in that order
 * everywhere. Key lengths are checked against a 20-character limit on LocationText, and an update
 * finds its row by both key columns. Only field group 0 is supported; other group numbers throw.
 */
using System;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
   public class AutoFillLocationDLO
      : ZenvatoDLO
   {
      #region fields
      /// <summary>
      /// Maximum LocationText length. It matches the literal Size of 20 set in
      /// AppendValueParameter, so change both together.
      /// </summary>
      private const uint LENGTH_LOCATION_TEXT = 20;
      private static object s_syncRoot = new Object();
      private static volatile AutoFillLocationDLO s_DLO = null;
      #endregion

      #region construct / destruct
      protected AutoFillLocationDLO()
      {
      }
      #endregion

      #region public interface
      public override string TableName { get { return "AutoFillLocation"; } }
      /// <summary>
      /// Already quoted for direct use in SQL, unlike the bare names returned by
      /// ColumnNameFromEnum.
      /// </summary>
      public override string PrimaryKeyColumnNames { get { return "\"RecType\", \"LocationText\""; } }

      public override EntityDHO CreateDHO()
      {
         return new AutoFillLocationDHO();
      }

      /// <summary>
      /// Public overload that always reads ordinal 0 as RecType and ordinal 1 as LocationText. The
      /// protected overload below checks the requested key type first.
      /// </summary>
      public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
      {
         uint recType = EntityDLO.GetUInt32(reader, 0);
         string locationText = EntityDLO.GetString(reader, 1);
         KeyInfo<uint, string> key = new KeyInfo<uint, string>(recType, locationText);
         return key;
      }

      /// <summary>
      /// An enum value with no case returns null.
      /// </summary>
      public override string ColumnNameFromEnum(System.Enum value)
      {
         string columnName = null;

         switch ((AutoFillLocationProperty)value)
         {
            case AutoFillLocationProperty.RecType:
               columnName = "RecType";
               break;
            case AutoFillLocationProperty.LocationText:
               columnName = "LocationText";
               break;
         }

         return columnName;
      }

      public override string ColumnNameFromProperty(string propertyName)
      {
         string columnName = null;

         switch (propertyName)
         {
            case "RecType":
               columnName = "RecType";
               break;
            case "LocationText":
               columnName = "LocationText";
               break;
         }

         return columnName;
      }

      /// <summary>
      /// RecType binds as UInt32 and LocationText as a 20-character string. Any other property
      /// throws before a parameter is added.
      /// </summary>
      protected override IDbDataParameter AppendValueParameter(
         IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
      {
         AutoFillLocationDHO myDho = (AutoFillLocationDHO) dho;
         IDbDataParameter parameter = command.CreateParameter();

         switch ((AutoFillLocationProperty)sortOrder.Property)
         {
            case AutoFillLocationProperty.RecType:
               parameter.Value = myDho.RecType;
               parameter.DbType = DbType.UInt32;
               break;
            case AutoFillLocationProperty.LocationText:
               parameter.Value = myDho.LocationText;
               parameter.DbType = DbType.String;
               parameter.Size = 20;
               break;
            default:
               throw new System.InvalidCastException("Unknown property given.");
         }
         parameter.ParameterName = parameterName;
         command.Parameters.Add(parameter);

         return parameter;
      }

      protected override string[] LookupKeyColumnNames(KeyInfoBase key)
      {
         string[] columnNames = null;

         // Only the (uint, string) key is accepted; anything else is logged and rejected.
         if (key is KeyInfo<uint, string>)
            columnNames = new string[] { "RecType", "LocationText" };
         else
         {
            Log.Error(LogFile.LogCategory.DAL, "Bad key type given for AutoFillLocation");
            throw new ArgumentException("Unknown key type", "key");
         }

         return columnNames;
      }

      protected override bool ValidateKeyLengths(KeyInfoBase key)
      {
         bool valid = true;
         string[] columns = LookupKeyColumnNames(key);
         // Walks the key columns in key order, so LocationText is key value 1. A 21-character text
         // makes valid false and stops the loop, while 20 characters pass. RecType has no limit
         // and never changes valid.
         for (int i=0; i<columns.Length; ++i)
         {
            string columnName = columns[i];
            
            if (columnName == "LocationText")
               valid = (key.KeyValue(i) as string).Length <= LENGTH_LOCATION_TEXT;

            if (!valid)
               break;
         }

         return valid;
      }

      protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
      {
         KeyInfoBase key = null;

         if (keyInfoType is KeyInfo<uint, string>)
         {
            uint recType = EntityDLO.GetUInt32(reader, 0);
            string locationText = EntityDLO.GetString(reader, 1);

            key = new KeyInfo<uint, string>(recType, locationText);
         }
         else
         {
            key = base.GetKeyFromReader(reader, keyInfoType);
         }

         return key;
      }

      protected override void FillDHOFromReader(int groupNumber, IDataRecord record,
         EntityDHO baseDHO, ref int currentColumn)
      {
         // Base columns come first, then RecType and LocationText in the order
         // SelectFieldsForGroup lists them.
         base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

         AutoFillLocationDHO myDHO = (AutoFillLocationDHO)baseDHO;
         if (groupNumber == 0)
         {
            // Read as UInt32, matching the DbType used when it is written.
            myDHO.RecType = EntityDLO.GetUInt32(record, currentColumn++);
            myDHO.LocationText = EntityDLO.GetString(record, currentColumn++);
            myDHO.IsUnchanged = true;    // won't use DDO so load the DHO as unchanged
         }
         else
         {
            throw new ApplicationException(System.String.Format("Group {0} is not supported by {1}.",
               groupNumber.ToString(), GetType().Name));
         }
      }

      protected override string SelectFieldsForGroup(int groupNumber)
      {
         string fields = base.SelectFieldsForGroup(groupNumber);

         if (fields != null && fields.Length > 0)
            fields += ", ";

         if (groupNumber == 0)
         {
            fields += @"""RecType"", ""LocationText""";
         }
         else
         {
            throw new ApplicationException(System.String.Format("Group {0} is not supported by {1}.",
               groupNumber.ToString(), GetType().Name));
         }

         return fields;
      }

      protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
         IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
      {
         base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

         IDbDataParameter parameter;
         AutoFillLocationDHO myDHO = (AutoFillLocationDHO)baseDHO;

         // Binds both key columns after any parameters the base adds.
         parameter = EntityDLO.AddParameter(
            command, isReusingCmd, ":RecType", DbType.UInt32, myDHO.RecType);
         parameter = EntityDLO.AddParameter(
            command, isReusingCmd, ":LocationText", DbType.String, myDHO.LocationText);
      }

      protected override void AddUpdateCommandParametersForDHO(
         int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
      {
         base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

         IDbDataParameter parameter;
         AutoFillLocationDHO myDHO = (AutoFillLocationDHO)baseDHO;

         if (groupNumber == 0)
         {
            // Added in the same order as the two ? placeholders in GetUpdateColumnsForGroup.
            parameter = EntityDLO.AddParameter(
               command, isReusingCmd, ":RecType", DbType.UInt32, myDHO.RecType);
            parameter = EntityDLO.AddParameter(
               command, isReusingCmd, ":LocationText", DbType.String, myDHO.LocationText);
         }
         else
         {
            throw new ApplicationException(System.String.Format("Group {0} is not supported by {1}.",
               groupNumber.ToString(), GetType().Name));
         }
      }

      protected override void AddUpdateWhereParametersForDHO(
         int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
      {
         base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

         IDbDataParameter parameter;
         AutoFillLocationDHO myDHO = (AutoFillLocationDHO)baseDHO;

         // The WHERE values come from the same properties as the SET values, so the row is found
         // by the DHO's current key.
         parameter = EntityDLO.AddParameter(
            command, isReusingCmd, ":WhRecType", DbType.UInt32, myDHO.RecType);
         parameter = EntityDLO.AddParameter(
            command, isReusingCmd, ":WhLocationText", DbType.String, myDHO.LocationText);
      }

      protected override string GetUpdateColumnsForGroup(int groupNumber)
      {
         string folders = base.GetUpdateColumnsForGroup(groupNumber);

         if (folders != null && folders.Length > 0)
            folders += ", ";

         if (groupNumber == 0)
         {
            // Two placeholders, filled in order by AddUpdateCommandParametersForDHO.
            folders += @"""RecType"" = ?, ""LocationText"" = ?";
         }
         else
         {
            throw new ApplicationException(System.String.Format("Group {0} is not supported by {1}.",
               groupNumber.ToString(), GetType().Name));
         }

         return folders;
      }

      protected override string GetWhereClause()
      {
         string whereClause = base.GetWhereClause();
         // Matches by key alone, since this table has no revision column; a non-empty base clause
         // is kept and ANDed with it.
         string myClause = @"""RecType"" = ? AND ""LocationText"" = ?";

         if (whereClause == null || whereClause.Length == 0)
            whereClause = myClause;
         else
            whereClause = System.String.Format("({0}) AND ({1})", whereClause, myClause);

         return whereClause;
      }

      public static AutoFillLocationDLO Instance
      {
         get
         {
            // Same double-checked creation as in AttachmentBundleDLO: the second test, made under
            // the lock, keeps two racing threads from creating two instances.
            if (s_DLO == null)
            {
               lock(s_syncRoot)
               {
                  if (s_DLO == null)
                  {
                     s_DLO = new AutoFillLocationDLO();
                  }
               }
            }
            return s_DLO;
         }
      }
      #endregion
   }
}
