/*
 * Maps the single "General_W2" row whose AccountingModule is 5 to and from a W2DefaultsDHO, built
 * on the ZenvatoDLO framework and reached through one shared Instance. Reads run the column list
 * from SelectFieldsForGroup, and FillDHOFromReader must take those columns in exactly that order.
 * Writes take values from the insert and update parameter methods, and the update parameters must
 * follow GetUpdateColumnsForGroup placeholder for placeholder. The key-based WHERE hooks are
 * overridden so that every lookup resolves to the fixed AccountingModule filter instead of a key
 * value. Only group 0 is supported, deletes are refused and more than one key per load is
 * rejected.
 */
namespace Sage.Zenvato.DataAccess
{
	using System;
	using System.Data;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;
    
	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
    
	using Sage.Zenvato.DataTypes;
	using Sage.Zenvato.Common;
	using Sage.Zenvato.DataTypes.PropertyEnums;
    
	/// <summary>
	/// Data access object for the W2 defaults record, which is treated as a single row and not a
	/// collection.
	/// </summary>
	public class W2DefaultsDLO : ZenvatoDLO
	{
		/// <summary>
		/// Lazily created shared instance; volatile so that a thread reading it outside the lock in
		/// Instance sees a fully built object.
		/// </summary>
		private static volatile W2DefaultsDLO s_DLO;

		/// <summary>
		/// Lock object used only to serialise the first creation of s_DLO.
		/// </summary>
		private static object s_syncRoot = new object();

		/// <summary>
		/// Protected so callers go through Instance; Instance itself always builds a W2DefaultsDLO
		/// and never a subclass.
		/// </summary>
		protected W2DefaultsDLO()
		{
		}

		#region Derived Class Implementation
		public override string TableName
		{
			get { return "General_W2"; }
		}
    
		/// <summary>
		/// Column the framework uses for the optimistic revision counter; it matches the Revision
		/// mappings below.
		/// </summary>
		public override string RevisionColumnNames
		{
			get { return "LastUpdateCounter"; }
		}
    
		/// <summary>
		/// Fixed row filter; the WHERE hooks below insert it in place of any key condition.
		/// </summary>
		protected override string WhereFilter
		{
			get { return "AccountingModule = 5"; }
		}
    
		#endregion // Derived Class Implementation

		/// <summary>
		/// Factory the framework calls to get an empty object to fill from a reader row.
		/// </summary>
		public override EntityDHO CreateDHO()
		{
			return new W2DefaultsDHO();
		}

		/// <summary>
		/// Translates a W2DefaultsProperty value into its table column, e.g. ResidenceState gives
		/// "State" and Revision gives "LastUpdateCounter"; any property without a case here, such
		/// as the box arrays, yields null.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;

			switch((W2DefaultsProperty)value)
			{
				case W2DefaultsProperty.AccountingModule:
				{
					columnName = "AccountingModule"; 
					break;
				}
				case W2DefaultsProperty.Guid:
				{
					columnName = "GUID"; 
					break;
				}
				case W2DefaultsProperty.OriginalResidenceLocality:
				{
					columnName = "OriginalLocality"; 
					break;
				}
				case W2DefaultsProperty.OriginalResidenceState:
				{
					columnName = "OriginalState"; 
					break;
				}
				case W2DefaultsProperty.ResidenceLocality:
				{
					columnName = "Locality"; 
					break;
				}
				case W2DefaultsProperty.ResidenceState:
				{
					columnName = "State"; 
					break;
				}
				case W2DefaultsProperty.Revision:
				{
					columnName = "LastUpdateCounter"; 
					break;
				}
			}
			// Null here means the property has no single column.
			return columnName;
		}
		
		/// <summary>
		/// Same mapping as ColumnNameFromEnum but keyed by property path text, where nested members
		/// use an underscore, e.g. "OriginalResidence_Locality" gives "OriginalLocality"; the match
		/// is case-sensitive and unknown names return null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;

			switch(propertyName){
				case "AccountingModule":
				{
					columnName = "AccountingModule";
					break;
				}
				case "Guid":
				{
					columnName = "GUID";
					break;
				}
				case "OriginalResidence_Locality":
				{
					columnName = "OriginalLocality";
					break;
				}
				case "OriginalResidence_State":
				{
					columnName = "OriginalState";
					break;
				}
				case "Residence_Locality":
				{
					columnName = "Locality";
					break;
				}
				case "Residence_State":
				{
					columnName = "State";
					break;
				}
				case "Revision":
				{
					columnName = "LastUpdateCounter";
					break;
				}
			}
			return columnName;
		}

		/// <summary>
		/// Builds one typed parameter holding the DHO's current value for the property named in
		/// sortOrder, names it, adds it to the command and returns it.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			W2DefaultsDHO myDHO = (W2DefaultsDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();
			switch((W2DefaultsProperty)sortOrder.Property)
			{
				case W2DefaultsProperty.AccountingModule:
				{
					parameter.Value = myDHO.AccountingModule;
					parameter.DbType = DbType.UInt16;
					break;
				}
				case W2DefaultsProperty.Guid:
				{
					// The Guid is sent as its 16-byte array form, matching the binary type and
					// size set below.
					parameter.Value = myDHO.Guid.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				}
				case W2DefaultsProperty.OriginalResidenceLocality:
				{
					parameter.Value = myDHO.OriginalResidence.Locality;
					parameter.DbType = DbType.String;
					// Locality values are sized to 8 characters and state values to 2.
					parameter.Size = 8;
					break;
				}
				case W2DefaultsProperty.OriginalResidenceState:
				{
					parameter.Value = myDHO.OriginalResidence.State;
					parameter.DbType = DbType.String;
					parameter.Size = 2;
					break;
				}
				case W2DefaultsProperty.ResidenceLocality:
				{
					parameter.Value = myDHO.Residence.Locality;
					parameter.DbType = DbType.String;
					parameter.Size = 8;
					break;
				}
				case W2DefaultsProperty.ResidenceState:
				{
					parameter.Value = myDHO.Residence.State;
					parameter.DbType = DbType.String;
					parameter.Size = 2;
					break;
				}
				case W2DefaultsProperty.Revision:
				{
					parameter.Value = myDHO.Revision;
					parameter.DbType = DbType.UInt32;
					break;
				}
				// Properties with no column, such as the box arrays, cannot become a parameter and
				// raise an exception instead of being skipped.
				default:
					throw  new InvalidCastException("Unknown property given.");
			}
			// The name is set only after the switch, so a failing property never leaves a
			// half-built parameter on the command.
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			return parameter;
		}

		/// <summary>
		/// Deleting this record is never allowed; every call throws whatever keys are given.
		/// </summary>
		public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
		{
			throw new InvalidOperationException("You cannot delete a W2Defaults!");
		}

        /// <summary>
        /// Double-checked locking: the outer test avoids taking the lock once the instance exists,
        /// and the inner test stops two threads that both saw null from each creating one.
        /// </summary>
        public static W2DefaultsDLO Instance
		{
			get
			{
				if (s_DLO == null)
				{
					lock (s_syncRoot) 
					{
						if (s_DLO == null)
						{
							s_DLO = new W2DefaultsDLO();
						}
					}
				}
				return s_DLO;
			}
		} // End Instance
		
		/// <summary>
		/// Because the WHERE hooks ignore key values, every key would select the same row, so a
		/// request for more than one key is refused before the base load runs.
		/// </summary>
		protected override List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, EntitySortOrder order)
		{
			// A key count of zero or one passes through to the base load.
			if (keys.Count > 1)
			{
				throw new InvalidOperationException("W2Defaults cannot be used in a collection");
			}
			return base.LoadRangeInternal(keys, dbOperation, order);
		}
		
		/// <summary>
		/// Opens the WHERE clause with the fixed filter, e.g. " WHERE AccountingModule = 5", and
		/// ignores keyInfo entirely.
		/// </summary>
		protected override void AppendStartOfWhereClause(StringBuilder sqlCmd, KeyInfoBase keyInfo)
		{
			sqlCmd.AppendFormat(" WHERE {0}", WhereFilter);
		}

		/// <summary>
		/// Adds no key condition to the SQL; it only clears isFirstKey so the caller treats the key
		/// as handled.
		/// </summary>
		protected override void AppendKeyToWhereClause(StringBuilder sqlCmd, bool isReusingCmd, KeyInfoBase keyInfo,
		                                               IDbCommand command, ref bool isFirstKey)
		{
			isFirstKey = false;
		}
		
		/// <summary>
		/// Nothing to close, since no bracketed key list was opened.
		/// </summary>
		protected override void AppendEndOfWhereClause(StringBuilder sqlCmd, KeyInfoBase key)
		{
		}
		
		/// <summary>
		/// Picks the key column from the key's generic type: a Guid key maps to "GUID" and a UInt16
		/// key to "AccountingModule".
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			// Find the right keys to use (check to see which key is sent in)
			string[] columnNames = null;
			if(key is KeyInfo<System.Guid>)
			{
				columnNames = new string[]{ "GUID"};
			}
			else if(key is KeyInfo<System.UInt16>)
			{
				columnNames = new string[]{ "AccountingModule"};
			}
			else
			{
				// Any other key type is logged as fatal and then rejected with an
				// ArgumentException.
				Log.Error(LogFile.LogCategory.Fatal, "Bad key type given for W2Defaults");
				throw new ArgumentException("Unknown key type", "key");
			}
            
			return columnNames;
		}
		
		/// <summary>
		/// Fills the DHO from one reader row, starting at currentColumn after the base class has
		/// read its own columns, and moves currentColumn past every column it reads.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// Make sure we pass the call back
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			// Cast the base class
			W2DefaultsDHO myDHO = (W2DefaultsDHO)baseDHO;

			if (groupNumber == 0) 
			{
				// The reads follow the SELECT order exactly: AccountingModule, Box12Code0 to 79,
				// GUID, OriginalState, OriginalLocality, State, Locality, LastUpdateCounter, then
				// W2Box0 to 210. If currentColumn starts at 0, GUID is column 81, W2Box0 is column
				// 87 and currentColumn ends at 298.
				myDHO.AccountingModule = EntityDLO.GetUInt16(record, currentColumn++);
				// 80 reads, one per Box12Code0 to Box12Code79 column.
				for(int i=0; i<80; i++)
				{
					myDHO.Box12Code[i] = EntityDLO.GetString(record, currentColumn++);
				}
				myDHO.Guid = EntityDLO.GetGuid(record, currentColumn++);
				// Original residence state comes before its locality here, matching the SELECT
				// list; the update column list uses a different order.
				myDHO.OriginalResidence.State = EntityDLO.GetString(record, currentColumn++);
				myDHO.OriginalResidence.Locality = EntityDLO.GetString(record, currentColumn++);
				myDHO.Residence.State = EntityDLO.GetString(record, currentColumn++);
				myDHO.Residence.Locality = EntityDLO.GetString(record, currentColumn++);
				// The stored counter goes into MyRevision, which the insert and update parameter
				// methods read back.
				myDHO.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
				// 211 reads, one per W2Box0 to W2Box210 column.
				for(int i=0; i<211; i++)
				{
					myDHO.W2Box[i] = EntityDLO.GetUInt16(record, currentColumn++);
				}
				// Marks the freshly loaded object as not modified.
				myDHO.IsUnchanged = true;
			} 
			else 
			{
				// Only group 0 exists for this table; any other group number fails loudly instead
				// of leaving columns unread.
				throw new ApplicationException(
					string.Format("Group {0} is not supported by {1}.",
					              groupNumber.ToString(),
					              this.GetType().Name)
					);
			}
		}
		
		/// <summary>
		/// Adds insert parameters after the base class's own, with one value per column:
		/// AccountingModule, GUID, the next revision, all 211 W2Box values, the four residence
		/// strings and all 80 Box12Code values.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command,
		                                                         DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Make sure we pass the call back
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            // Cast the base class
            W2DefaultsDHO myDHO = (W2DefaultsDHO)baseDHO;
			

			param = AddParameter(command, isReusingCmd, ":AccountingModule", System.Data.DbType.UInt16, myDHO.AccountingModule);
			param = AddGuidParameter(command, isReusingCmd, ":GUID", myDHO.Guid);
			// The insert writes the next revision directly, e.g. a DHO at revision 7 is stored
			// with counter 8.
			param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", System.Data.DbType.UInt32, myDHO.MyRevision.RevisionNumber + 1);
			// The bound 210 is inclusive, matching the 211 W2Box columns read in
			// FillDHOFromReader.
			for(int i=0; i<=210; i++)
			{
				param = AddParameter(command, isReusingCmd, string.Format(":W2Box{0}", i), System.Data.DbType.UInt16, myDHO.W2Box[i]);
			}
			param = AddParameter(command, isReusingCmd, ":State", System.Data.DbType.String, myDHO.Residence.State);
			param = AddParameter(command, isReusingCmd, ":Locality", System.Data.DbType.String, myDHO.Residence.Locality);
			param = AddParameter(command, isReusingCmd, ":OriginalState", System.Data.DbType.String, myDHO.OriginalResidence.State);
			param = AddParameter(command, isReusingCmd, ":OriginalLocality", System.Data.DbType.String, myDHO.OriginalResidence.Locality);
			// The bound 79 is inclusive, covering the 80 Box12Code columns.
			for(int i=0; i<=79; i++)
			{
				param = AddParameter(command, isReusingCmd, string.Format(":Box12Code{0}", i), System.Data.DbType.String, myDHO.Box12Code[i]);
			}
		}
	
		
		/// <summary>
		/// Adds update parameters for group 0 after the base class's own, in exactly the column
		/// order of GetUpdateColumnsForGroup. The ? placeholders carry no names, so reordering
		/// either list would write values into the wrong columns.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO,
		                                                         IDbCommand command, DbOperationContext dbOperation,
		                                                         bool isReusingCmd)
		{
			// Make sure we pass the call back
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            
			IDbDataParameter param;
			// Cast the base class
			W2DefaultsDHO myDHO = (W2DefaultsDHO)baseDHO;
			
			if (groupNumber == 0) 
			{
				param = AddParameter(command, isReusingCmd, ":AccountingModule", System.Data.DbType.UInt16, myDHO.AccountingModule);
				param = AddGuidParameter(command, isReusingCmd, ":GUID", myDHO.Guid);
				// The current revision is passed unchanged because the SQL adds one itself
				// ("LastUpdateCounter" = ?+1), e.g. revision 7 is stored as 8, the same result as
				// an insert.
				param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", System.Data.DbType.UInt32, myDHO.MyRevision.RevisionNumber);
				for(int i=0; i<=210; i++)
				{
					param = AddParameter(command, isReusingCmd, string.Format(":W2Box{0}", i), System.Data.DbType.UInt16, myDHO.W2Box[i]);
				}
				param = AddParameter(command, isReusingCmd, ":State", System.Data.DbType.String, myDHO.Residence.State);
				param = AddParameter(command, isReusingCmd, ":Locality", System.Data.DbType.String, myDHO.Residence.Locality);
				param = AddParameter(command, isReusingCmd, ":OriginalState", System.Data.DbType.String, myDHO.OriginalResidence.State);
				param = AddParameter(command, isReusingCmd, ":OriginalLocality", System.Data.DbType.String, myDHO.OriginalResidence.Locality);
				for(int i=0; i<=79; i++)
				{
					param = AddParameter(command, isReusingCmd, string.Format(":Box12Code{0}", i), System.Data.DbType.String, myDHO.Box12Code[i]);
				}
			} 
			else 
			{
				throw new ApplicationException(
					string.Format("Group {0} is not supported by {1}.",
					              groupNumber.ToString(),
					              this.GetType().Name)
					);
			}
		}
		
		/// <summary>
		/// Returns the base class's column list followed by this table's group 0 columns. The order
		/// here defines the reader layout that FillDHOFromReader depends on.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string requestColumns = base.SelectFieldsForGroup(groupNumber);
			
			// The comma separator is added only when the base returned columns, so an empty or
			// null base list gives no leading comma.
			if (requestColumns != null && requestColumns.Length > 0)
				requestColumns = requestColumns + ", ";
			if (groupNumber == 0) 
			{	
				// 298 quoted columns: AccountingModule, 80 Box12Code columns, GUID, the four
				// residence columns, LastUpdateCounter and 211 W2Box columns.
				requestColumns = requestColumns + "\"AccountingModule\", \"Box12Code0\", \"Box12Code1\", \"Box12Code2\", \"Box12Code3\", \"Box12Code4\", \"Box12Code5\", \"Box12Code6\", \"Box12Code7\", \"Box12Code8\", \"Box12Code9\", \"Box12Code10\", \"Box12Code11\", \"Box12Code12\", \"Box12Code13\", \"Box12Code14\", \"Box12Code15\", \"Box12Code16\", \"Box12Code17\", \"Box12Code18\", \"Box12Code19\", \"Box12Code20\", \"Box12Code21\", \"Box12Code22\", \"Box12Code23\", \"Box12Code24\", \"Box12Code25\", \"Box12Code26\", \"Box12Code27\", \"Box12Code28\", \"Box12Code29\", \"Box12Code30\", \"Box12Code31\", \"Box12Code32\", \"Box12Code33\", \"Box12Code34\", \"Box12Code35\", \"Box12Code36\", \"Box12Code37\", \"Box12Code38\", \"Box12Code39\", \"Box12Code40\", \"Box12Code41\", \"Box12Code42\", \"Box12Code43\", \"Box12Code44\", \"Box12Code45\", \"Box12Code46\", \"Box12Code47\", \"Box12Code48\", \"Box12Code49\", \"Box12Code50\", \"Box12Code51\", \"Box12Code52\", \"Box12Code53\", \"Box12Code54\", \"Box12Code55\", \"Box12Code56\", \"Box12Code57\", \"Box12Code58\", \"Box12Code59\", \"Box12Code60\", \"Box12Code61\", \"Box12Code62\", \"Box12Code63\", \"Box12Code64\", \"Box12Code65\", \"Box12Code66\", \"Box12Code67\", \"Box12Code68\", \"Box12Code69\", \"Box12Code70\", \"Box12Code71\", \"Box12Code72\", \"Box12Code73\", \"Box12Code74\", \"Box12Code75\", \"Box12Code76\", \"Box12Code77\", \"Box12Code78\", \"Box12Code79\", \"GUID\", \"OriginalState\", \"OriginalLocality\", \"State\", \"Locality\", \"LastUpdateCounter\", \"W2Box0\", \"W2Box1\", \"W2Box2\", \"W2Box3\", \"W2Box4\", \"W2Box5\", \"W2Box6\", \"W2Box7\", \"W2Box8\", \"W2Box9\", \"W2Box10\", \"W2Box11\", \"W2Box12\", \"W2Box13\", \"W2Box14\", \"W2Box15\", \"W2Box16\", \"W2Box17\", \"W2Box18\", \"W2Box19\", \"W2Box20\", \"W2Box21\", \"W2Box22\", \"W2Box23\", \"W2Box24\", \"W2Box25\", \"W2Box26\", \"W2Box27\", \"W2Box28\", \"W2Box29\", \"W2Box30\", \"W2Box31\", \"W2Box32\", \"W2Box33\", \"W2Box34\", \"W2Box35\", \"W2Box36\", \"W2Box37\", \"W2Box38\", \"W2Box39\", \"W2Box40\", \"W2Box41\", \"W2Box42\", \"W2Box43\", \"W2Box44\", \"W2Box45\", \"W2Box46\", \"W2Box47\", \"W2Box48\", \"W2Box49\", \"W2Box50\", \"W2Box51\", \"W2Box52\", \"W2Box53\", \"W2Box54\", \"W2Box55\", \"W2Box56\", \"W2Box57\", \"W2Box58\", \"W2Box59\", \"W2Box60\", \"W2Box61\", \"W2Box62\", \"W2Box63\", \"W2Box64\", \"W2Box65\", \"W2Box66\", \"W2Box67\", \"W2Box68\", \"W2Box69\", \"W2Box70\", \"W2Box71\", \"W2Box72\", \"W2Box73\", \"W2Box74\", \"W2Box75\", \"W2Box76\", \"W2Box77\", \"W2Box78\", \"W2Box79\", \"W2Box80\", \"W2Box81\", \"W2Box82\", \"W2Box83\", \"W2Box84\", \"W2Box85\", \"W2Box86\", \"W2Box87\", \"W2Box88\", \"W2Box89\", \"W2Box90\", \"W2Box91\", \"W2Box92\", \"W2Box93\", \"W2Box94\", \"W2Box95\", \"W2Box96\", \"W2Box97\", \"W2Box98\", \"W2Box99\", \"W2Box100\", \"W2Box101\", \"W2Box102\", \"W2Box103\", \"W2Box104\", \"W2Box105\", \"W2Box106\", \"W2Box107\", \"W2Box108\", \"W2Box109\", \"W2Box110\", \"W2Box111\", \"W2Box112\", \"W2Box113\", \"W2Box114\", \"W2Box115\", \"W2Box116\", \"W2Box117\", \"W2Box118\", \"W2Box119\", \"W2Box120\", \"W2Box121\", \"W2Box122\", \"W2Box123\", \"W2Box124\", \"W2Box125\", \"W2Box126\", \"W2Box127\", \"W2Box128\", \"W2Box129\", \"W2Box130\", \"W2Box131\", \"W2Box132\", \"W2Box133\", \"W2Box134\", \"W2Box135\", \"W2Box136\", \"W2Box137\", \"W2Box138\", \"W2Box139\", \"W2Box140\", \"W2Box141\", \"W2Box142\", \"W2Box143\", \"W2Box144\", \"W2Box145\", \"W2Box146\", \"W2Box147\", \"W2Box148\", \"W2Box149\", \"W2Box150\", \"W2Box151\", \"W2Box152\", \"W2Box153\", \"W2Box154\", \"W2Box155\", \"W2Box156\", \"W2Box157\", \"W2Box158\", \"W2Box159\", \"W2Box160\", \"W2Box161\", \"W2Box162\", \"W2Box163\", \"W2Box164\", \"W2Box165\", \"W2Box166\", \"W2Box167\", \"W2Box168\", \"W2Box169\", \"W2Box170\", \"W2Box171\", \"W2Box172\", \"W2Box173\", \"W2Box174\", \"W2Box175\", \"W2Box176\", \"W2Box177\", \"W2Box178\", \"W2Box179\", \"W2Box180\", \"W2Box181\", \"W2Box182\", \"W2Box183\", \"W2Box184\", \"W2Box185\", \"W2Box186\", \"W2Box187\", \"W2Box188\", \"W2Box189\", \"W2Box190\", \"W2Box191\", \"W2Box192\", \"W2Box193\", \"W2Box194\", \"W2Box195\", \"W2Box196\", \"W2Box197\", \"W2Box198\", \"W2Box199\", \"W2Box200\", \"W2Box201\", \"W2Box202\", \"W2Box203\", \"W2Box204\", \"W2Box205\", \"W2Box206\", \"W2Box207\", \"W2Box208\", \"W2Box209\", \"W2Box210\"";			} 
			else 
			{
				throw new ApplicationException(
					string.Format("Group {0} is not supported by {1}.",
					              groupNumber.ToString(),
					              this.GetType().Name)
					);
			}
			return requestColumns;
		}

		/// <summary>
		/// Combines any base WHERE clause with the fixed filter, e.g. a base clause "X = 1" becomes
		/// "(X = 1) AND (AccountingModule = 5)"; a null or empty base clause leaves only the
		/// filter.
		/// </summary>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
            
			string myWhereClause = "AccountingModule = 5";

			// The parentheses keep an OR inside the base clause from escaping the AccountingModule
			// condition.
			if (whereClause == null || whereClause.Length == 0)
				whereClause = myWhereClause;
			else
				whereClause = string.Format("({0}) AND ({1})", whereClause, myWhereClause);

			return whereClause;
		}
		
		/// <summary>
		/// Returns the SET list for an update: the base class's assignments, then one placeholder
		/// per column of this table. The order must match AddUpdateCommandParametersForDHO one for
		/// one.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);
			if (updateColumns != null && updateColumns.Length > 0)
				updateColumns = updateColumns + ", ";
			if (groupNumber == 0) 
			{
				// Order: AccountingModule, GUID, LastUpdateCounter (incremented in SQL), W2Box0 to
				// 210, State, Locality, OriginalState, OriginalLocality, then Box12Code0 to 79,
				// for 298 placeholders in all.
				updateColumns = updateColumns + "\"AccountingModule\" = ?, \"GUID\" = ?, \"LastUpdateCounter\" = ?+1, \"W2Box0\" = ?, \"W2Box1\" = ?, \"W2Box2\" = ?, \"W2Box3\" = ?, \"W2Box4\" = ?, \"W2Box5\" = ?, \"W2Box6\" = ?, \"W2Box7\" = ?, \"W2Box8\" = ?, \"W2Box9\" = ?, \"W2Box10\" = ?, \"W2Box11\" = ?, \"W2Box12\" = ?, \"W2Box13\" = ?, \"W2Box14\" = ?, \"W2Box15\" = ?, \"W2Box16\" = ?, \"W2Box17\" = ?, \"W2Box18\" = ?, \"W2Box19\" = ?, \"W2Box20\" = ?, \"W2Box21\" = ?, \"W2Box22\" = ?, \"W2Box23\" = ?, \"W2Box24\" = ?, \"W2Box25\" = ?, \"W2Box26\" = ?, \"W2Box27\" = ?, \"W2Box28\" = ?, \"W2Box29\" = ?, \"W2Box30\" = ?, \"W2Box31\" = ?, \"W2Box32\" = ?, \"W2Box33\" = ?, \"W2Box34\" = ?, \"W2Box35\" = ?, \"W2Box36\" = ?, \"W2Box37\" = ?, \"W2Box38\" = ?, \"W2Box39\" = ?, \"W2Box40\" = ?, \"W2Box41\" = ?, \"W2Box42\" = ?, \"W2Box43\" = ?, \"W2Box44\" = ?, \"W2Box45\" = ?, \"W2Box46\" = ?, \"W2Box47\" = ?, \"W2Box48\" = ?, \"W2Box49\" = ?, \"W2Box50\" = ?, \"W2Box51\" = ?, \"W2Box52\" = ?, \"W2Box53\" = ?, \"W2Box54\" = ?, \"W2Box55\" = ?, \"W2Box56\" = ?, \"W2Box57\" = ?, \"W2Box58\" = ?, \"W2Box59\" = ?, \"W2Box60\" = ?, \"W2Box61\" = ?, \"W2Box62\" = ?, \"W2Box63\" = ?, \"W2Box64\" = ?, \"W2Box65\" = ?, \"W2Box66\" = ?, \"W2Box67\" = ?, \"W2Box68\" = ?, \"W2Box69\" = ?, \"W2Box70\" = ?, \"W2Box71\" = ?, \"W2Box72\" = ?, \"W2Box73\" = ?, \"W2Box74\" = ?, \"W2Box75\" = ?, \"W2Box76\" = ?, \"W2Box77\" = ?, \"W2Box78\" = ?, \"W2Box79\" = ?, \"W2Box80\" = ?, \"W2Box81\" = ?, \"W2Box82\" = ?, \"W2Box83\" = ?, \"W2Box84\" = ?, \"W2Box85\" = ?, \"W2Box86\" = ?, \"W2Box87\" = ?, \"W2Box88\" = ?, \"W2Box89\" = ?, \"W2Box90\" = ?, \"W2Box91\" = ?, \"W2Box92\" = ?, \"W2Box93\" = ?, \"W2Box94\" = ?, \"W2Box95\" = ?, \"W2Box96\" = ?, \"W2Box97\" = ?, \"W2Box98\" = ?, \"W2Box99\" = ?, \"W2Box100\" = ?, \"W2Box101\" = ?, \"W2Box102\" = ?, \"W2Box103\" = ?, \"W2Box104\" = ?, \"W2Box105\" = ?, \"W2Box106\" = ?, \"W2Box107\" = ?, \"W2Box108\" = ?, \"W2Box109\" = ?, \"W2Box110\" = ?, \"W2Box111\" = ?, \"W2Box112\" = ?, \"W2Box113\" = ?, \"W2Box114\" = ?, \"W2Box115\" = ?, \"W2Box116\" = ?, \"W2Box117\" = ?, \"W2Box118\" = ?, \"W2Box119\" = ?, \"W2Box120\" = ?, \"W2Box121\" = ?, \"W2Box122\" = ?, \"W2Box123\" = ?, \"W2Box124\" = ?, \"W2Box125\" = ?, \"W2Box126\" = ?, \"W2Box127\" = ?, \"W2Box128\" = ?, \"W2Box129\" = ?, \"W2Box130\" = ?, \"W2Box131\" = ?, \"W2Box132\" = ?, \"W2Box133\" = ?, \"W2Box134\" = ?, \"W2Box135\" = ?, \"W2Box136\" = ?, \"W2Box137\" = ?, \"W2Box138\" = ?, \"W2Box139\" = ?, \"W2Box140\" = ?, \"W2Box141\" = ?, \"W2Box142\" = ?, \"W2Box143\" = ?, \"W2Box144\" = ?, \"W2Box145\" = ?, \"W2Box146\" = ?, \"W2Box147\" = ?, \"W2Box148\" = ?, \"W2Box149\" = ?, \"W2Box150\" = ?, \"W2Box151\" = ?, \"W2Box152\" = ?, \"W2Box153\" = ?, \"W2Box154\" = ?, \"W2Box155\" = ?, \"W2Box156\" = ?, \"W2Box157\" = ?, \"W2Box158\" = ?, \"W2Box159\" = ?, \"W2Box160\" = ?, \"W2Box161\" = ?, \"W2Box162\" = ?, \"W2Box163\" = ?, \"W2Box164\" = ?, \"W2Box165\" = ?, \"W2Box166\" = ?, \"W2Box167\" = ?, \"W2Box168\" = ?, \"W2Box169\" = ?, \"W2Box170\" = ?, \"W2Box171\" = ?, \"W2Box172\" = ?, \"W2Box173\" = ?, \"W2Box174\" = ?, \"W2Box175\" = ?, \"W2Box176\" = ?, \"W2Box177\" = ?, \"W2Box178\" = ?, \"W2Box179\" = ?, \"W2Box180\" = ?, \"W2Box181\" = ?, \"W2Box182\" = ?, \"W2Box183\" = ?, \"W2Box184\" = ?, \"W2Box185\" = ?, \"W2Box186\" = ?, \"W2Box187\" = ?, \"W2Box188\" = ?, \"W2Box189\" = ?, \"W2Box190\" = ?, \"W2Box191\" = ?, \"W2Box192\" = ?, \"W2Box193\" = ?, \"W2Box194\" = ?, \"W2Box195\" = ?, \"W2Box196\" = ?, \"W2Box197\" = ?, \"W2Box198\" = ?, \"W2Box199\" = ?, \"W2Box200\" = ?, \"W2Box201\" = ?, \"W2Box202\" = ?, \"W2Box203\" = ?, \"W2Box204\" = ?, \"W2Box205\" = ?, \"W2Box206\" = ?, \"W2Box207\" = ?, \"W2Box208\" = ?, \"W2Box209\" = ?, \"W2Box210\" = ?, \"State\" = ?, \"Locality\" = ?, \"OriginalState\" = ?, \"OriginalLocality\" = ?, \"Box12Code0\" = ?, \"Box12Code1\" = ?, \"Box12Code2\" = ?, \"Box12Code3\" = ?, \"Box12Code4\" = ?, \"Box12Code5\" = ?, \"Box12Code6\" = ?, \"Box12Code7\" = ?, \"Box12Code8\" = ?, \"Box12Code9\" = ?, \"Box12Code10\" = ?, \"Box12Code11\" = ?, \"Box12Code12\" = ?, \"Box12Code13\" = ?, \"Box12Code14\" = ?, \"Box12Code15\" = ?, \"Box12Code16\" = ?, \"Box12Code17\" = ?, \"Box12Code18\" = ?, \"Box12Code19\" = ?, \"Box12Code20\" = ?, \"Box12Code21\" = ?, \"Box12Code22\" = ?, \"Box12Code23\" = ?, \"Box12Code24\" = ?, \"Box12Code25\" = ?, \"Box12Code26\" = ?, \"Box12Code27\" = ?, \"Box12Code28\" = ?, \"Box12Code29\" = ?, \"Box12Code30\" = ?, \"Box12Code31\" = ?, \"Box12Code32\" = ?, \"Box12Code33\" = ?, \"Box12Code34\" = ?, \"Box12Code35\" = ?, \"Box12Code36\" = ?, \"Box12Code37\" = ?, \"Box12Code38\" = ?, \"Box12Code39\" = ?, \"Box12Code40\" = ?, \"Box12Code41\" = ?, \"Box12Code42\" = ?, \"Box12Code43\" = ?, \"Box12Code44\" = ?, \"Box12Code45\" = ?, \"Box12Code46\" = ?, \"Box12Code47\" = ?, \"Box12Code48\" = ?, \"Box12Code49\" = ?, \"Box12Code50\" = ?, \"Box12Code51\" = ?, \"Box12Code52\" = ?, \"Box12Code53\" = ?, \"Box12Code54\" = ?, \"Box12Code55\" = ?, \"Box12Code56\" = ?, \"Box12Code57\" = ?, \"Box12Code58\" = ?, \"Box12Code59\" = ?, \"Box12Code60\" = ?, \"Box12Code61\" = ?, \"Box12Code62\" = ?, \"Box12Code63\" = ?, \"Box12Code64\" = ?, \"Box12Code65\" = ?, \"Box12Code66\" = ?, \"Box12Code67\" = ?, \"Box12Code68\" = ?, \"Box12Code69\" = ?, \"Box12Code70\" = ?, \"Box12Code71\" = ?, \"Box12Code72\" = ?, \"Box12Code73\" = ?, \"Box12Code74\" = ?, \"Box12Code75\" = ?, \"Box12Code76\" = ?, \"Box12Code77\" = ?, \"Box12Code78\" = ?, \"Box12Code79\" = ?";
			} 
			else 
			{
				throw new ApplicationException(
					string.Format("Group {0} is not supported by {1}.",
					              groupNumber.ToString(),
					              this.GetType().Name)
					);
			}

			return updateColumns;
		}
	}
} // End namespace
