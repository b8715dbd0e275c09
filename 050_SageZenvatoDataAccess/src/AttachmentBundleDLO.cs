/*
 * Maps AttachmentBundle rows to AttachmentBundleDHO objects and back for the shared DLO base
 * class, which calls these overrides to build SELECT, INSERT and UPDATE text and to bind their
 * parameters. The select list, the reader ordinals and the parameter order all follow one
 * sequence: Guid, ZipFileName, Password, ItemType, ItemGuid, ZipFileSize, LastUpdateCounter.
 * Changing a column therefore means changing every one of those members together. Updates find the
 * row by Guid plus the stored LastUpdateCounter and write the counter back one higher. Deleting
 * children first selects the bundle guids under the given parents and then passes them to the
 * attachment DLO. Only field group 0 is supported; other group numbers throw.
 */
using System;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
   /// <summary>
   /// Singleton obtained through Instance; the protected constructor keeps outside code from
   /// creating further copies.
   /// </summary>
   public class AttachmentBundleDLO
      : ZenvatoDLO
   {
      #region fields
      /// <summary>
      /// Lock object and cached instance for the double-checked creation in Instance. The cached
      /// reference is volatile so that a thread skipping the lock still reads a fully published
      /// reference.
      /// </summary>
      private static object s_syncRoot = new Object();
      private static volatile AttachmentBundleDLO s_DLO = null;
      #endregion

      #region construct / destruct
      protected AttachmentBundleDLO()
      {
      }
      #endregion

      #region public interface
      /// <summary>
      /// Unquoted table name; DeleteChildrenOf passes it through DbManager.FormatTableName before
      /// putting it into SQL.
      /// </summary>
      public override string TableName { get { return "AttachmentBundle"; } }
      /// <summary>
      /// The column holding the row revision, which is also the second condition in GetWhereClause.
      /// </summary>
      public override string RevisionColumnNames { get { return "LastUpdateCounter"; } }

      public override EntityDHO CreateDHO()
      {
         return new AttachmentBundleDHO();
      }

      /// <summary>
      /// Translates a property enum to its column name. Revision is the only entry whose column
      /// name differs from the property name. An enum value with no case returns null rather than
      /// throwing.
      /// </summary>
      public override string ColumnNameFromEnum(System.Enum value)
      {
         string columnName = null;

         switch ((AttachmentBundleProperty)value)
         {
            case AttachmentBundleProperty.Guid:
               columnName = "Guid";
               break;
            case AttachmentBundleProperty.ZipFileName:
               columnName = "ZipFileName";
               break;
            case AttachmentBundleProperty.Password:
               columnName = "Password";
               break;
            case AttachmentBundleProperty.ItemType:
               columnName = "ItemType";
               break;
            case AttachmentBundleProperty.ItemGuid:
               columnName = "ItemGuid";
               break;
            case AttachmentBundleProperty.ZipFileSize:
               columnName = "ZipFileSize";
               break;
            case AttachmentBundleProperty.Revision:
               columnName = "LastUpdateCounter";
               break;
         }

         return columnName;
      }

      /// <summary>
      /// String counterpart of ColumnNameFromEnum. The name "Revision" maps to LastUpdateCounter,
      /// and an unknown or null name falls through every case and returns null.
      /// </summary>
      public override string ColumnNameFromProperty(string propertyName)
      {
         string columnName = null;

         switch (propertyName)
         {
            case "Guid":
               columnName = "Guid";
               break;
            case "ZipFileName":
               columnName = "ZipFileName";
               break;
            case "Password":
               columnName = "Password";
               break;
            case "ItemType":
               columnName = "ItemType";
               break;
            case "ItemGuid":
               columnName = "ItemGuid";
               break;
            case "ZipFileSize":
               columnName = "ZipFileSize";
               break;
            case "Revision":
               columnName = "LastUpdateCounter";
               break;
         }

         return columnName;
      }

      /// <summary>
      /// Builds one typed parameter from the DHO value named by sortOrder.Property and adds it to
      /// the command. Guids go in as 16-byte arrays for binary columns, and strings carry their
      /// sizes (255 for ZipFileName, 8 for Password). A property with no case throws
      /// InvalidCastException before anything is added.
      /// </summary>
      protected override IDbDataParameter AppendValueParameter(
         IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
      {
         AttachmentBundleDHO myDho = (AttachmentBundleDHO)dho;
         IDbDataParameter parameter = command.CreateParameter();

         switch ((AttachmentBundleProperty)sortOrder.Property)
         {
            case AttachmentBundleProperty.Guid:
               parameter.Value = myDho.Guid.ToByteArray();
               parameter.DbType = DbType.Binary;
               parameter.Size = 16;
               break;
            case AttachmentBundleProperty.ZipFileName:
               parameter.Value = myDho.ZipFileName;
               parameter.DbType = DbType.String;
               parameter.Size = 255;
               break;
            case AttachmentBundleProperty.Password:
               parameter.Value = myDho.Password;
               parameter.DbType = DbType.String;
               parameter.Size = 8;
               break;
            case AttachmentBundleProperty.ItemType:
               parameter.Value = myDho.ItemType;
               parameter.DbType = DbType.UInt16;
               break;
            case AttachmentBundleProperty.ItemGuid:
               parameter.Value = myDho.ItemGuid.ToByteArray();
               parameter.DbType = DbType.Binary;
               parameter.Size = 16;
               break;
            case AttachmentBundleProperty.ZipFileSize:
               parameter.Value = myDho.ZipFileSize;
               parameter.DbType = DbType.UInt64;
               break;
            case AttachmentBundleProperty.Revision:
               parameter.Value = myDho.Revision;
               parameter.DbType = DbType.UInt32;
               break;
            default:
               throw new System.InvalidCastException("Unknown property given.");
         }
         parameter.ParameterName = parameterName;
         command.Parameters.Add(parameter);

         return parameter;
      }

      /// <summary>
      /// Chooses key columns from the runtime key type. An (AttachmentItemType, Guid) pair finds
      /// bundles by their owning item, and a single Guid finds one bundle. Any other key type is
      /// logged and rejected.
      /// </summary>
      protected override string[] LookupKeyColumnNames(KeyInfoBase key)
      {
         string[] columnNames = null;

         if (key is KeyInfo<AttachmentItemType, System.Guid>)
            columnNames = new string[] { "ItemType", "ItemGuid" };
         else if (key is KeyInfo<System.Guid>)
            columnNames = new string[] { "Guid" };
         else
         {
            Log.Error(LogFile.LogCategory.DAL, "Bad key type given for AttachmentBundle");
            throw new ArgumentException("Unknown key type", "key");
         }

         return columnNames;
      }

      /// <summary>
      /// The composite item key is read from ordinals 0 and 1, so such a result row must start with
      /// ItemType and then ItemGuid. ItemType is stored as UInt16 and cast back to the enum; every
      /// other key type is left to the base reader.
      /// </summary>
      protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
      {
         KeyInfoBase key = null;

         if (keyInfoType is KeyInfo<AttachmentItemType, System.Guid>)
         {
            AttachmentItemType itemType = (AttachmentItemType)EntityDLO.GetUInt16(reader, 0);
            System.Guid itemGuid = EntityDLO.GetGuid(reader, 1);

            key = new KeyInfo<AttachmentItemType, System.Guid>(
               itemType,
               itemGuid);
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
         // The base fills its own columns first and advances currentColumn, and the seven reads
         // below then follow the order in SelectFieldsForGroup. If the base used no columns, Guid
         // is ordinal 0, the counter is ordinal 6, and currentColumn ends at 7.
         base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

         AttachmentBundleDHO myDHO = (AttachmentBundleDHO)baseDHO;
         if (groupNumber == 0)
         {
            myDHO.Guid = EntityDLO.GetGuid(record, currentColumn++);
            myDHO.ZipFileName = EntityDLO.GetString(record, currentColumn++);
            myDHO.Password = EntityDLO.GetString(record, currentColumn++);
            myDHO.ItemType = (AttachmentItemType)EntityDLO.GetUInt16(record, currentColumn++);
            myDHO.ItemGuid = EntityDLO.GetGuid(record, currentColumn++);
            myDHO.ZipFileSize = EntityDLO.GetUInt64(record, currentColumn++);
            // The stored counter goes into MyRevision, which the insert, update and where
            // parameter builders all read.
            myDHO.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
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

         // The comma is added only when the base returned fields, so an empty base gives a list
         // starting at "Guid".
         if (fields != null && fields.Length > 0)
            fields += ", ";

         if (groupNumber == 0)
         {
            fields += @"""Guid"", ""ZipFileName"", ""Password"", ""ItemType"", ""ItemGuid"", ""ZipFileSize"", ""LastUpdateCounter""";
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
         // This DHO's parameters are added after any that the base adds.
         base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

         IDbDataParameter parameter;
         AttachmentBundleDHO myDHO = (AttachmentBundleDHO)baseDHO;

         parameter = EntityDLO.AddGuidParameter(
            command, isReusingCmd, ":Guid", myDHO.Guid);
         parameter = EntityDLO.AddParameter(
            command, isReusingCmd, ":ZipFileName", DbType.String, myDHO.ZipFileName);
         parameter = EntityDLO.AddParameter(
            command, isReusingCmd, ":Password", DbType.String, myDHO.Password);
         parameter = EntityDLO.AddParameter(
            command, isReusingCmd, ":ItemType", DbType.UInt16, (ushort)myDHO.ItemType);
         parameter = EntityDLO.AddGuidParameter(
            command, isReusingCmd, ":ItemGuid", myDHO.ItemGuid);
         parameter = EntityDLO.AddParameter(
            command, isReusingCmd, ":ZipFileSize", DbType.UInt64, myDHO.ZipFileSize);
         // Inserts store the revision number plus one, so a DHO holding revision 4 is written with
         // counter 5.
         parameter = EntityDLO.AddParameter(
            command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, myDHO.MyRevision.RevisionNumber + 1);
      }

      protected override void AddUpdateCommandParametersForDHO(
         int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
      {
         // The seven parameters must follow the order of the seven ? placeholders in
         // GetUpdateColumnsForGroup, since the placeholders carry no names.
         base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

         IDbDataParameter parameter;
         AttachmentBundleDHO myDHO = (AttachmentBundleDHO)baseDHO;

         if (groupNumber == 0)
         {
            parameter = EntityDLO.AddGuidParameter(
               command, isReusingCmd, ":Guid", myDHO.Guid);
            parameter = EntityDLO.AddParameter(
               command, isReusingCmd, ":ZipFileName", DbType.String, myDHO.ZipFileName);
            parameter = EntityDLO.AddParameter(
               command, isReusingCmd, ":Password", DbType.String, myDHO.Password);
            parameter = EntityDLO.AddParameter(
               command, isReusingCmd, ":ItemType", DbType.UInt16, (ushort)myDHO.ItemType);
            parameter = EntityDLO.AddGuidParameter(
               command, isReusingCmd, ":ItemGuid", myDHO.ItemGuid);
            parameter = EntityDLO.AddParameter(
               command, isReusingCmd, ":ZipFileSize", DbType.UInt64, myDHO.ZipFileSize);
            // The current revision is bound here and the SET text adds one in SQL, so revision 4
            // is stored as 5.
            parameter = EntityDLO.AddParameter(
               command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, myDHO.MyRevision.RevisionNumber);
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
         AttachmentBundleDHO myDHO = (AttachmentBundleDHO)baseDHO;

         // :WhGuid and :WhLastUpdateCounter fill the two ? placeholders of GetWhereClause, in that
         // order.
         parameter = EntityDLO.AddGuidParameter(
            command, isReusingCmd, ":WhGuid", myDHO.Guid);
         // For group 0 the where clause checks the revision the DHO was loaded with; a positive
         // group number would check a value one higher.
         uint revNumber = myDHO.MyRevision.RevisionNumber;
         if (0 < groupNumber)
            ++revNumber;
         parameter = EntityDLO.AddParameter(
            command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revNumber);
      }

      protected override string GetUpdateColumnsForGroup(int groupNumber)
      {
         string folders = base.GetUpdateColumnsForGroup(groupNumber);

         if (folders != null && folders.Length > 0)
            folders += ", ";

         if (groupNumber == 0)
         {
            // The counter is incremented in SQL ("?+1") rather than in the bound parameter.
            folders += @"""Guid"" = ?, ""ZipFileName"" = ?, ""Password"" = ?, ""ItemType"" = ?, ""ItemGuid"" = ?, ""ZipFileSize"" = ?, ""LastUpdateCounter"" = ?+1";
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
         // Matching on both Guid and the counter means the update touches no row once another
         // write has already raised the counter.
         string myClause = @"""Guid"" = ? AND ""LastUpdateCounter"" = ?";

         // A non-empty base clause is kept; both clauses are parenthesized and joined with AND.
         if (whereClause == null || whereClause.Length == 0)
            whereClause = myClause;
         else
            whereClause = System.String.Format("({0}) AND ({1})", whereClause, myClause);

         return whereClause;
      }

      /// <summary>
      /// Returns the number of attachments deleted under the bundles that belong to parentKeys. An
      /// empty list, or parents with no bundles, returns 0 without calling the attachment DLO.
      /// </summary>
      public override int DeleteChildrenOf(System.Collections.Generic.List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
      {
         int deleted = 0;

         // this override is only supported for direct AttachmentBundles children because we know the
         // only child of AttachmentBundle is Attachment, which accepts a list of attachment bundle guids
         if (parentKeys.Count > 0)
         {
            Log.Debug(LogFile.LogCategory.DAL, "Deleting children of AttachmentBundle parents");

            // bundle guids for child  deletion
            System.Collections.Generic.List<KeyInfoBase> bundleKeys =
               new System.Collections.Generic.List<KeyInfoBase>();

            using (IDbCommand command = dbOperation.CreateCommand())
            {
               // generate a select query to find the bundle guids we need
               System.Text.StringBuilder select = new System.Text.StringBuilder();
               // Only the bundle guid is selected, because that is the key AttachmentDLO receives.
               select.AppendFormat(@"SELECT ""Guid"" FROM {0}",
                  DbManager.Instance.FormatTableName(TableName));
               command.CommandType = System.Data.CommandType.Text;

               // append the where clause for the parent keys
               KeyInfoBase myKey = null;
               // AppendStartOfWhereClause runs only while firstTime is still true.
               // AppendKeyToWhereClause takes the flag by ref and gets the command as well, so it
               // can bind each key's values.
               bool firstTime = true;
               using (System.Collections.Generic.List<KeyInfoBase>.Enumerator e = parentKeys.GetEnumerator())
               {
                  while (e.MoveNext())
                  {
                     myKey = e.Current;
                     // start off the where clause if necessary
                     if (firstTime)
                     {
                        AppendStartOfWhereClause(select, myKey);
                     }

                     // append the key to the where clause
                     AppendKeyToWhereClause(select, false, myKey, command, ref firstTime);
                  }
               }

               // myKey now holds the last parent key from the loop, and the clause is closed once
               // after all keys have been added.
               AppendEndOfWhereClause(select, myKey);
               command.CommandText = select.ToString();

               // execute the select to find the bundle guids
               PreExecuteCommand(
                  DbOperationType.Select, null, 0, dbOperation, command);
               using (IDataReader reader = command.ExecuteReader())
               {
                  while (reader.Read())
                  {
                     // Each row becomes a single-Guid key, the key type the attachment DLO is
                     // given.
                     KeyInfo<System.Guid> myKey1 = new KeyInfo<System.Guid>(EntityDLO.GetGuid(reader, 0));
                     bundleKeys.Add(myKey1);
                  }
               }
               // PostExecuteCommand runs after the reader has been disposed, pairing the
               // PreExecuteCommand call made before ExecuteReader.
               PostExecuteCommand(
                  DbOperationType.Select, null, 0, dbOperation, command);
            }
            if (bundleKeys.Count > 0)
            {
               // GetType() tells AttachmentDLO which kind of parent these keys belong to.
               deleted += AttachmentDLO.Instance.DeleteForParents(GetType(), bundleKeys, dbOperation);
            }
         }

         return deleted;
      }

      public static AttachmentBundleDLO Instance
      {
         get
         {
            // Double-checked lock. The outer test avoids locking once the instance exists. The
            // inner test stops two threads that both passed the first test from creating two
            // instances.
            if (s_DLO == null)
            {
               lock(s_syncRoot)
               {
                  if (s_DLO == null)
                  {
                     s_DLO = new AttachmentBundleDLO();
                  }
               }
            }
            return s_DLO;
         }
      }
      #endregion
   }
}
