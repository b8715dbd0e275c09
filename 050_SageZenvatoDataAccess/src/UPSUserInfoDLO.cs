/*
 * Maps a single UPSUserInfo table row to a UPSUserInfoDHO for the ZenvatoDLO framework, supplying
 * the table name, column-name lookups, SELECT list, UPDATE SET list, WHERE clause and command
 * parameters that the base class builds on. Reads walk the columns of SelectFieldsForGroup in
 * order through FillDHOFromReader, and inserts and updates add DHO values in the same order as the
 * placeholders of GetUpdateColumnsForGroup. LastUpdateCounter serves as a revision counter: writes
 * increase it by one, and the WHERE clause matches a row only by its GUID together with that
 * counter. One shared instance is reached through Instance, rows are keyed only by a Guid, and
 * loading more than one key or deleting throws. Field group 0 is the only group handled; every
 * group hook throws for any other number.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

// For Zenvato's business classes.
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Declares no instance fields of its own; the only state it adds is the static singleton pair
    /// at the end of the class.
    /// </summary>
    public class UPSUserInfoDLO : ZenvatoDLO
    {
        /// <summary>
        /// Protected, so outside code gets the object through Instance instead of constructing its
        /// own; only subclasses can still call it.
        /// </summary>
        protected UPSUserInfoDLO() { }

		public override string TableName
		{
			get { return "UPSUserInfo"; }
		}

		/// <summary>
		/// The revision column named here is the same one read into MyRevision, incremented by the
		/// insert parameter and the update SET list, and compared in GetWhereClause, so a rename
		/// must change all of those places together.
		/// </summary>
		public override string RevisionColumnNames
		{
			get { return "LastUpdateCounter"; }
		}

		/// <summary>
		/// FillDHOFromReader and the parameter methods cast their EntityDHO argument to
		/// UPSUserInfoDHO, so the object made here must stay of that type or those casts throw
		/// InvalidCastException.
		/// </summary>
		public override EntityDHO CreateDHO()
		{
			return new UPSUserInfoDHO();
		}

		/// <summary>
		/// Double-checked locking: the outer null test skips the lock on every call after creation,
		/// and the inner test stops two threads that both saw null from each building an instance,
		/// so every caller shares one object.
		/// </summary>
		public static UPSUserInfoDLO Instance
		{
			get
			{
				if( s_DLO == null )
				{
					lock( s_syncRoot )
					{
						if( s_DLO == null )
							s_DLO = new UPSUserInfoDLO();
					}
				}
				return s_DLO;
			}
		}


		/// <summary>
		/// Translates a UPSUserInfoProperty value into its column name by exact case; any value not
		/// listed falls through the switch and the method returns null instead of throwing, so
		/// callers must handle null.
		/// </summary>
		public override string ColumnNameFromEnum( Enum value )
		{
			string str = null;
			switch( (UPSUserInfoProperty)value )
			{
				case UPSUserInfoProperty.AccountNumber:
					str = "AccountNumber";
					break;
				case UPSUserInfoProperty.BillingAddressName:
					str = "Billing_Name";
					break;
				case UPSUserInfoProperty.BillingAddressAddr1:
					str = "Billing_Address1";
					break;
				case UPSUserInfoProperty.BillingAddressAddr2:
					str = "Billing_Address2";
					break;
				case UPSUserInfoProperty.BillingAddressCity:
					str = "Billing_City";
					break;
				case UPSUserInfoProperty.BillingAddressState:
					str = "Billing_State";
					break;
				case UPSUserInfoProperty.BillingAddressZip:
					str = "Billing_ZIP";
					break;
				// Billing and company country both resolve to the same column name, Country, here
				// and in ColumnNameFromProperty.
				case UPSUserInfoProperty.BillingAddressCountry:
					str = "Country";
					break;
				case UPSUserInfoProperty.BillingFaxNumber:
					str = "BillingFaxNumber";
					break;
				case UPSUserInfoProperty.BillingPhoneNumber:
					str = "BillingPhoneNumber";
					break;
				case UPSUserInfoProperty.UseBillingAddress:
					str = "UseBillingAddress";
					break;
				case UPSUserInfoProperty.CompanyAddressName:
					str = "Company_Name";
					break;
				case UPSUserInfoProperty.CompanyAddressAddr1:
					str = "Company_Address1";
					break;
				case UPSUserInfoProperty.CompanyAddressAddr2:
					str = "Company_Address2";
					break;
				case UPSUserInfoProperty.CompanyAddressCity:
					str = "Company_City";
					break;
				case UPSUserInfoProperty.CompanyAddressState:
					str = "Company_State";
					break;
				case UPSUserInfoProperty.CompanyAddressZip:
					str = "Company_ZIP";
					break;
				case UPSUserInfoProperty.CompanyAddressCountry:
					str = "Country";
					break;
				case UPSUserInfoProperty.CompanyEmail:
					str = "CompanyEmail";
					break;
				case UPSUserInfoProperty.CompanyFaxNumber:
					str = "CompanyFaxNumber";
					break;
				case UPSUserInfoProperty.CompanyPhoneNumber:
					str = "CompanyPhoneNumber";
					break;
				case UPSUserInfoProperty.CustomerClass:
					str = "CustomerClass";
					break;
				case UPSUserInfoProperty.PickupType:
					str = "PickupType";
					break;
				case UPSUserInfoProperty.FederalTaxID:
					str = "FEIN";
					break;
				case UPSUserInfoProperty.ContactRecordNumber:
					str = "ContactRecNum";
					break;
				case UPSUserInfoProperty.EmployeeRecordNumber:
					str = "EmployeeRecNum";
					break;
				case UPSUserInfoProperty.LicenseNumber:
					str = "LicenseNumber";
					break;
				case UPSUserInfoProperty.GUID:
					str = "GUID";
					break;
				// Revision maps to the revision column LastUpdateCounter, the same name returned
				// by RevisionColumnNames.
				case UPSUserInfoProperty.Revision:
					str = "LastUpdateCounter";
					break;
				case UPSUserInfoProperty.NextShipmentNumber:
					str = "NextShipmentNumber";
					break;
				case UPSUserInfoProperty.Password:
					str = "Password";
					break;
				case UPSUserInfoProperty.PickupFloor:
					str = "PickupFloor";
					break;
				case UPSUserInfoProperty.PickupRoom:
					str = "PickupRoom";
					break;
				case UPSUserInfoProperty.CloseTimeAMPM:
					str = "Close_AMPM";
					break;
				case UPSUserInfoProperty.CloseTimeHour:
					str = "Close_Hour";
					break;
				case UPSUserInfoProperty.CloseTimeMinute:
					str = "Close_Minute";
					break;
				case UPSUserInfoProperty.CloseTimeSecond:
					str = "Close_Second";
					break;
				case UPSUserInfoProperty.ReadyByAMPM:
					str = "Ready_AMPM";
					break;
				case UPSUserInfoProperty.ReadyByHour:
					str = "Ready_Hour";
					break;
				case UPSUserInfoProperty.ReadyByMinute:
					str = "Ready_Minute";
					break;
				case UPSUserInfoProperty.ReadyBySecond:
					str = "Ready_Second";
					break;
				case UPSUserInfoProperty.UserID:
					str = "UserID";
					break;
				case UPSUserInfoProperty.WebAddress:
					str = "WebAddr";
					break;
			}
			return str;
		}


		/// <summary>
		/// Same mapping as ColumnNameFromEnum but keyed by DHO property paths, with nested members
		/// joined by an underscore, e.g. "CloseTime_Hours" gives "Close_Hour". The match is exact
		/// and case-sensitive; a null or unknown name matches no case and yields null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string str = null;
			switch( propertyName )
			{
				case "AccountNumber":
					str = "AccountNumber";
					break;
				case "BillingAddress_Name":
					str = "Billing_Name";
					break;
				case "BillingAddress_Address1":
					str = "Billing_Address1";
					break;
				case "BillingAddress_Address2":
					str = "Billing_Address2";
					break;
				case "BillingAddress_City":
					str = "Billing_City";
					break;
				case "BillingAddress_State":
					str = "Billing_State";
					break;
				case "BillingAddress_Zip":
					str = "Billing_ZIP";
					break;
				case "BillingAddress_Country":
					str = "Country";
					break;
				case "BillingFaxNumber":
					str = "BillingFaxNumber";
					break;
				case "BillingPhoneNumber":
					str = "BillingPhoneNumber";
					break;
				case "UseBillingAddress":
					str = "UseBillingAddress";
					break;
				case "CompanyAddress_Name":
					str = "Company_Name";
					break;
				case "CompanyAddress_Address1":
					str = "Company_Address1";
					break;
				case "CompanyAddress_Address2":
					str = "Company_Address2";
					break;
				case "CompanyAddress_City":
					str = "Company_City";
					break;
				case "CompanyAddress_State":
					str = "Company_State";
					break;
				case "CompanyAddress_Zip":
					str = "Company_ZIP";
					break;
				case "CompanyAddress_Country":
					str = "Country";
					break;
				case "CompanyEmail":
					str = "CompanyEmail";
					break;
				case "CompanyFaxNumber":
					str = "CompanyFaxNumber";
					break;
				case "CompanyPhoneNumber":
					str = "CompanyPhoneNumber";
					break;
				// The property path is CustomerClassification while the enum member is
				// CustomerClass; both lead to the CustomerClass column.
				case "CustomerClassification":
					str = "CustomerClass";
					break;
				case "PickupType":
					str = "PickupType";
					break;
				case "FEIN":
					str = "FEIN";
					break;
				case "ContactRecordNumber":
					str = "ContactRecNum";
					break;
				case "EmployeeRecordNumber":
					str = "EmployeeRecNum";
					break;
				case "LicenseNumber":
					str = "LicenseNumber";
					break;
				case "GUID":
					str = "GUID";
					break;
				case "Revision":
					str = "LastUpdateCounter";
					break;
				case "NextShipmentNumber":
					str = "NextShipmentNumber";
					break;
				case "Password":
					str = "Password";
					break;
				case "PickupFloor":
					str = "PickupFloor";
					break;
				case "PickupRoom":
					str = "PickupRoom";
					break;
				case "CloseTime_AMorPM":
					str = "Close_AMPM";
					break;
				case "CloseTime_Hours":
					str = "Close_Hour";
					break;
				case "CloseTime_Minutes":
					str = "Close_Minute";
					break;
				case "CloseTime_Seconds":
					str = "Close_Second";
					break;
				case "ReadyByTime_AMorPM":
					str = "Ready_AMPM";
					break;
				case "ReadyByTime_Hours":
					str = "Ready_Hour";
					break;
				case "ReadyByTime_Minutes":
					str = "Ready_Minute";
					break;
				case "ReadyByTime_Seconds":
					str = "Ready_Second";
					break;
				case "UserID":
					str = "UserID";
					break;
				case "WebAddress":
					str = "WebAddr";
					break;
			}
			return str;
		}

		/// <summary>
		/// Builds one parameter holding the DHO's current value for the property named in the sort
		/// order, with its DbType and, for strings and binary, a Size. The parameter gets its name
		/// and joins the command only after the switch succeeds.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			// Throws InvalidCastException when the DHO is not a UPSUserInfoDHO, before any
			// parameter is created.
			UPSUserInfoDHO leaf = (UPSUserInfoDHO) dho;
			IDbDataParameter o = command.CreateParameter();
			switch ((UPSUserInfoProperty)sortOrder.Property)
			{
				case UPSUserInfoProperty.AccountNumber:
					o.Value = leaf.AccountNumber;
					o.DbType = DbType.String;
					o.Size = 18;
					break;
				case UPSUserInfoProperty.BillingAddressName:
					o.Value = leaf.BillingAddress.Name;
					o.DbType = DbType.String;
					o.Size = 39;
					break;
				case UPSUserInfoProperty.BillingAddressAddr1:
					o.Value = leaf.BillingAddress.Address1;
					o.DbType = DbType.String;
					o.Size = 30;
					break;
				case UPSUserInfoProperty.BillingAddressAddr2:
					o.Value = leaf.BillingAddress.Address2;
					o.DbType = DbType.String;
					o.Size = 30;
					break;
				case UPSUserInfoProperty.BillingAddressCity:
					o.Value = leaf.BillingAddress.City;
					o.DbType = DbType.String;
					o.Size = 20;
					break;
				case UPSUserInfoProperty.BillingAddressState:
					o.Value = leaf.BillingAddress.State;
					o.DbType = DbType.String;
					// State is sized to 2 characters for both billing and company addresses, while
					// city takes 20 and zip 12.
					o.Size = 2;
					break;
				case UPSUserInfoProperty.BillingAddressZip:
					o.Value = leaf.BillingAddress.Zip;
					o.DbType = DbType.String;
					o.Size = 12;
					break;
				case UPSUserInfoProperty.BillingAddressCountry:
					o.Value = leaf.BillingAddress.Country;
					o.DbType = DbType.String;
					o.Size = 15;
					break;
				case UPSUserInfoProperty.BillingFaxNumber:
					o.Value = leaf.BillingFaxNumber;
					o.DbType = DbType.String;
					o.Size = 20;
					break;
				case UPSUserInfoProperty.BillingPhoneNumber:
					o.Value = leaf.BillingPhoneNumber;
					o.DbType = DbType.String;
					o.Size = 20;
					break;
				case UPSUserInfoProperty.UseBillingAddress:
					o.Value = leaf.UseBillingAddress;
					o.DbType = DbType.UInt32;
					break;
				case UPSUserInfoProperty.CompanyAddressName:
					o.Value = leaf.CompanyAddress.Name;
					o.DbType = DbType.String;
					o.Size = 39;
					break;
				case UPSUserInfoProperty.CompanyAddressAddr1:
					o.Value = leaf.CompanyAddress.Address1;
					o.DbType = DbType.String;
					o.Size = 30;
					break;
				case UPSUserInfoProperty.CompanyAddressAddr2:
					o.Value = leaf.CompanyAddress.Address2;
					o.DbType = DbType.String;
					o.Size = 30;
					break;
				case UPSUserInfoProperty.CompanyAddressCity:
					o.Value = leaf.CompanyAddress.City;
					o.DbType = DbType.String;
					o.Size = 20;
					break;
				case UPSUserInfoProperty.CompanyAddressState:
					o.Value = leaf.CompanyAddress.State;
					o.DbType = DbType.String;
					o.Size = 2;
					break;
				case UPSUserInfoProperty.CompanyAddressZip:
					o.Value = leaf.CompanyAddress.Zip;
					o.DbType = DbType.String;
					o.Size = 12;
					break;
				case UPSUserInfoProperty.CompanyAddressCountry:
					o.Value = leaf.CompanyAddress.Country;
					o.DbType = DbType.String;
					o.Size = 15;
					break;
				case UPSUserInfoProperty.CompanyEmail:
					o.Value = leaf.CompanyEmail;
					o.DbType = DbType.String;
					o.Size = 50;
					break;
				case UPSUserInfoProperty.CompanyFaxNumber:
					o.Value = leaf.CompanyFaxNumber;
					o.DbType = DbType.String;
					o.Size = 20;
					break;
				case UPSUserInfoProperty.CompanyPhoneNumber:
					o.Value = leaf.CompanyPhoneNumber;
					o.DbType = DbType.String;
					o.Size = 20;
					break;
				case UPSUserInfoProperty.CustomerClass:
					o.Value = leaf.CustomerClassification;
					o.DbType = DbType.UInt32;
					break;
				case UPSUserInfoProperty.PickupType:
					o.Value = leaf.PickupType;
					o.DbType = DbType.UInt32;
					break;
				case UPSUserInfoProperty.FederalTaxID:
					o.Value = leaf.FEIN;
					o.DbType = DbType.String;
					o.Size = 15;
					break;
				case UPSUserInfoProperty.ContactRecordNumber:
					o.Value = leaf.ContactRecordNumber;
					o.DbType = DbType.UInt32;
					break;
				case UPSUserInfoProperty.EmployeeRecordNumber:
					o.Value = leaf.EmployeeRecordNumber;
					o.DbType = DbType.UInt32;
					break;
				case UPSUserInfoProperty.LicenseNumber:
					o.Value = leaf.LicenseNumber;
					o.DbType = DbType.String;
					o.Size = 49;
					break;
				case UPSUserInfoProperty.GUID:
					// Guid.ToByteArray always returns 16 bytes, matching the Binary Size of 16,
					// and GUID is the only binary parameter here.
					o.Value = leaf.GUID.ToByteArray();
					o.DbType = DbType.Binary;
					o.Size = 16;
					break;
				case UPSUserInfoProperty.Revision:
					o.Value = leaf.Revision;
					o.DbType = DbType.UInt32;
					break;
				case UPSUserInfoProperty.NextShipmentNumber:
					o.Value = leaf.NextShipmentNumber;
					o.DbType = DbType.String;
					o.Size = 20;
					break;
				case UPSUserInfoProperty.Password:
					o.Value = leaf.Password;
					o.DbType = DbType.String;
					o.Size = 49;
					break;
				case UPSUserInfoProperty.PickupFloor:
					o.Value = leaf.PickupFloor;
					o.DbType = DbType.String;
					o.Size = 3;
					break;
				case UPSUserInfoProperty.PickupRoom:
					o.Value = leaf.PickupRoom;
					o.DbType = DbType.String;
					o.Size = 8;
					break;
				// Time parts are sent as Int16 with no Size, since fixed-width numeric types need
				// none; the same holds for the UInt32 cases above.
				case UPSUserInfoProperty.CloseTimeAMPM:
					o.Value = leaf.CloseTime.AMorPM;
					o.DbType = DbType.Int16;
					break;
				case UPSUserInfoProperty.CloseTimeHour:
					o.Value = leaf.CloseTime.Hours;
					o.DbType = DbType.Int16;
					break;
				case UPSUserInfoProperty.CloseTimeMinute:
					o.Value = leaf.CloseTime.Minutes;
					o.DbType = DbType.Int16;
					break;
				case UPSUserInfoProperty.CloseTimeSecond:
					o.Value = leaf.CloseTime.Seconds;
					o.DbType = DbType.Int16;
					break;
				case UPSUserInfoProperty.ReadyByAMPM:
					o.Value = leaf.ReadyByTime.AMorPM;
					o.DbType = DbType.Int16;
					break;
				case UPSUserInfoProperty.ReadyByHour:
					o.Value = leaf.ReadyByTime.Hours;
					o.DbType = DbType.Int16;
					break;
				case UPSUserInfoProperty.ReadyByMinute:
					o.Value = leaf.ReadyByTime.Minutes;
					o.DbType = DbType.Int16;
					break;
				case UPSUserInfoProperty.ReadyBySecond:
					o.Value = leaf.ReadyByTime.Seconds;
					o.DbType = DbType.Int16;
					break;
				case UPSUserInfoProperty.UserID:
					o.Value = leaf.UserID;
					o.DbType = DbType.String;
					o.Size = 49;
					break;
				case UPSUserInfoProperty.WebAddress:
					o.Value = leaf.WebAddress;
					o.DbType = DbType.String;
					o.Size = 255;
					break;
				// Any property without a case throws here, after CreateParameter but before the
				// parameter is named or added, so the command gains nothing from a failed call.
				default:
					throw new InvalidCastException("Unknown property given.");
			}
			o.ParameterName = parameterName;
			command.Parameters.Add( o );
			return o;
		}


		/// <summary>
		/// Always throws whatever keys are given, so UPSUserInfo rows cannot be deleted through
		/// this mapper.
		/// </summary>
		public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
		{
			throw new InvalidOperationException("You cannot delete a UPSUserInfo!");
		}

		protected override List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, EntitySortOrder order)
		{
			// With zero or one key the call goes on to the base load; two or more keys throw
			// before any query runs.
			if(1 < keys.Count)
			{
				throw new InvalidOperationException("UPSUserInfo cannot be used in a collection");
			}//if

			return base.LoadRangeInternal(keys, dbOperation, order);
		}


		/// <summary>
		/// Only a KeyInfo&lt;Guid&gt; key is accepted, and it resolves to the single GUID column,
		/// which is also the key compared in GetWhereClause.
		/// </summary>
		protected override string[] LookupKeyColumnNames( KeyInfoBase key )
		{
            string[] keyColumnNames = null;

            if ( key is KeyInfo<Guid> )
            {
                keyColumnNames = new string[] { "GUID" };
            }
            else
            {
                // The bad key type is logged under the DataAccess category before the
                // ArgumentException is thrown, so the failure is recorded even if a caller catches
                // it.
                Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for UPSUserInfo");
                throw new ArgumentException("Unknown key type", "key");
            }//else

            return keyColumnNames;
    }

		/// <summary>
		/// Fills a UPSUserInfoDHO from one record by reading columns at consecutive positions
		/// starting at currentColumn, which is passed by ref so the caller sees how far reading
		/// advanced.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base reads its own columns first and moves currentColumn past them, so the reads
			// below begin right after the base fields, matching the base text that
			// SelectFieldsForGroup places first.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			UPSUserInfoDHO leaf = (UPSUserInfoDHO) baseDHO;
			switch( groupNumber )
			{
				case 0:
				{
					// Each read post-increments currentColumn, so these 29 reads must follow
					// exactly the column order of the group 0 list in SelectFieldsForGroup;
					// inserting or moving one column in only one place shifts every later field
					// onto the wrong value.
					leaf.AccountNumber = GetString(record, currentColumn++);
					leaf.BillingFaxNumber = GetString(record, currentColumn++);
					leaf.BillingPhoneNumber = GetString(record, currentColumn++);
					// Stored as a number: 0 becomes false and any other value, e.g. 1 or 2,
					// becomes true.
					leaf.UseBillingAddress = (GetUInt32(record, currentColumn++) != 0);
					leaf.CompanyEmail = GetString(record, currentColumn++);
					leaf.CompanyFaxNumber = GetString(record, currentColumn++);
					leaf.CompanyPhoneNumber = GetString(record, currentColumn++);
					// The stored number is cast directly to the enum; C# allows such a cast even
					// when no named member has that value, so no check happens here.
					leaf.CustomerClassification = (CustomerClassificationType)GetUInt32(record, currentColumn++);
					leaf.PickupType = (PickupType)GetUInt32(record, currentColumn++);
					leaf.FEIN = GetString(record, currentColumn++);
					leaf.ContactRecordNumber = GetUInt32(record, currentColumn++);
					leaf.EmployeeRecordNumber = GetUInt32(record, currentColumn++);
					leaf.LicenseNumber = GetString(record, currentColumn++);
					leaf.GUID = GetGuid(record, currentColumn++);
					// The revision read here is what the next update sends as the
					// LastUpdateCounter parameter, and what the insert path adds one to.
					leaf.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
					leaf.NextShipmentNumber = GetString(record, currentColumn++);
					leaf.Password = GetString(record, currentColumn++);
					leaf.PickupFloor = GetString(record, currentColumn++);
					leaf.PickupRoom = GetString(record, currentColumn++);
					// Each time part is read as Int16 and cast to UInt16, in the order hours,
					// minutes, seconds, then AM/PM, the same order as the Close_ and Ready_
					// columns in the SELECT list.
					leaf.CloseTime.Hours = (UInt16)GetInt16(record, currentColumn++);
					leaf.CloseTime.Minutes = (UInt16)GetInt16(record, currentColumn++);
					leaf.CloseTime.Seconds = (UInt16)GetInt16(record, currentColumn++);
					leaf.CloseTime.AMorPM = (AMorPMType)GetInt16(record, currentColumn++);
					leaf.ReadyByTime.Hours = (UInt16)GetInt16(record, currentColumn++);
					leaf.ReadyByTime.Minutes = (UInt16)GetInt16(record, currentColumn++);
					leaf.ReadyByTime.Seconds = (UInt16)GetInt16(record, currentColumn++);
					leaf.ReadyByTime.AMorPM = (AMorPMType)GetInt16(record, currentColumn++);
					leaf.UserID = GetString(record, currentColumn++);
					leaf.WebAddress = GetString(record, currentColumn++);

					// Set after every field is assigned, so a freshly loaded object reports no
					// pending changes.
					leaf.IsUnchanged = true;
					break;
				}
				default:
					// Only group 0 is mapped; any other group throws, after the base has already
					// consumed its columns.
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Returns the base select text followed by this class's columns for the group; the column
		/// order here is the contract FillDHOFromReader reads by.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string str = base.SelectFieldsForGroup(groupNumber);
			// The separator is added only when the base returned text; with null or empty base
			// text the list starts directly at "AccountNumber", since appending to a null string
			// in C# gives just the appended text.
			if( str != null && str.Length > 0 )
				str += ", ";

			switch( groupNumber )
			{
				case 0:
					// Double-quoted identifiers, 29 of them, in the same order FillDHOFromReader
					// reads; the address columns named in ColumnNameFromEnum are not part of this
					// list.
					str += "\"AccountNumber\", \"BillingFaxNumber\", \"BillingPhoneNumber\", \"UseBillingAddress\", \"CompanyEmail\", \"CompanyFaxNumber\", \"CompanyPhoneNumber\", \"CustomerClass\", \"PickupType\", \"FEIN\", \"ContactRecNum\", \"EmployeeRecNum\", \"LicenseNumber\", \"GUID\", \"LastUpdateCounter\", \"NextShipmentNumber\", \"Password\", \"PickupFloor\", \"PickupRoom\", \"Close_Hour\", \"Close_Minute\", \"Close_Second\", \"Close_AMPM\", \"Ready_Hour\", \"Ready_Minute\", \"Ready_Second\", \"Ready_AMPM\", \"UserID\", \"WebAddr\"";
					break;
				default:
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}

			return str;
		}

		/// <summary>
		/// Adds the insert parameters after the base's own, using the colon-prefixed column names
		/// and the isReusingCmd flag that AddParameter receives for a command built earlier.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Base parameters go in first, so this class's parameters always follow them on the
			// command.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			UPSUserInfoDHO leaf = (UPSUserInfoDHO) baseDHO;
			AddParameter( command, isReusingCmd, ":CompanyEmail", DbType.String, leaf.CompanyEmail );
			AddParameter( command, isReusingCmd, ":CompanyPhoneNumber", DbType.String, leaf.CompanyPhoneNumber );
			AddParameter( command, isReusingCmd, ":CompanyFaxNumber", DbType.String, leaf.CompanyFaxNumber );
			AddParameter( command, isReusingCmd, ":FEIN", DbType.String, leaf.FEIN );
			AddParameter( command, isReusingCmd, ":WebAddr", DbType.String, leaf.WebAddress );
			AddGuidParameter( command, isReusingCmd, ":GUID", leaf.GUID );
			// UseBillingAddress is passed as the DHO's value with DbType UInt32, the same pairing
			// the update path uses.
			AddParameter( command, isReusingCmd, ":AccountNumber", DbType.String, leaf.AccountNumber );
			AddParameter( command, isReusingCmd, ":UseBillingAddress", DbType.UInt32, leaf.UseBillingAddress );
			AddParameter( command, isReusingCmd, ":BillingPhoneNumber", DbType.String, leaf.BillingPhoneNumber );
			AddParameter( command, isReusingCmd, ":BillingFaxNumber", DbType.String, leaf.BillingFaxNumber );
			AddParameter( command, isReusingCmd, ":UserID", DbType.String, leaf.UserID );
			AddParameter( command, isReusingCmd, ":Password", DbType.String, leaf.Password );
			AddParameter( command, isReusingCmd, ":LicenseNumber", DbType.String, leaf.LicenseNumber );
			AddParameter( command, isReusingCmd, ":PickupRoom", DbType.String, leaf.PickupRoom );
			AddParameter( command, isReusingCmd, ":PickupFloor", DbType.String, leaf.PickupFloor );
			AddParameter( command, isReusingCmd, ":Ready_Hour", DbType.Int16, (Int16)leaf.ReadyByTime.Hours );
			AddParameter( command, isReusingCmd, ":Ready_Minute", DbType.Int16, (Int16)leaf.ReadyByTime.Minutes );
			AddParameter( command, isReusingCmd, ":Ready_Second", DbType.Int16, (Int16)leaf.ReadyByTime.Seconds );
			AddParameter( command, isReusingCmd, ":Ready_AMPM", DbType.Int16, (Int16)leaf.ReadyByTime.AMorPM );
			AddParameter( command, isReusingCmd, ":Close_Hour", DbType.Int16, (Int16)leaf.CloseTime.Hours );
			AddParameter( command, isReusingCmd, ":Close_Minute", DbType.Int16, (Int16)leaf.CloseTime.Minutes );
			AddParameter( command, isReusingCmd, ":Close_Second", DbType.Int16, (Int16)leaf.CloseTime.Seconds );
			AddParameter( command, isReusingCmd, ":Close_AMPM", DbType.Int16, (Int16)leaf.CloseTime.AMorPM );
			AddParameter( command, isReusingCmd, ":EmployeeRecNum", DbType.UInt32, (UInt32)leaf.EmployeeRecordNumber );
			AddParameter( command, isReusingCmd, ":ContactRecNum", DbType.UInt32, (UInt32)leaf.ContactRecordNumber );
			AddParameter( command, isReusingCmd, ":NextShipmentNumber", DbType.String, leaf.NextShipmentNumber );
			AddParameter( command, isReusingCmd, ":CustomerClass", DbType.UInt32, (UInt32)leaf.CustomerClassification );
			AddParameter( command, isReusingCmd, ":PickupType", DbType.UInt32, (UInt32)leaf.PickupType );
			// A new row is written with the revision already advanced by one, e.g. a DHO revision
			// of 0 is stored as 1.
			AddParameter( command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, leaf.MyRevision.RevisionNumber + 1 );
		}

		/// <summary>
		/// Adds the update parameters for group 0 after the base's, in the same order as the
		/// placeholders in GetUpdateColumnsForGroup.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			UPSUserInfoDHO leaf = (UPSUserInfoDHO)baseDHO;

			switch( groupNumber )
			{
				case 0:
					// The order of these calls matches the "?" markers of the SET list one for
					// one, from CompanyEmail first to LastUpdateCounter last; placeholders bind by
					// position, so reordering one list without the other would put values into the
					// wrong columns.
					AddParameter( command, isReusingCmd, ":CompanyEmail", DbType.String, leaf.CompanyEmail );
					AddParameter( command, isReusingCmd, ":CompanyPhoneNumber", DbType.String, leaf.CompanyPhoneNumber );
					AddParameter( command, isReusingCmd, ":CompanyFaxNumber", DbType.String, leaf.CompanyFaxNumber );
					AddParameter( command, isReusingCmd, ":FEIN", DbType.String, leaf.FEIN );
					AddParameter( command, isReusingCmd, ":WebAddr", DbType.String, leaf.WebAddress );
					AddGuidParameter( command, isReusingCmd, ":GUID", leaf.GUID );
					AddParameter( command, isReusingCmd, ":AccountNumber", DbType.String, leaf.AccountNumber );
					AddParameter( command, isReusingCmd, ":UseBillingAddress", DbType.UInt32, leaf.UseBillingAddress );
					AddParameter( command, isReusingCmd, ":BillingPhoneNumber", DbType.String, leaf.BillingPhoneNumber );
					AddParameter( command, isReusingCmd, ":BillingFaxNumber", DbType.String, leaf.BillingFaxNumber );
					AddParameter( command, isReusingCmd, ":UserID", DbType.String, leaf.UserID );
					AddParameter( command, isReusingCmd, ":Password", DbType.String, leaf.Password );
					AddParameter( command, isReusingCmd, ":LicenseNumber", DbType.String, leaf.LicenseNumber );
					AddParameter( command, isReusingCmd, ":PickupRoom", DbType.String, leaf.PickupRoom );
					AddParameter( command, isReusingCmd, ":PickupFloor", DbType.String, leaf.PickupFloor );
					AddParameter( command, isReusingCmd, ":Ready_Hour", DbType.Int16, (Int16)leaf.ReadyByTime.Hours );
					AddParameter( command, isReusingCmd, ":Ready_Minute", DbType.Int16, (Int16)leaf.ReadyByTime.Minutes );
					AddParameter( command, isReusingCmd, ":Ready_Second", DbType.Int16, (Int16)leaf.ReadyByTime.Seconds );
					AddParameter( command, isReusingCmd, ":Ready_AMPM", DbType.Int16, (Int16)leaf.ReadyByTime.AMorPM );
					AddParameter( command, isReusingCmd, ":Close_Hour", DbType.Int16, (Int16)leaf.CloseTime.Hours );
					AddParameter( command, isReusingCmd, ":Close_Minute", DbType.Int16, (Int16)leaf.CloseTime.Minutes );
					AddParameter( command, isReusingCmd, ":Close_Second", DbType.Int16, (Int16)leaf.CloseTime.Seconds );
					AddParameter( command, isReusingCmd, ":Close_AMPM", DbType.Int16, (Int16)leaf.CloseTime.AMorPM );
					AddParameter( command, isReusingCmd, ":EmployeeRecNum", DbType.UInt32, (UInt32)leaf.EmployeeRecordNumber );
					AddParameter( command, isReusingCmd, ":ContactRecNum", DbType.UInt32, (UInt32)leaf.ContactRecordNumber );
					AddParameter( command, isReusingCmd, ":NextShipmentNumber", DbType.String, leaf.NextShipmentNumber );
					AddParameter( command, isReusingCmd, ":CustomerClass", DbType.UInt32, (UInt32)leaf.CustomerClassification );
					AddParameter( command, isReusingCmd, ":PickupType", DbType.UInt32, (UInt32)leaf.PickupType );
					// Sends the revision as it was read; the SET list adds one in SQL, so a row
					// read with counter 5 is written back with 6.
					AddParameter( command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, leaf.MyRevision.RevisionNumber );
					break;
				default:
					// As in the other group hooks, any group other than 0 throws after the base
					// parameters are already on the command.
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Builds the SET part of the update from the base columns followed by this class's; as in
		/// SelectFieldsForGroup, ", " is added only after non-empty base text.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string str = base.GetUpdateColumnsForGroup(groupNumber);
			if( str != null && str.Length > 0 )
				str += ", ";

			switch( groupNumber )
			{
				case 0:
					// Each column takes one positional "?" bound by
					// AddUpdateCommandParametersForDHO; the last one is written as "?+1", so the
					// database stores the bound revision plus one rather than the bound value
					// itself.
					str += "\"CompanyEmail\" = ?, \"CompanyPhoneNumber\" = ?, \"CompanyFaxNumber\" = ?, \"FEIN\" = ?, \"WebAddr\" = ?, \"GUID\" = ?, \"AccountNumber\" = ?, \"UseBillingAddress\" = ?, \"BillingPhoneNumber\" = ?, \"BillingFaxNumber\" = ?, \"UserID\" = ?, \"Password\" = ?, \"LicenseNumber\" = ?, \"PickupRoom\" = ?, \"PickupFloor\" = ?, \"Ready_Hour\" = ?, \"Ready_Minute\" = ?, \"Ready_Second\" = ?, \"Ready_AMPM\" = ?, \"Close_Hour\" = ?, \"Close_Minute\" = ?, \"Close_Second\" = ?, \"Close_AMPM\" = ?, \"EmployeeRecNum\" = ?, \"ContactRecNum\" = ?, \"NextShipmentNumber\" = ?, \"CustomerClass\" = ?, \"PickupType\" = ?, \"LastUpdateCounter\" = ?+1";
					break;
				default:
					throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}

			return str;
		}

		/// <summary>
		/// Restricts writes to the row with the given GUID whose LastUpdateCounter still equals the
		/// bound value, so an update after another write has raised the counter matches no row.
		/// </summary>
		protected override string GetWhereClause()
		{
			string resultString = base.GetWhereClause();
			string keyAndRevisionClause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
			// A non-empty base clause is kept and both sides are wrapped in parentheses, e.g. base
			// "A = ?" gives "(A = ?) AND (\"GUID\" = ? AND \"LastUpdateCounter\" = ?)"; with null
			// or empty base text only the key and revision test remains.
			if(resultString != null && resultString.Length > 0)
				resultString = String.Format("({0}) AND ({1})", resultString, keyAndRevisionClause);
			else
				resultString = keyAndRevisionClause;

			return resultString;
		}


        /// <summary>
        /// volatile makes the write of the new instance visible to other threads reading it outside
        /// the lock in Instance, which the first null check depends on.
        /// </summary>
        private static volatile UPSUserInfoDLO s_DLO = null;
        /// <summary>
        /// Private lock object held only while Instance creates the singleton.
        /// </summary>
        private static object s_syncRoot = new Object();
	}
}
