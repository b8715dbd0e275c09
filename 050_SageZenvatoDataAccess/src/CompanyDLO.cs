/*
 * Maps rows of the Company table to CompanyDHO objects and back for the data-access framework. It
 * names the table and its revision column, translates property enums and property names to column
 * names, and builds the select list, the update SET list and the parameters for insert, update and
 * value comparison. Reading works only because SelectFieldsForGroup and FillDHOFromReader share
 * one column order. Updating works only because GetUpdateColumnsForGroup and
 * AddUpdateCommandParametersForDHO share another, since the SET list uses unnamed markers. The
 * WHERE-clause hooks add no key condition, deletes always throw and loads with more than one key
 * throw. LastUpdateCounter serves as the revision, and one shared instance is reached through
 * Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// CompanyDLO.
	/// </summary>
	public class CompanyDLO : ZenvatoDLO
	{
		/// <summary>
		/// Longest string key, in characters, that ValidateKeyLengths accepts for the Version
		/// column; it equals the Size 3 that AppendValueParameter gives the Version parameter. For
		/// example "2.1" passes and "2.10" fails.
		/// </summary>
		private const uint LENGTH_VERSION = 3;

		/// <summary>
		/// Lock object shared by all callers of Instance, held only while the single instance is
		/// being created.
		/// </summary>
		private static object s_syncRoot = new object();
		/// <summary>
		/// Holds the one shared CompanyDLO, null until Instance first runs; volatile so a thread
		/// testing it outside the lock sees the reference written inside the lock.
		/// </summary>
		private static volatile CompanyDLO s_DLO;

		/// <summary>
		/// Constructor
		/// </summary>
		protected CompanyDLO()
			: base()
		{
		}

		/// <summary>
		/// TableName.
		/// </summary>
		public override string TableName { get { return "Company"; } }

		/// <summary>
		/// RevisionColumnNames.
		/// </summary>
		public override string RevisionColumnNames { get { return "LastUpdateCounter"; } }

		/// <summary>
		/// Gets the WHERE clause to limit what gets selected out of table.
		/// </summary>
		protected override string WhereFilter { get { return "1 = 1"; } }

		/// <summary>
		/// Returns a new, empty CompanyDHO on each call. The fill, insert, update and
		/// value-parameter methods all cast their EntityDHO to CompanyDHO, and that cast throws
		/// InvalidCastException for any other type, so DHOs given to this class must be CompanyDHO
		/// instances like these.
		/// </summary>
		public override EntityDHO CreateDHO()
		{
			return new CompanyDHO();
		}

		/// <summary>
		/// Maps a CompanyProperty to its Company column through a switch, and returns null for a
		/// value with no case, whereas AppendValueParameter throws for one. Several columns differ
		/// from the member name: Revision gives LastUpdateCounter, Name_Name gives CompanyUnused1,
		/// StateEmployerID gives SEIN, ExpirationIntervalType gives IntervalType. Each string is
		/// spelled and cased like the identifier quoted in SelectFieldsForGroup, for example
		/// "eTImeIndex". The ModuleIsSetUp column is read and written by the load, insert and
		/// update paths but has no case here.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;

			switch ((CompanyProperty)value)
			{
				case CompanyProperty.ArchiveDate:
					columnName = "ArchiveDate";
					break;
				case CompanyProperty.ArchiveDescription:
					columnName = "ArchiveDescription";
					break;
				case CompanyProperty.CompanyEBPStatus:
					columnName = "CompanyEBPStatus";
					break;
				case CompanyProperty.CompanyName:
					columnName = "CompanyName";
					break;
				case CompanyProperty.CompanyType:
					columnName = "CompanyType";
					break;
				case CompanyProperty.Contact:
					columnName = "Contact";
					break;
				case CompanyProperty.DateLastAccessTest:
					columnName = "DateLastAccessTest";
					break;
				case CompanyProperty.DBN:
					columnName = "DBN";
					break;
				case CompanyProperty.DBNGUIDKey:
					columnName = "DBNGUIDKey";
					break;
				case CompanyProperty.DBNServer:
					columnName = "DBNServer";
					break;
				case CompanyProperty.DirDepAccountNumber:
					columnName = "DirDepAccountNumber";
					break;
				case CompanyProperty.DirDepAccountType:
					columnName = "DirDepAccountType";
					break;
				case CompanyProperty.DirDepActive:
					columnName = "DirDepActive";
					break;
				case CompanyProperty.DirDepAuthorized:
					columnName = "DirDepAuthorized";
					break;
				case CompanyProperty.DirDepCashAccount:
					columnName = "DirDepCashAccount";
					break;
				case CompanyProperty.DirDepCreditLimit:
					columnName = "DirDepCreditLimit";
					break;
				case CompanyProperty.DirDepFeeExpAccount:
					columnName = "DirDepFeeExpAccount";
					break;
				case CompanyProperty.DirDepNextPayRDate:
					columnName = "DirDepNextPayRDate";
					break;
				case CompanyProperty.DirDepPayRDay:
					columnName = "DirDepPayRDay";
					break;
				case CompanyProperty.DirDepPayRDayTwo:
					columnName = "DirDepPayRDayTwo";
					break;
				case CompanyProperty.DirDepPayRFrequency:
					columnName = "DirDepPayRFrequency";
					break;
				case CompanyProperty.DirDepPreNoteGuid:
					columnName = "DirDepPreNoteGUID";
					break;
				case CompanyProperty.DirDepPreNoteStatus:
					columnName = "DirDepPreNtStat";
					break;
				case CompanyProperty.DirDepPreNoteStatusDate:
					columnName = "DirDepPreNtStatDate";
					break;
				case CompanyProperty.DirDepRoutingNumber:
					columnName = "DirDepRoutingNumber";
					break;
				case CompanyProperty.DontUseOldDirDepCreditLimit:
					columnName = "OldDirDepCreditLimit";
					break;
				case CompanyProperty.Email:
					columnName = "Email";
					break;
				case CompanyProperty.ETimeIndex:
					columnName = "eTImeIndex";
					break;
				case CompanyProperty.ExpirationIntervalType:
					columnName = "IntervalType";
					break;
				case CompanyProperty.ExtendedType:
					columnName = "ExtendedType";
					break;
				case CompanyProperty.FaxNumber:
					columnName = "FAXNumber";
					break;
				case CompanyProperty.FederalEIN:
					columnName = "FederalEIN";
					break;
				case CompanyProperty.Guid:
					columnName = "GUID";
					break;
				case CompanyProperty.IsCashBasis:
					columnName = "IsCashBasis";
					break;
				case CompanyProperty.LastArchiveDate:
					columnName = "LastArchiveDate";
					break;
				case CompanyProperty.LoginAdminResetOnly:
					columnName = "LoginAdminResetOnly";
					break;
				case CompanyProperty.LoginAttempts:
					columnName = "LoginAttempts";
					break;
				case CompanyProperty.LoginIsLockoutInHours:
					columnName = "LoginIsLockoutInHrs";
					break;
				case CompanyProperty.LoginLockoutDuration:
					columnName = "LoginLockoutDuration";
					break;
				case CompanyProperty.LoginLockoutEnabled:
					columnName = "LoginLockoutEnabled";
					break;
				case CompanyProperty.MasterKeyAsmVer:
					columnName = "MasterKeyAsmVer";
					break;
				case CompanyProperty.Name_Name:
					columnName = "CompanyUnused1";
					break;
				case CompanyProperty.Name_Address1:
					columnName = "Address1";
					break;
				case CompanyProperty.Name_Address2:
					columnName = "Address2";
					break;
				case CompanyProperty.Name_City:
					columnName = "City";
					break;
				case CompanyProperty.Name_State:
					columnName = "State";
					break;
				case CompanyProperty.Name_Zip:
					columnName = "ZIP";
					break;
				case CompanyProperty.Name_Country:
					columnName = "Country";
					break;
				case CompanyProperty.PasswordExpirationInterval:
					columnName = "ExpirationInterval";
					break;
				case CompanyProperty.ZenvatoPayrollServicesEnabled:
					columnName = "FPPSEnabled";
					break;
				case CompanyProperty.PhoneNumber:
					columnName = "PhoneNumber";
					break;
				case CompanyProperty.PostingType:
					columnName = "PostingType";
					break;
				case CompanyProperty.Revision:
					columnName = "LastUpdateCounter";
					break;
				case CompanyProperty.SageDriveStatus:
					columnName = "SageDriveStatus";
					break;
				case CompanyProperty.SageDriveDataSetID:
					columnName = "SageDriveDataSetID";
					break;
				case CompanyProperty.SageDriveKey:
					columnName = "SageDriveKey";
					break;
				case CompanyProperty.StateEmployerID:
					columnName = "SEIN";
					break;
				case CompanyProperty.StateUnemployementID:
					columnName = "SUIN";
					break;
				case CompanyProperty.UseAuditTrail:
					columnName = "UseAuditTrail";
					break;
				case CompanyProperty.UseETime:
					columnName = "UseE_Time";
					break;
				case CompanyProperty.Version:
					columnName = "Version";
					break;
				case CompanyProperty.WebSite:
					columnName = "WebSite";
					break;
				case CompanyProperty.CloudAccountId:
					columnName = "CloudAccountId";
					break;
				case CompanyProperty.CloudBusinessId:
					columnName = "CloudBusinessId";
					break;
			}
			return columnName;
		}

		/// <summary>
		/// Returns the mapping for column name from the specified property name.
		/// </summary>
		/// <param name="propertyName">The property name to translate into the DB column name for this DLO.</param>
		/// <returns>The mapping for column name from the specified property name</returns>
		/// <remarks>
		/// Returns null if not a valid property name.
		/// </remarks>
		public override string ColumnNameFromProperty(string propertyName)
		{
			// Gives the same column names as ColumnNameFromEnum, but keyed by a property-name
			// string compared exactly and case-sensitively. Most keys follow the CompanyDHO
			// property spellings used in FillDHOFromReader, so they differ from the enum names in
			// places: "CompanyElectronicBillPaymentStatus", "ETImeIndex", "FAXNumber" and
			// "LoginLockoutDuraton". The address keys instead keep the Name_ prefix, such as
			// "Name_City". A null propertyName matches no case, so the method returns null, as for
			// any unknown name.
			string columnName = null;

			switch (propertyName)
			{
				case "ArchiveDate":
					columnName = "ArchiveDate";
					break;
				case "ArchiveDescription":
					columnName = "ArchiveDescription";
					break;
				case "CompanyElectronicBillPaymentStatus":
					columnName = "CompanyEBPStatus";
					break;
				case "CompanyName":
					columnName = "CompanyName";
					break;
				case "CompanyType":
					columnName = "CompanyType";
					break;
				case "Contact":
					columnName = "Contact";
					break;
				case "DateLastAccessTest":
					columnName = "DateLastAccessTest";
					break;
				case "DBN":
					columnName = "DBN";
					break;
				case "DBNGuidKey":
					columnName = "DBNGUIDKey";
					break;
				case "DBNServer":
					columnName = "DBNServer";
					break;
				case "DirectDepositAccountNumber":
					columnName = "DirDepAccountNumber";
					break;
				case "DirectDepositAccountType":
					columnName = "DirDepAccountType";
					break;
				case "DirectDepositActive":
					columnName = "DirDepActive";
					break;
				case "DirectDepositAuthorized":
					columnName = "DirDepAuthorized";
					break;
				case "DirectDepositCashAccount":
					columnName = "DirDepCashAccount";
					break;
				case "DirectDepositCreditLimit":
					columnName = "DirDepCreditLimit";
					break;
				case "DirectDepositFeeExpenseAccount":
					columnName = "DirDepFeeExpAccount";
					break;
				case "DirectDepositNextPayrollDate":
					columnName = "DirDepNextPayRDate";
					break;
				case "DirectDepositPayrollDay":
					columnName = "DirDepPayRDay";
					break;
				case "DirectDepositPayrollDayTwo":
					columnName = "DirDepPayRDayTwo";
					break;
				case "DirectDepositPayrollFrequency":
					columnName = "DirDepPayRFrequency";
					break;
				case "DirectDepositPreNoteGuid":
					columnName = "DirDepPreNoteGUID";
					break;
				case "DirectDepositPreNoteStatus":
					columnName = "DirDepPreNtStat";
					break;
				case "DirectDepositPreNoteStatusDate":
					columnName = "DirDepPreNtStatDate";
					break;
				case "DirectDepositRoutingNumber":
					columnName = "DirDepRoutingNumber";
					break;
				case "DontUseOldDirectDepositCreditLimit":
					columnName = "OldDirDepCreditLimit";
					break;
				case "Email":
					columnName = "Email";
					break;
				case "ETImeIndex":
					columnName = "eTImeIndex";
					break;
				case "ExpirationIntervalType":
					columnName = "IntervalType";
					break;
				case "ExtendedType":
					columnName = "ExtendedType";
					break;
				case "FAXNumber":
					columnName = "FAXNumber";
					break;
				case "FederalEIN":
					columnName = "FederalEIN";
					break;
				case "Guid":
					columnName = "GUID";
					break;
				case "IsCashBasis":
					columnName = "IsCashBasis";
					break;
				case "LastArchiveDate":
					columnName = "LastArchiveDate";
					break;
				case "LoginAdminResetOnly":
					columnName = "LoginAdminResetOnly";
					break;
				case "LoginAttempts":
					columnName = "LoginAttempts";
					break;
				case "LoginIsLockoutInHours":
					columnName = "LoginIsLockoutInHrs";
					break;
				case "LoginLockoutDuraton":
					columnName = "LoginLockoutDuration";
					break;
				case "LoginLockoutEnabled":
					columnName = "LoginLockoutEnabled";
					break;
				case "MasterKeyAsmVer":
					columnName = "MasterKeyAsmVer";
					break;
				case "Name_Name":
					columnName = "CompanyUnused1";
					break;
				case "Name_Address1":
					columnName = "Address1";
					break;
				case "Name_Address2":
					columnName = "Address2";
					break;
				case "Name_City":
					columnName = "City";
					break;
				case "Name_State":
					columnName = "State";
					break;
				case "Name_Zip":
					columnName = "ZIP";
					break;
				case "Name_Country":
					columnName = "Country";
					break;
				case "PasswordExpirationInterval":
					columnName = "ExpirationInterval";
					break;
				case "ZenvatoPayrollServicesEnabled":
					columnName = "FPPSEnabled";
					break;
				case "PhoneNumber":
					columnName = "PhoneNumber";
					break;
				case "PostingType":
					columnName = "PostingType";
					break;
				case "Revision":
					columnName = "LastUpdateCounter";
					break;
				case "SageDriveStatus":
					columnName = "SageDriveStatus";
					break;
				case "SageDriveDataSetID":
					columnName = "SageDriveDataSetID";
					break;
				case "SageDriveKey":
					columnName = "SageDriveKey";
					break;
				case "StateEmployerID":
					columnName = "SEIN";
					break;
				case "StateUnemployementID":
					columnName = "SUIN";
					break;
				case "UseAuditTrail":
					columnName = "UseAuditTrail";
					break;
				case "UseETime":
					columnName = "UseE_Time";
					break;
				case "Version":
					columnName = "Version";
					break;
				case "WebSite":
					columnName = "WebSite";
					break;
				case "CloudAccountId":
					columnName = "CloudAccountId";
					break;
				case "CloudBusinessId":
					columnName = "CloudBusinessId";
					break;
			}
			return columnName;
		}
		
		/// <summary>
		/// Creates one typed parameter that holds the current value, taken from the CompanyDHO, of
		/// the property given by sortOrder.Property. DbType follows the column. Strings get a fixed
		/// Size per column, such as 2 for Name_State and 255 for WebSite, and the decimal credit
		/// limit gets Precision and Scale instead. The parameter is named and added to the command
		/// only after the switch, and the caller receives that same object, already in
		/// command.Parameters.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
			PropertySortOrder sortOrder, EntityDHO dho)
		{
			// Throws InvalidCastException when dho is of any other EntityDHO type, before anything
			// is added to the command.
			CompanyDHO myDHO = (CompanyDHO)dho;
			// The command creates the parameter itself, so the object has the provider type that
			// this command's Parameters collection takes.
			IDbDataParameter parameter = command.CreateParameter();

			switch ((CompanyProperty)sortOrder.Property)
			{
				case CompanyProperty.ArchiveDate:
					parameter.Value = myDHO.ArchiveDate;
					parameter.DbType = DbType.Date;
					break;
				case CompanyProperty.ArchiveDescription:
					parameter.Value = myDHO.ArchiveDescription;
					parameter.DbType = DbType.String;
					parameter.Size = 30;
					break;
				case CompanyProperty.CompanyEBPStatus:
					parameter.Value = myDHO.CompanyElectronicBillPaymentStatus;
					parameter.DbType = DbType.UInt32;
					break;
				case CompanyProperty.CompanyName:
					parameter.Value = myDHO.CompanyName;
					parameter.DbType = DbType.String;
					parameter.Size = 39;
					break;
				case CompanyProperty.CompanyType:
					parameter.Value = myDHO.CompanyType;
					parameter.DbType = DbType.UInt16;
					break;
				case CompanyProperty.Contact:
					parameter.Value = myDHO.Contact;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case CompanyProperty.DateLastAccessTest:
					parameter.Value = myDHO.DateLastAccessTest;
					parameter.DbType = DbType.Date;
					break;
				case CompanyProperty.DBN:
					parameter.Value = myDHO.DBN;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case CompanyProperty.DBNGUIDKey:
					// Guid.ToByteArray returns the 16 bytes in the Guid's internal layout, whose
					// first three groups are little-endian, so their byte order differs from the
					// order of the Guid's text form.
					parameter.Value = myDHO.DBNGuidKey.ToByteArray();
					// Guid-valued properties are bound here as their 16 bytes (Binary, Size 16),
					// the way the insert and update paths bind them through
					// AddGuidParameter.
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case CompanyProperty.DBNServer:
					parameter.Value = myDHO.DBNServer;
					parameter.DbType = DbType.String;
					parameter.Size = 63;
					break;
				case CompanyProperty.DirDepAccountNumber:
					parameter.Value = myDHO.DirectDepositAccountNumber;
					parameter.DbType = DbType.String;
					parameter.Size = 17;
					break;
				case CompanyProperty.DirDepAccountType:
					parameter.Value = myDHO.DirectDepositAccountType;
					parameter.DbType = DbType.UInt16;
					break;
				case CompanyProperty.DirDepActive:
					parameter.Value = myDHO.DirectDepositActive;
					parameter.DbType = DbType.Byte;
					break;
				case CompanyProperty.DirDepAuthorized:
					parameter.Value = myDHO.DirectDepositAuthorized;
					parameter.DbType = DbType.UInt32;
					break;
				case CompanyProperty.DirDepCashAccount:
					parameter.Value = myDHO.DirectDepositCashAccount;
					parameter.DbType = DbType.UInt32;
					break;
				case CompanyProperty.DirDepCreditLimit:
					parameter.Value = myDHO.DirectDepositCreditLimit;
					parameter.DbType = DbType.Decimal;
					// These are the same Precision 39 and Scale 19 that the insert and update
					// paths set on DirDepCreditLimit, so a comparison value is described like the
					// stored one.
					parameter.Precision = 39;
					parameter.Scale = 19;
					break;
				case CompanyProperty.DirDepFeeExpAccount:
					parameter.Value = myDHO.DirectDepositFeeExpenseAccount;
					parameter.DbType = DbType.UInt32;
					break;
				case CompanyProperty.DirDepNextPayRDate:
					parameter.Value = myDHO.DirectDepositNextPayrollDate;
					parameter.DbType = DbType.Date;
					break;
				case CompanyProperty.DirDepPayRDay:
					parameter.Value = myDHO.DirectDepositPayrollDay;
					parameter.DbType = DbType.Int16;
					break;
				case CompanyProperty.DirDepPayRDayTwo:
					parameter.Value = myDHO.DirectDepositPayrollDayTwo;
					parameter.DbType = DbType.Int16;
					break;
				case CompanyProperty.DirDepPayRFrequency:
					parameter.Value = myDHO.DirectDepositPayrollFrequency;
					parameter.DbType = DbType.Int16;
					break;
				case CompanyProperty.DirDepPreNoteGuid:
					parameter.Value = myDHO.DirectDepositPreNoteGuid.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case CompanyProperty.DirDepPreNoteStatus:
					parameter.Value = myDHO.DirectDepositPreNoteStatus;
					parameter.DbType = DbType.UInt16;
					break;
				case CompanyProperty.DirDepPreNoteStatusDate:
					parameter.Value = myDHO.DirectDepositPreNoteStatusDate;
					parameter.DbType = DbType.Date;
					break;
				case CompanyProperty.DirDepRoutingNumber:
					parameter.Value = myDHO.DirectDepositRoutingNumber;
					parameter.DbType = DbType.String;
					parameter.Size = 9;
					break;
				// Bound as UInt64, as in the insert and update paths, unlike the Decimal
				// DirDepCreditLimit above.
				case CompanyProperty.DontUseOldDirDepCreditLimit:
					parameter.Value = myDHO.DontUseOldDirectDepositCreditLimit;
					parameter.DbType = DbType.UInt64;
					break;
				case CompanyProperty.Email:
					parameter.Value = myDHO.Email;
					parameter.DbType = DbType.String;
					parameter.Size = 64;
					break;
				case CompanyProperty.ETimeIndex:
					parameter.Value = myDHO.ETImeIndex;
					parameter.DbType = DbType.String;
					parameter.Size = 6;
					break;
				case CompanyProperty.ExpirationIntervalType:
					parameter.Value = myDHO.ExpirationIntervalType;
					parameter.DbType = DbType.UInt32;
					break;
				case CompanyProperty.ExtendedType:
					parameter.Value = myDHO.ExtendedType;
					parameter.DbType = DbType.UInt16;
					break;
				case CompanyProperty.FaxNumber:
					parameter.Value = myDHO.FAXNumber;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case CompanyProperty.FederalEIN:
					parameter.Value = myDHO.FederalEIN;
					parameter.DbType = DbType.String;
					parameter.Size = 11;
					break;
				case CompanyProperty.Guid:
					parameter.Value = myDHO.Guid.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case CompanyProperty.IsCashBasis:
					parameter.Value = myDHO.IsCashBasis;
					parameter.DbType = DbType.Byte;
					break;
				case CompanyProperty.LastArchiveDate:
					parameter.Value = myDHO.LastArchiveDate;
					parameter.DbType = DbType.Date;
					break;
				case CompanyProperty.LoginAdminResetOnly:
					parameter.Value = myDHO.LoginAdminResetOnly;
					parameter.DbType = DbType.Byte;
					break;
				case CompanyProperty.LoginAttempts:
					parameter.Value = myDHO.LoginAttempts;
					parameter.DbType = DbType.UInt16;
					break;
				case CompanyProperty.LoginIsLockoutInHours:
					parameter.Value = myDHO.LoginIsLockoutInHours;
					parameter.DbType = DbType.Byte;
					break;
				case CompanyProperty.LoginLockoutDuration:
					// The DHO property is spelled LoginLockoutDuraton, while the enum member and
					// the column are LoginLockoutDuration.
					parameter.Value = myDHO.LoginLockoutDuraton;
					parameter.DbType = DbType.UInt16;
					break;
				case CompanyProperty.LoginLockoutEnabled:
					parameter.Value = myDHO.LoginLockoutEnabled;
					parameter.DbType = DbType.Byte;
					break;
				case CompanyProperty.MasterKeyAsmVer:
					parameter.Value = myDHO.MasterKeyAsmVer;
					parameter.DbType = DbType.String;
					parameter.Size = 17;
					break;
				case CompanyProperty.Name_Name:
					parameter.Value = myDHO.Name.Name;
					parameter.DbType = DbType.String;
					parameter.Size = 39;
					break;
				case CompanyProperty.Name_Address1:
					parameter.Value = myDHO.Name.Address1;
					parameter.DbType = DbType.String;
					parameter.Size = 30;
					break;
				case CompanyProperty.Name_Address2:
					parameter.Value = myDHO.Name.Address2;
					parameter.DbType = DbType.String;
					parameter.Size = 30;
					break;
				case CompanyProperty.Name_City:
					parameter.Value = myDHO.Name.City;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case CompanyProperty.Name_State:
					parameter.Value = myDHO.Name.State;
					parameter.DbType = DbType.String;
					parameter.Size = 2;
					break;
				case CompanyProperty.Name_Zip:
					parameter.Value = myDHO.Name.Zip;
					parameter.DbType = DbType.String;
					parameter.Size = 12;
					break;
				case CompanyProperty.Name_Country:
					parameter.Value = myDHO.Name.Country;
					parameter.DbType = DbType.String;
					parameter.Size = 15;
					break;
				case CompanyProperty.PasswordExpirationInterval:
					parameter.Value = myDHO.PasswordExpirationInterval;
					parameter.DbType = DbType.UInt32;
					break;
				case CompanyProperty.ZenvatoPayrollServicesEnabled:
					parameter.Value = myDHO.ZenvatoPayrollServicesEnabled;
					parameter.DbType = DbType.UInt32;
					break;
				case CompanyProperty.PhoneNumber:
					parameter.Value = myDHO.PhoneNumber;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case CompanyProperty.PostingType:
					parameter.Value = myDHO.PostingType;
					parameter.DbType = DbType.UInt16;
					break;
				case CompanyProperty.Revision:
					parameter.Value = myDHO.Revision;
					parameter.DbType = DbType.UInt32;
					break;
				case CompanyProperty.SageDriveStatus:
					parameter.Value = myDHO.SageDriveStatus;
					parameter.DbType = DbType.Byte;
					break;
				case CompanyProperty.SageDriveDataSetID:
					parameter.Value = myDHO.SageDriveDataSetID;
					parameter.DbType = DbType.String;
					parameter.Size = 36;
					break;
				case CompanyProperty.SageDriveKey:
					parameter.Value = myDHO.SageDriveKey;
					parameter.DbType = DbType.String;
					parameter.Size = 36;
					break;
				case CompanyProperty.StateEmployerID:
					parameter.Value = myDHO.StateEmployerID;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case CompanyProperty.StateUnemployementID:
					parameter.Value = myDHO.StateUnemployementID;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case CompanyProperty.UseAuditTrail:
					parameter.Value = myDHO.UseAuditTrail;
					parameter.DbType = DbType.Byte;
					break;
				case CompanyProperty.UseETime:
					parameter.Value = myDHO.UseETime;
					parameter.DbType = DbType.Byte;
					break;
				case CompanyProperty.Version:
					parameter.Value = myDHO.Version;
					parameter.DbType = DbType.String;
					parameter.Size = 3;
					break;
				case CompanyProperty.WebSite:
					parameter.Value = myDHO.WebSite;
					parameter.DbType = DbType.String;
					parameter.Size = 255;
					break;
				case CompanyProperty.CloudAccountId:
					parameter.Value = myDHO.CloudAccountId.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case CompanyProperty.CloudBusinessId:
					parameter.Value = myDHO.CloudBusinessId.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				// Any property without a case, including a numeric value outside the enum, ends
				// here before the parameter is named or added, so the command's parameter list is
				// left unchanged.
				default:
					throw new InvalidCastException("Unknown property given.");
			}

			// The name is set last, and the parameter is added here, so the caller must not add it
			// again.
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			return parameter;
		}

		/// <summary>
		/// The Company does not get deleted.
		/// </summary>
		/// <param name="keyCollection">keyCollection.</param>
		/// <param name="dbOperation">dbOperation.</param>
		public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
		{
			// Throws on every call whatever keyCollection holds, without touching dbOperation, so
			// every attempt to delete Company rows through this class fails with
			// InvalidOperationException.
			throw new InvalidOperationException("You cannot delete a Company!");
		}

		//
		// These methods are here because if we allowed the Company to be in an array bad things would happen.
		//
		protected override List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation,
			EntitySortOrder order)
		{
			// A collection of zero or one key is passed to the base loader unchanged. With two or
			// more keys the call throws before the base loader runs, so for example Count 1 loads
			// and Count 2 throws.
			if (1 < keys.Count)
			{
				throw new InvalidOperationException("Company cannot be used in a collection");
			}
			return base.LoadRangeInternal(keys, dbOperation, order);
		}

		protected override void AppendStartOfWhereClause(StringBuilder sqlCmd, KeyInfoBase keyInfo)
		{
			// Writes " WHERE " followed by WhereFilter, that is " WHERE 1 = 1", and ignores
			// keyInfo. Because the key and end hooks below append nothing, the text these three
			// hooks build is always " WHERE 1 = 1".
			sqlCmd.AppendFormat(" WHERE {0}", WhereFilter);
		}

		protected override void AppendKeyToWhereClause(StringBuilder sqlCmd, bool isReusingCmd, KeyInfoBase keyInfo,
			IDbCommand command, ref bool isFirstKey)
		{
			// Appends nothing to sqlCmd and binds nothing to command. It only clears isFirstKey as
			// a completed key step would, so no key value becomes a condition in the text built
			// here.
			isFirstKey = false;
		}

		/// <summary>
		/// Left empty because the start hook opens no parenthesis and no key text needs closing.
		/// </summary>
		protected override void AppendEndOfWhereClause(StringBuilder sqlCmd, KeyInfoBase key)
		{
		}
		
		/// <summary>
		/// Picks the key column by the key's runtime type: KeyInfo&lt;Guid&gt; maps to GUID and
		/// KeyInfo&lt;string&gt; maps to Version, and each result holds exactly one name. Any other
		/// type, including other KeyInfo&lt;T&gt; types, is logged as an error and throws
		/// ArgumentException. A null key fails both is tests and takes that path too.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columnNames = null;
			if (key is KeyInfo<Guid>)
			{
				columnNames = new string[] { "GUID" };
			}
			else if (key is KeyInfo<string>)
			{
				columnNames = new string[] { "Version" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.Error, "Bad key type given for Company");
				throw new ArgumentException("Unknown key type", "key");
			}
			return columnNames;
		}

		/// <summary>
		/// Returns false only when a Version key is longer than LENGTH_VERSION; a GUID key has no
		/// length rule and passes. The column list comes from LookupKeyColumnNames, so an
		/// unsupported key type throws here rather than returning false. Index i pairs the i-th
		/// column name with key.KeyValue(i). For example, key "2.10" has length 4 &gt; 3 and gives
		/// false, while "2.1" gives true.
		/// </summary>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool lengthOk = true;
			string[] columnNames = LookupKeyColumnNames(key);
			for (int i = 0; i < columnNames.Length; i++)
			{
				string name = columnNames[i];
				if (name == "Version")
				{
					lengthOk = (key.KeyValue(i) as string).Length <= LENGTH_VERSION;
				}

				// Stops at the first failing column. The lists from LookupKeyColumnNames have one
				// entry, so the loop runs once in practice.
				if (!lengthOk)
				{
					break;
				}
			}
			return lengthOk;
		}

		/// <summary>
		/// FillDHOFromReader.
		/// </summary>
		/// <param name="groupNumber">groupNumber.</param>
		/// <param name="record">record.</param>
		/// <param name="baseDHO">baseDHO.</param>
		/// <param name="currentColumn">currentColumn.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base reads its own columns first and advances currentColumn past them, so the
			// Company reads below start right after them. This matches SelectFieldsForGroup, where
			// the base fields also come first.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			CompanyDHO myDHO = (CompanyDHO)baseDHO;

			// Only group 0 is supported. Each read below advances currentColumn by one, 65 reads
			// in all. If the base consumed no columns, ArchiveDate comes from ordinal 0,
			// CloudBusinessId from ordinal 64, and currentColumn ends at 65.
			if (groupNumber == 0)
			{
				// ArchiveDate is the one date read through the nullable getter; the other dates
				// use GetDateTime.
				myDHO.ArchiveDate = GetNullableDateTime(record, currentColumn++);
				myDHO.ArchiveDescription = GetString(record, currentColumn++);
				myDHO.CompanyElectronicBillPaymentStatus = GetUInt32(record, currentColumn++);
				myDHO.CompanyName = GetString(record, currentColumn++);
				myDHO.CompanyType = GetUInt16(record, currentColumn++);
				myDHO.Contact = GetString(record, currentColumn++);
				myDHO.DateLastAccessTest = GetDateTime(record, currentColumn++);
				myDHO.DBN = GetString(record, currentColumn++);
				myDHO.DBNGuidKey = GetGuid(record, currentColumn++);
				myDHO.DBNServer = GetString(record, currentColumn++);
				myDHO.DirectDepositAccountNumber = GetString(record, currentColumn++);
				myDHO.DirectDepositAccountType = GetUInt16(record, currentColumn++);
				myDHO.DirectDepositActive = GetBooleanByte(record, currentColumn++);
				myDHO.DirectDepositAuthorized = GetUInt32(record, currentColumn++);
				myDHO.DirectDepositCashAccount = GetUInt32(record, currentColumn++);
				myDHO.DirectDepositCreditLimit = GetDecimal(record, currentColumn++);
				myDHO.DirectDepositFeeExpenseAccount = GetUInt32(record, currentColumn++);
				myDHO.DirectDepositNextPayrollDate = GetDateTime(record, currentColumn++);
				myDHO.DirectDepositPayrollDay = GetInt16(record, currentColumn++);
				myDHO.DirectDepositPayrollDayTwo = GetInt16(record, currentColumn++);
				myDHO.DirectDepositPayrollFrequency = GetInt16(record, currentColumn++);
				myDHO.DirectDepositPreNoteGuid = GetGuid(record, currentColumn++);
				// The stored UInt16 is cast directly to PrenoteStatus, so any number read becomes
				// an enum value even when no named member has it. Insert and update cast it back
				// to ushort.
				myDHO.DirectDepositPreNoteStatus = (DataTypes.PrenoteStatus)(GetUInt16(record, currentColumn++));
				myDHO.DirectDepositPreNoteStatusDate = GetDateTime(record, currentColumn++);
				myDHO.DirectDepositRoutingNumber = GetString(record, currentColumn++);
				myDHO.DontUseOldDirectDepositCreditLimit = GetUInt64(record, currentColumn++);
				myDHO.Email = GetString(record, currentColumn++);
				myDHO.ETImeIndex = GetString(record, currentColumn++);
				myDHO.ExpirationIntervalType = GetUInt32(record, currentColumn++);
				// The column is read unsigned but held as Int16. In an unchecked context a stored
				// 65535 becomes -1 here, and the (ushort) cast in insert and update turns -1 back
				// into 65535, so the value is written back as it was read.
				myDHO.ExtendedType = (Int16)GetUInt16(record, currentColumn++);
				myDHO.FAXNumber = GetString(record, currentColumn++);
				myDHO.FederalEIN = GetString(record, currentColumn++);
				myDHO.Guid = GetGuid(record, currentColumn++);
				myDHO.IsCashBasis = GetBooleanByte(record, currentColumn++);
				myDHO.LastArchiveDate = GetDateTime(record, currentColumn++);
				myDHO.LoginAdminResetOnly = GetBooleanByte(record, currentColumn++);
				myDHO.LoginAttempts = GetUInt16(record, currentColumn++);
				myDHO.LoginIsLockoutInHours = GetBooleanByte(record, currentColumn++);
				myDHO.LoginLockoutDuraton = GetUInt16(record, currentColumn++);
				myDHO.LoginLockoutEnabled = GetBooleanByte(record, currentColumn++);
				myDHO.MasterKeyAsmVer = GetString(record, currentColumn++);
				// ModuleIsSetUp is read as a bool array from a binary column and written back
				// through AddBinaryParameter. It has no CompanyProperty case, so it can't be named
				// through the column mappers or bound by AppendValueParameter.
				myDHO.ModuleIsSetUp = GetBinaryBoolArray(record, currentColumn++);
				myDHO.Name.Name = GetString(record, currentColumn++);
				myDHO.Name.Address1 = GetString(record, currentColumn++);
				myDHO.Name.Address2 = GetString(record, currentColumn++);
				myDHO.Name.City = GetString(record, currentColumn++);
				myDHO.Name.State = GetString(record, currentColumn++);
				myDHO.Name.Zip = GetString(record, currentColumn++);
				myDHO.Name.Country = GetString(record, currentColumn++);
				myDHO.PasswordExpirationInterval = GetUInt32(record, currentColumn++);
				myDHO.ZenvatoPayrollServicesEnabled = GetUInt32(record, currentColumn++);
				myDHO.PhoneNumber = GetString(record, currentColumn++);
				myDHO.PostingType = GetUInt16(record, currentColumn++);
				// The revision goes into MyRevision.RevisionNumber, the field that the insert and
				// update paths read to set LastUpdateCounter.
				myDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				myDHO.SageDriveStatus = GetByte(record, currentColumn++);
				myDHO.SageDriveDataSetID = GetString(record, currentColumn++);
				myDHO.SageDriveKey = GetString(record, currentColumn++);
				myDHO.StateEmployerID = GetString(record, currentColumn++);
				myDHO.StateUnemployementID = GetString(record, currentColumn++);
				myDHO.UseAuditTrail = GetBooleanByte(record, currentColumn++);
				myDHO.UseETime = GetBooleanByte(record, currentColumn++);
				myDHO.Version = GetString(record, currentColumn++);
				myDHO.WebSite = GetString(record, currentColumn++);
				myDHO.CloudAccountId = GetGuid(record, currentColumn++);
				myDHO.CloudBusinessId = GetGuid(record, currentColumn++);

				// When we fill the data, we must mark it as "unchanged".
				myDHO.IsUnchanged = true;

				return;
			}

			// Reached for every group other than 0, after base.FillDHOFromReader has already run
			// for that group and advanced currentColumn.
			throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber, GetType().Name));
		}

		/// <summary>
		/// Builds the select list: the base fields, then ", " only if the base returned text, then
		/// the 65 Company columns. A base result of "\"X\"" gives "\"X\", \"ArchiveDate\", ...",
		/// and a null or empty one gives a list starting at "\"ArchiveDate\"", since C#
		/// concatenation treats null as empty. The names are double-quoted SQL delimited
		/// identifiers, which standard SQL matches with their exact case.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string currentFields = base.SelectFieldsForGroup(groupNumber);

			if (!string.IsNullOrEmpty(currentFields))
			{
				currentFields += ", ";
			}
			if (groupNumber == 0)
			{
				// Must be same order as in FillDHOFromReader(), above!
				currentFields += "\"ArchiveDate\", \"ArchiveDescription\", \"CompanyEBPStatus\", \"CompanyName\", \"CompanyType\", \"Contact\", \"DateLastAccessTest\", \"DBN\", \"DBNGUIDKey\", \"DBNServer\", \"DirDepAccountNumber\", \"DirDepAccountType\", \"DirDepActive\", \"DirDepAuthorized\", \"DirDepCashAccount\", \"DirDepCreditLimit\", \"DirDepFeeExpAccount\", \"DirDepNextPayRDate\", \"DirDepPayRDay\", \"DirDepPayRDayTwo\", \"DirDepPayRFrequency\", \"DirDepPreNoteGUID\", \"DirDepPreNtStat\", \"DirDepPreNtStatDate\", \"DirDepRoutingNumber\", \"OldDirDepCreditLimit\", \"Email\", \"eTImeIndex\", \"IntervalType\", \"ExtendedType\", \"FAXNumber\", \"FederalEIN\", \"GUID\", \"IsCashBasis\", \"LastArchiveDate\", \"LoginAdminResetOnly\", \"LoginAttempts\", \"LoginIsLockoutInHrs\", \"LoginLockoutDuration\", \"LoginLockoutEnabled\", \"MasterKeyAsmVer\", \"ModuleIsSetUp\", \"CompanyUnused1\", \"Address1\", \"Address2\", \"City\", \"State\", \"ZIP\", \"Country\", \"ExpirationInterval\", \"FPPSEnabled\", \"PhoneNumber\", \"PostingType\", \"LastUpdateCounter\", \"SageDriveStatus\", \"SageDriveDataSetID\", \"SageDriveKey\", \"SEIN\", \"SUIN\", \"UseAuditTrail\", \"UseE_Time\", \"Version\", \"WebSite\", \"CloudAccountId\", \"CloudBusinessId\"";
			}
			else
			{
				// Unsupported groups throw even when the base already produced fields for them.
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber, GetType().Name));
			}
			return currentFields;
		}

		/// <summary>
		/// Binds the values for a new Company row after the base's own parameters. Each parameter
		/// is named for its column with a ":" prefix. Guid values go through AddGuidParameter and
		/// ModuleIsSetUp through AddBinaryParameter, and isReusingCmd is passed to every helper.
		/// The same 65 columns as the select list are bound in the order the update path uses. Only
		/// the DirDepCreditLimit result is used, to set its Precision and Scale; every other value
		/// stored in tempParameter is overwritten unused.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter tempParameter;
			CompanyDHO myDHO = (CompanyDHO)baseDHO;

			tempParameter = AddParameter(command, isReusingCmd, ":Version", DbType.String, myDHO.Version);
			tempParameter = AddParameter(command, isReusingCmd, ":CompanyName", DbType.String, myDHO.CompanyName);
			tempParameter = AddParameter(command, isReusingCmd, ":CompanyUnused1", DbType.String, myDHO.Name.Name);
			tempParameter = AddParameter(command, isReusingCmd, ":Address1", DbType.String, myDHO.Name.Address1);
			tempParameter = AddParameter(command, isReusingCmd, ":Address2", DbType.String, myDHO.Name.Address2);
			tempParameter = AddParameter(command, isReusingCmd, ":City", DbType.String, myDHO.Name.City);
			tempParameter = AddParameter(command, isReusingCmd, ":State", DbType.String, myDHO.Name.State);
			tempParameter = AddParameter(command, isReusingCmd, ":ZIP", DbType.String, myDHO.Name.Zip);
			tempParameter = AddParameter(command, isReusingCmd, ":Country", DbType.String, myDHO.Name.Country);
			tempParameter = AddParameter(command, isReusingCmd, ":ArchiveDate", DbType.Date, myDHO.ArchiveDate);
			tempParameter = AddParameter(command, isReusingCmd, ":FederalEIN", DbType.String, myDHO.FederalEIN);
			tempParameter = AddParameter(command, isReusingCmd, ":IsCashBasis", DbType.Byte, myDHO.IsCashBasis);
			tempParameter = AddParameter(command, isReusingCmd, ":PostingType", DbType.UInt16, myDHO.PostingType);
			// The casts to ushort here and for ExtendedType, DirectDepositAccountType and
			// DirectDepositPreNoteStatus make each value match the UInt16 DbType it is bound with.
			tempParameter = AddParameter(command, isReusingCmd, ":CompanyType", DbType.UInt16, (ushort)myDHO.CompanyType);
			tempParameter = AddBinaryParameter(command, isReusingCmd, ":ModuleIsSetUp", myDHO.ModuleIsSetUp);
			tempParameter = AddParameter(command, isReusingCmd, ":DBN", DbType.String, myDHO.DBN);
			tempParameter = AddParameter(command, isReusingCmd, ":DBNServer", DbType.String, myDHO.DBNServer);
			tempParameter = AddParameter(command, isReusingCmd, ":Email", DbType.String, myDHO.Email);
			tempParameter = AddParameter(command, isReusingCmd, ":WebSite", DbType.String, myDHO.WebSite);
			tempParameter = AddParameter(command, isReusingCmd, ":PhoneNumber", DbType.String, myDHO.PhoneNumber);
			tempParameter = AddParameter(command, isReusingCmd, ":FAXNumber", DbType.String, myDHO.FAXNumber);
			tempParameter = AddParameter(command, isReusingCmd, ":Contact", DbType.String, myDHO.Contact);
			tempParameter = AddParameter(command, isReusingCmd, ":UseE_Time", DbType.Byte, myDHO.UseETime);
			tempParameter = AddParameter(command, isReusingCmd, ":CompanyEBPStatus", DbType.UInt32, myDHO.CompanyElectronicBillPaymentStatus);
			tempParameter = AddParameter(command, isReusingCmd, ":eTImeIndex", DbType.String, myDHO.ETImeIndex);
			tempParameter = AddGuidParameter(command, isReusingCmd, ":DBNGUIDKey", myDHO.DBNGuidKey);
			tempParameter = AddParameter(command, isReusingCmd, ":MasterKeyAsmVer", DbType.String, myDHO.MasterKeyAsmVer);
			tempParameter = AddParameter(command, isReusingCmd, ":UseAuditTrail", DbType.Byte, myDHO.UseAuditTrail);
			tempParameter = AddParameter(command, isReusingCmd, ":SEIN", DbType.String, myDHO.StateEmployerID);
			tempParameter = AddParameter(command, isReusingCmd, ":SUIN", DbType.String, myDHO.StateUnemployementID);
			tempParameter = AddParameter(command, isReusingCmd, ":DateLastAccessTest", DbType.Date, myDHO.DateLastAccessTest);
			tempParameter = AddParameter(command, isReusingCmd, ":ExtendedType", DbType.UInt16, (ushort)myDHO.ExtendedType);
			tempParameter = AddParameter(command, isReusingCmd, ":FPPSEnabled", DbType.UInt32, myDHO.ZenvatoPayrollServicesEnabled);
			tempParameter = AddGuidParameter(command, isReusingCmd, ":GUID", myDHO.Guid);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepActive", DbType.Byte, myDHO.DirectDepositActive);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepAccountType", DbType.UInt16, (ushort)myDHO.DirectDepositAccountType);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepAccountNumber", DbType.String, myDHO.DirectDepositAccountNumber);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepRoutingNumber", DbType.String, myDHO.DirectDepositRoutingNumber);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepPreNtStat", DbType.UInt16, (ushort)myDHO.DirectDepositPreNoteStatus);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepPreNtStatDate", DbType.Date, myDHO.DirectDepositPreNoteStatusDate);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepCashAccount", DbType.UInt32, myDHO.DirectDepositCashAccount);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepFeeExpAccount", DbType.UInt32, myDHO.DirectDepositFeeExpenseAccount);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepPayRFrequency", DbType.Int16, myDHO.DirectDepositPayrollFrequency);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepPayRDay", DbType.Int16, myDHO.DirectDepositPayrollDay);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepPayRDayTwo", DbType.Int16, myDHO.DirectDepositPayrollDayTwo);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepNextPayRDate", DbType.Date, myDHO.DirectDepositNextPayrollDate);
			tempParameter = AddParameter(command, isReusingCmd, ":OldDirDepCreditLimit", DbType.UInt64, myDHO.DontUseOldDirectDepositCreditLimit);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepAuthorized", DbType.UInt32, myDHO.DirectDepositAuthorized);
			tempParameter = AddGuidParameter(command, isReusingCmd, ":DirDepPreNoteGUID", myDHO.DirectDepositPreNoteGuid);
			tempParameter = AddParameter(command, isReusingCmd, ":ArchiveDescription", DbType.String, myDHO.ArchiveDescription);
			tempParameter = AddParameter(command, isReusingCmd, ":LastArchiveDate", DbType.Date, myDHO.LastArchiveDate);
			tempParameter = AddParameter(command, isReusingCmd, ":DirDepCreditLimit", DbType.Decimal, myDHO.DirectDepositCreditLimit);
			// Precision and Scale are set on the parameter that AddParameter just returned, with
			// the same values AppendValueParameter uses.
			tempParameter.Precision = 39;
			tempParameter.Scale = 19;
			tempParameter = AddParameter(command, isReusingCmd, ":ExpirationInterval", DbType.UInt32, myDHO.PasswordExpirationInterval);
			tempParameter = AddParameter(command, isReusingCmd, ":IntervalType", DbType.UInt32, myDHO.ExpirationIntervalType);
			tempParameter = AddParameter(command, isReusingCmd, ":LoginLockoutEnabled", DbType.Byte, myDHO.LoginLockoutEnabled);
			tempParameter = AddParameter(command, isReusingCmd, ":LoginAdminResetOnly", DbType.Byte, myDHO.LoginAdminResetOnly);
			tempParameter = AddParameter(command, isReusingCmd, ":LoginAttempts", DbType.UInt16, myDHO.LoginAttempts);
			tempParameter = AddParameter(command, isReusingCmd, ":LoginLockoutDuration", DbType.UInt16, myDHO.LoginLockoutDuraton);
			tempParameter = AddParameter(command, isReusingCmd, ":LoginIsLockoutInHrs", DbType.Byte, myDHO.LoginIsLockoutInHours);
			// A new row stores the DHO revision plus one, so RevisionNumber 0 gives
			// LastUpdateCounter 1; the DHO's own revision is not changed here. In an unchecked
			// context uint.MaxValue plus one wraps to 0.
			tempParameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, myDHO.MyRevision.RevisionNumber + 1);
			// Cast to byte to match DbType.Byte; FillDHOFromReader reads this column with GetByte.
			tempParameter = AddParameter(command, isReusingCmd, ":SageDriveStatus", DbType.Byte, (byte)myDHO.SageDriveStatus);
			tempParameter = AddParameter(command, isReusingCmd, ":SageDriveDataSetID", DbType.String, myDHO.SageDriveDataSetID);
			tempParameter = AddParameter(command, isReusingCmd, ":SageDriveKey", DbType.String, myDHO.SageDriveKey);
			tempParameter = AddGuidParameter(command, isReusingCmd, ":CloudAccountId", myDHO.CloudAccountId);
			tempParameter = AddGuidParameter(command, isReusingCmd, ":CloudBusinessId", myDHO.CloudBusinessId);
		}

		/// <summary>
		/// Binds the update values for group 0 after the base's parameters, which matches
		/// GetUpdateColumnsForGroup putting the base columns first. The SET markers there are
		/// unnamed "?", so the parameters bind by position. The n-th value added here fills the
		/// n-th marker, so adding, removing or moving a line here needs the same change there. The
		/// order equals the insert order.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter tempParameter;
			CompanyDHO myDHO = (CompanyDHO)baseDHO;

			if (groupNumber == 0)
			{
				// Must be same order as GetUpdateColumnsForGroup(), below!
				tempParameter = AddParameter(command, isReusingCmd, ":Version", DbType.String, myDHO.Version);
				tempParameter = AddParameter(command, isReusingCmd, ":CompanyName", DbType.String, myDHO.CompanyName);
				tempParameter = AddParameter(command, isReusingCmd, ":CompanyUnused1", DbType.String, myDHO.Name.Name);
				tempParameter = AddParameter(command, isReusingCmd, ":Address1", DbType.String, myDHO.Name.Address1);
				tempParameter = AddParameter(command, isReusingCmd, ":Address2", DbType.String, myDHO.Name.Address2);
				tempParameter = AddParameter(command, isReusingCmd, ":City", DbType.String, myDHO.Name.City);
				tempParameter = AddParameter(command, isReusingCmd, ":State", DbType.String, myDHO.Name.State);
				tempParameter = AddParameter(command, isReusingCmd, ":ZIP", DbType.String, myDHO.Name.Zip);
				tempParameter = AddParameter(command, isReusingCmd, ":Country", DbType.String, myDHO.Name.Country);
				tempParameter = AddParameter(command, isReusingCmd, ":ArchiveDate", DbType.Date, myDHO.ArchiveDate);
				tempParameter = AddParameter(command, isReusingCmd, ":FederalEIN", DbType.String, myDHO.FederalEIN);
				tempParameter = AddParameter(command, isReusingCmd, ":IsCashBasis", DbType.Byte, myDHO.IsCashBasis);
				tempParameter = AddParameter(command, isReusingCmd, ":PostingType", DbType.UInt16, myDHO.PostingType);
				tempParameter = AddParameter(command, isReusingCmd, ":CompanyType", DbType.UInt16, (ushort)myDHO.CompanyType);
				tempParameter = AddBinaryParameter(command, isReusingCmd, ":ModuleIsSetUp", myDHO.ModuleIsSetUp);
				tempParameter = AddParameter(command, isReusingCmd, ":DBN", DbType.String, myDHO.DBN);
				tempParameter = AddParameter(command, isReusingCmd, ":DBNServer", DbType.String, myDHO.DBNServer);
				tempParameter = AddParameter(command, isReusingCmd, ":Email", DbType.String, myDHO.Email);
				tempParameter = AddParameter(command, isReusingCmd, ":WebSite", DbType.String, myDHO.WebSite);
				tempParameter = AddParameter(command, isReusingCmd, ":PhoneNumber", DbType.String, myDHO.PhoneNumber);
				tempParameter = AddParameter(command, isReusingCmd, ":FAXNumber", DbType.String, myDHO.FAXNumber);
				tempParameter = AddParameter(command, isReusingCmd, ":Contact", DbType.String, myDHO.Contact);
				tempParameter = AddParameter(command, isReusingCmd, ":UseE_Time", DbType.Byte, myDHO.UseETime);
				tempParameter = AddParameter(command, isReusingCmd, ":CompanyEBPStatus", DbType.UInt32, myDHO.CompanyElectronicBillPaymentStatus);
				tempParameter = AddParameter(command, isReusingCmd, ":eTImeIndex", DbType.String, myDHO.ETImeIndex);
				tempParameter = AddGuidParameter(command, isReusingCmd, ":DBNGUIDKey", myDHO.DBNGuidKey);
				tempParameter = AddParameter(command, isReusingCmd, ":MasterKeyAsmVer", DbType.String, myDHO.MasterKeyAsmVer);
				tempParameter = AddParameter(command, isReusingCmd, ":UseAuditTrail", DbType.Byte, myDHO.UseAuditTrail);
				tempParameter = AddParameter(command, isReusingCmd, ":SEIN", DbType.String, myDHO.StateEmployerID);
				tempParameter = AddParameter(command, isReusingCmd, ":SUIN", DbType.String, myDHO.StateUnemployementID);
				tempParameter = AddParameter(command, isReusingCmd, ":DateLastAccessTest", DbType.Date, myDHO.DateLastAccessTest);
				tempParameter = AddParameter(command, isReusingCmd, ":ExtendedType", DbType.UInt16, (ushort)myDHO.ExtendedType);
				tempParameter = AddParameter(command, isReusingCmd, ":FPPSEnabled", DbType.UInt32, myDHO.ZenvatoPayrollServicesEnabled);
				tempParameter = AddGuidParameter(command, isReusingCmd, ":GUID", myDHO.Guid);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepActive", DbType.Byte, myDHO.DirectDepositActive);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepAccountType", DbType.UInt16, (ushort)myDHO.DirectDepositAccountType);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepAccountNumber", DbType.String, myDHO.DirectDepositAccountNumber);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepRoutingNumber", DbType.String, myDHO.DirectDepositRoutingNumber);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepPreNtStat", DbType.UInt16, (ushort)myDHO.DirectDepositPreNoteStatus);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepPreNtStatDate", DbType.Date, myDHO.DirectDepositPreNoteStatusDate);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepCashAccount", DbType.UInt32, myDHO.DirectDepositCashAccount);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepFeeExpAccount", DbType.UInt32, myDHO.DirectDepositFeeExpenseAccount);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepPayRFrequency", DbType.Int16, myDHO.DirectDepositPayrollFrequency);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepPayRDay", DbType.Int16, myDHO.DirectDepositPayrollDay);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepPayRDayTwo", DbType.Int16, myDHO.DirectDepositPayrollDayTwo);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepNextPayRDate", DbType.Date, myDHO.DirectDepositNextPayrollDate);
				tempParameter = AddParameter(command, isReusingCmd, ":OldDirDepCreditLimit", DbType.UInt64, myDHO.DontUseOldDirectDepositCreditLimit);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepAuthorized", DbType.UInt32, myDHO.DirectDepositAuthorized);
				tempParameter = AddGuidParameter(command, isReusingCmd, ":DirDepPreNoteGUID", myDHO.DirectDepositPreNoteGuid);
				tempParameter = AddParameter(command, isReusingCmd, ":ArchiveDescription", DbType.String, myDHO.ArchiveDescription);
				tempParameter = AddParameter(command, isReusingCmd, ":LastArchiveDate", DbType.Date, myDHO.LastArchiveDate);
				tempParameter = AddParameter(command, isReusingCmd, ":DirDepCreditLimit", DbType.Decimal, myDHO.DirectDepositCreditLimit);
				tempParameter.Precision = 39;
				tempParameter.Scale = 19;
				tempParameter = AddParameter(command, isReusingCmd, ":ExpirationInterval", DbType.UInt32, myDHO.PasswordExpirationInterval);
				tempParameter = AddParameter(command, isReusingCmd, ":IntervalType", DbType.UInt32, myDHO.ExpirationIntervalType);
				tempParameter = AddParameter(command, isReusingCmd, ":LoginLockoutEnabled", DbType.Byte, myDHO.LoginLockoutEnabled);
				tempParameter = AddParameter(command, isReusingCmd, ":LoginAdminResetOnly", DbType.Byte, myDHO.LoginAdminResetOnly);
				tempParameter = AddParameter(command, isReusingCmd, ":LoginAttempts", DbType.UInt16, myDHO.LoginAttempts);
				tempParameter = AddParameter(command, isReusingCmd, ":LoginLockoutDuration", DbType.UInt16, myDHO.LoginLockoutDuraton);
				tempParameter = AddParameter(command, isReusingCmd, ":LoginIsLockoutInHrs", DbType.Byte, myDHO.LoginIsLockoutInHours);
				// Binds the revision as read, not plus one, because the SET clause writes "? + 1".
				// A DHO with RevisionNumber 7 thus sets LastUpdateCounter to 8, while the DHO
				// itself still holds 7 after this method.
				tempParameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, myDHO.MyRevision.RevisionNumber);
				tempParameter = AddParameter(command, isReusingCmd, ":SageDriveStatus", DbType.Byte, (byte)myDHO.SageDriveStatus);
				tempParameter = AddParameter(command, isReusingCmd, ":SageDriveDataSetID", DbType.String, myDHO.SageDriveDataSetID);
				tempParameter = AddParameter(command, isReusingCmd, ":SageDriveKey", DbType.String, myDHO.SageDriveKey);
				tempParameter = AddGuidParameter(command, isReusingCmd, ":CloudAccountId", myDHO.CloudAccountId);
				tempParameter = AddGuidParameter(command, isReusingCmd, ":CloudBusinessId", myDHO.CloudBusinessId);

				return;
			}

			// Non-zero groups throw after the base has already added its parameters to the
			// command.
			throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber, GetType().Name));
		}

		/// <summary>
		/// Builds the SET list: the base assignments, then ", " only if the base returned text,
		/// then 65 "column = ?" assignments for group 0. LastUpdateCounter is the only column whose
		/// new value is computed in SQL, from its marker plus one. Other groups throw.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string retVal = base.GetUpdateColumnsForGroup(groupNumber);

			if (!string.IsNullOrEmpty(retVal))
			{
				retVal += ", ";
			}
			if (groupNumber == 0)
			{
				// This value must match the order in AddUpdateCommandParametersForDHO().
				retVal += "\"Version\" = ?, \"CompanyName\" = ?, \"CompanyUnused1\" = ?, \"Address1\" = ?, \"Address2\" = ?, \"City\" = ?, \"State\" = ?, \"ZIP\" = ?, \"Country\" = ?, \"ArchiveDate\" = ?, \"FederalEIN\" = ?, \"IsCashBasis\" = ?, \"PostingType\" = ?, \"CompanyType\" = ?, \"ModuleIsSetUp\" = ?, \"DBN\" = ?, \"DBNServer\" = ?, \"Email\" = ?, \"WebSite\" = ?, \"PhoneNumber\" = ?, \"FAXNumber\" = ?, \"Contact\" = ?, \"UseE_Time\" = ?, \"CompanyEBPStatus\" = ?, \"eTImeIndex\" = ?, \"DBNGUIDKey\" = ?, \"MasterKeyAsmVer\" = ?, \"UseAuditTrail\" = ?, \"SEIN\" = ?, \"SUIN\" = ?, \"DateLastAccessTest\" = ?, \"ExtendedType\" = ?, \"FPPSEnabled\" = ?, \"GUID\" = ?, \"DirDepActive\" = ?, \"DirDepAccountType\" = ?, \"DirDepAccountNumber\" = ?, \"DirDepRoutingNumber\" = ?, \"DirDepPreNtStat\" = ?, \"DirDepPreNtStatDate\" = ?, \"DirDepCashAccount\" = ?, \"DirDepFeeExpAccount\" = ?, \"DirDepPayRFrequency\" = ?, \"DirDepPayRDay\" = ?, \"DirDepPayRDayTwo\" = ?, \"DirDepNextPayRDate\" = ?, \"OldDirDepCreditLimit\" = ?, \"DirDepAuthorized\" = ?, \"DirDepPreNoteGUID\" = ?, \"ArchiveDescription\" = ?, \"LastArchiveDate\" = ?, \"DirDepCreditLimit\" = ?, \"ExpirationInterval\" = ?, \"IntervalType\" = ?, \"LoginLockoutEnabled\" = ?, \"LoginAdminResetOnly\" = ?, \"LoginAttempts\" = ?, \"LoginLockoutDuration\" = ?, \"LoginIsLockoutInHrs\" = ?, \"LastUpdateCounter\" = ?+1, \"SageDriveStatus\" = ?, \"SageDriveDataSetID\" = ?, \"SageDriveKey\" = ?, \"CloudAccountId\" = ?, \"CloudBusinessId\" = ?";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber, GetType().Name));
			}

			return retVal;
		}

		/// <summary>
		/// GetWhereClause.
		/// </summary>
		/// <returns>Where, as a string.</returns>
		protected override string GetWhereClause()
		{
			// Joins the base clause with the constant "1 = 1". A null or empty base gives "1 = 1";
			// otherwise both parts are wrapped, so base "A = 2" gives "(A = 2) AND (1 = 1)". The
			// parentheses keep an OR inside the base clause from spreading across the AND. Since
			// "1 = 1" is true for every row, the result selects exactly the rows the base clause
			// selects, or all rows when the base is empty.
			string baseStr = base.GetWhereClause();

			string retVal = "1 = 1";
			if (string.IsNullOrEmpty(baseStr))
			{
				baseStr = retVal;
			}
			else
			{
				baseStr = string.Format("({0}) AND ({1})", baseStr, retVal);
			}

			return baseStr;
		}
		
		/// <summary>
		/// CompanyDLO.Instance.
		/// </summary>
		static public CompanyDLO Instance
		{
			// Creates the instance lazily with double-checked locking. The outer null test skips
			// the lock once the instance exists. The inner test, inside the lock, stops two
			// threads that both saw null from each creating an instance.
			get
			{
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							// Runs at most once, since later callers find s_DLO set. The
							// constructor is protected, so outside this class and its subclasses
							// this property is the way to obtain a CompanyDLO.
							s_DLO = new CompanyDLO();
						}
					}
				}
				// Every caller receives the same shared object, and nothing here ever resets it.
				return s_DLO;
			}
		}
	}
}
