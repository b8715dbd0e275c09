/*
 * Maps UPSShipmentDHO objects to the "UPSShipments" table by overriding hooks of the ZenvatoDLO
 * base class, which supplies the surrounding SELECT, INSERT and UPDATE logic and merges in what
 * these overrides return. Callers share one lazily created instance, reached through Instance, and
 * the class holds no per-shipment state. Columns fall into group 0, with 57 shipment columns, and
 * group 1, with 450 package columns (nine for each of 50 packages). For each group, the column
 * list and the code that reads or binds it must keep the same order, because reading advances a
 * column index and "?" placeholders bind by position. Updates are guarded by matching GUID and
 * LastUpdateCounter, and the base group's SET clause raises that counter by one.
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
	/// <summary>
	/// A Data Access Layer for the UPSShipment object
	/// </summary>
	/// <seealso cref="ZenvatoDLO" />
	public class UPSShipmentDLO : ZenvatoDLO
	{
		// The two property groups of UPSShipmentDHO: the shipment row, and its 50 packages.
		private const int BaseGroup = 0;
		/// <summary>
		/// Group numbers are compared by value in the switch statements below, and
		/// AddUpdateWhereParametersForDHO also tests them by order. Any group above BaseGroup gets
		/// a revision one higher in its WHERE parameters, so the numbering is not just a label.
		/// </summary>
		private const int ExtendedGroup1 = 1;
		/// <summary>
		/// <para>
		/// A Singleton wrapper that provides simple read/write access to a single UPSShipment object.
		/// </para>
		/// <para>
		/// The UPSShipment object does not provide any direct way to select, modify
		/// or delete database records at will.  It relies solely on a single 
		/// instance of this class for to fulfill database operations as they 
		/// are requested by the user, either through the user interface, or 
		/// via the set of stored procedures and queries defined for the 
		/// object.
		/// </para>
		/// </summary>
		public static UPSShipmentDLO Instance
		{
			// Uses double-checked locking: an unlocked read first, then a locked re-check, so the
			// lock is taken only while the instance may still be missing.
			get
			{
				// This check runs without the lock, so calls after the first creation never block.
				// s_DLO is volatile, so a thread that sees a non-null value also sees a fully
				// constructed object.
				if (s_DLO == null)
				{
                    // All threads that found no instance line up on the same private lock object,
                    // so at most one of them can run the constructor.
                    lock (s_syncRoot)
                    {
                        // A second thread may have passed the outer check while the first was
                        // building the object; checking again inside the lock stops it from
                        // creating and publishing a second instance.
                        if (s_DLO == null)
                        {
                            // The constructor is protected, so outside code cannot create a second
                            // copy. This assignment is the only place the shared instance is set.
                            s_DLO = new UPSShipmentDLO();
                        }
                    }
				}
			    
                // Once set, the instance is never cleared or replaced, so every later call returns
                // this same object.
                return
                    s_DLO;
			}
		}

		/// <summary>
		/// <para>
		/// A Singleton wrapper that provides simple read/write access to a single UPSShipment object.
		/// </para>
		/// <para>
		/// The UPSShipment object does not provide any direct way to select, modify
		/// or delete database records at will.  It relies solely on a single 
		/// instance of this class for to fulfill database operations as they 
		/// are requested by the user, either through the user interface, or 
		/// via the set of stored procedures and queries defined for the 
		/// object.
		/// </para>
		/// </summary>
		protected UPSShipmentDLO()
		{
		}

		/// <summary>
		/// <para>
		/// The Database table name corresponding to this object.
		/// </para>
		/// </summary>
		public override string TableName
		{
			// The base class builds its SQL against this name. It has to match the table that the
			// quoted column names in SelectFieldsForGroup, GetUpdateColumnsForGroup and
			// GetWhereClause belong to.
			get
			{
				// The name is returned bare, while column names elsewhere are wrapped in double
				// quotes.
				return "UPSShipments";
			}
		}

		/// <summary>
		/// <para>
		/// The column used for record revisions by this object.
		/// </para>
		/// </summary>
        public override string RevisionColumnNames
        {
			// Names the same column that GetWhereClause compares and that the base group's SET
			// clause raises with "?+1", so all three must stay in step.
			get
			{
				// A single column name is returned, even though the property name is plural.
				return "LastUpdateCounter";
			}
        }

		/// <summary>
		/// Create a new data handling object for use with this object.
		/// </summary>
		/// <returns>A new data handling object for use with this object. The caller 
		/// is responsible for destroying the returned object.</returns>
		public override EntityDHO CreateDHO()
		{
			// Each call returns a new, empty UPSShipmentDHO. Every override below casts the
			// EntityDHO it receives back to this type, so any DHO passed to them must come from
			// here or be of the same type.
			return new UPSShipmentDHO();
		}

		/// <summary>
		/// <para>
		/// Given a property, return the name of the column in the database
		/// table that is associated with the property.
		/// </para>
		/// </summary>
		/// <param name="value">The object property whose column name is to be returned</param>
		/// <returns>The column name associated with the given property</returns>
		/// <exception cref="InvalidCastException">Thrown if the property given belongs to another object</exception>
		public override string ColumnNameFromEnum(Enum value)
		{
			// Stays null unless a case below matches, so an unmapped property gives null instead
			// of an exception. This differs from AppendValueParameter, which throws for an unknown
			// property.
			String columnName = null;
			// The incoming Enum is cast straight to UPSShipmentProperty, so callers must pass
			// values of that enum; the cases below cover only those members.
			switch ((UPSShipmentProperty)value)
			{
				case UPSShipmentProperty.AmountPerPackage:
					columnName = UPSShipmentColumns.AmountPerPackage;
					break;
				case UPSShipmentProperty.BillToInvoice:
					columnName = UPSShipmentColumns.BillToInvoice;
					break;
				case UPSShipmentProperty.CashiersCheckOnly:
					columnName = UPSShipmentColumns.CashiersCheckOnly;
					break;
				// The close time is one property group on the DHO but four separate columns
				// (AM/PM, hour, minute, second), so each part has its own enum value and column.
				case UPSShipmentProperty.CloseTime_AMorPM:
					columnName = UPSShipmentColumns.Close_AMPM;
					break;
				case UPSShipmentProperty.CloseTime_Hours:
					columnName = UPSShipmentColumns.Close_Hour;
					break;
				case UPSShipmentProperty.CloseTime_Minutes:
					columnName = UPSShipmentColumns.Close_Minute;
					break;
				case UPSShipmentProperty.CloseTime_Seconds:
					columnName = UPSShipmentColumns.Close_Second;
					break;
				case UPSShipmentProperty.CODAmount:
					columnName = UPSShipmentColumns.CODAmount;
					break;
				case UPSShipmentProperty.ContactName:
					columnName = UPSShipmentColumns.ContactName;
					break;
				case UPSShipmentProperty.ContactPhone:
					columnName = UPSShipmentColumns.ContactPhone;
					break;
				case UPSShipmentProperty.DeliveryConfirmation:
					columnName = UPSShipmentColumns.DeliveryConfirmation;
					break;
				case UPSShipmentProperty.EmailOther:
					columnName = UPSShipmentColumns.EmailOther;
					break;
				case UPSShipmentProperty.EmailReceiver:
					columnName = UPSShipmentColumns.EmailReceiver;
					break;
				case UPSShipmentProperty.EmailShipper:
					columnName = UPSShipmentColumns.EmailShipper;
					break;
				// The GUID column is more than a lookup: GetWhereClause compares it on every
				// update, together with LastUpdateCounter.
				case UPSShipmentProperty.GUID:
					columnName = UPSShipmentColumns.GUID;
					break;
				case UPSShipmentProperty.HandlingCharge:
					columnName = UPSShipmentColumns.HandlingCharge;
					break;
				case UPSShipmentProperty.HasAmountPerPackage:
					columnName = UPSShipmentColumns.HasAmountPerPackage;
					break;
				case UPSShipmentProperty.HasHandlingCharge:
					columnName = UPSShipmentColumns.HasHandlingCharge;
					break;
				case UPSShipmentProperty.HasInvoiceLineTotal:
					columnName = UPSShipmentColumns.HasInvoiceLineTotal;
					break;
				case UPSShipmentProperty.InvoiceLineTotal:
					columnName = UPSShipmentColumns.InvoiceLineTotal;
					break;
				case UPSShipmentProperty.InvoiceNumber:
					columnName = UPSShipmentColumns.InvoiceNum;
					break;
				case UPSShipmentProperty.IsCOD:
					columnName = UPSShipmentColumns.IsCOD;
					break;
				case UPSShipmentProperty.NumberOfEmailAddrs:
					columnName = UPSShipmentColumns.NumberOfEmailAddrs;
					break;
				case UPSShipmentProperty.NumberOfPackages:
					columnName = UPSShipmentColumns.NumberOfPackages;
					break;
				case UPSShipmentProperty.PercentageOfTotal:
					columnName = UPSShipmentColumns.PercentageOfTotal;
					break;
				case UPSShipmentProperty.PickupDate:
					columnName = UPSShipmentColumns.PickupDate;
					break;
				case UPSShipmentProperty.PickupFloor:
					columnName = UPSShipmentColumns.PickupFloor;
					break;
				case UPSShipmentProperty.PickupRoom:
					columnName = UPSShipmentColumns.PickupRoom;
					break;
				case UPSShipmentProperty.PickupService:
					columnName = UPSShipmentColumns.PickupService;
					break;
				case UPSShipmentProperty.PostOrder:
					columnName = UPSShipmentColumns.PostOrder;
					break;
				case UPSShipmentProperty.ReadyByTime_AMorPM:
					columnName = UPSShipmentColumns.Ready_AMPM;
					break;
				case UPSShipmentProperty.ReadyByTime_Hours:
					columnName = UPSShipmentColumns.Ready_Hour;
					break;
				case UPSShipmentProperty.ReadyByTime_Minutes:
					columnName = UPSShipmentColumns.Ready_Minute;
					break;
				case UPSShipmentProperty.ReadyByTime_Seconds:
					columnName = UPSShipmentColumns.Ready_Second;
					break;
				case UPSShipmentProperty.RecordNumber:
					columnName = UPSShipmentColumns.ShipmentRecordNumber;
					break;
				case UPSShipmentProperty.ResidentialDelivery:
					columnName = UPSShipmentColumns.ResidentialDelivery;
					break;
				// The Revision property maps to LastUpdateCounter, the same column
				// RevisionColumnNames returns, so sorting or filtering by revision uses the
				// concurrency counter.
				case UPSShipmentProperty.Revision:
					columnName = UPSShipmentColumns.LastUpdateCounter;
					break;
				case UPSShipmentProperty.SaturdayDelivery:
					columnName = UPSShipmentColumns.SaturdayDelivery;
					break;
				case UPSShipmentProperty.SaturdayPickup:
					columnName = UPSShipmentColumns.SaturdayPickup;
					break;
				case UPSShipmentProperty.ServiceLevel:
					columnName = UPSShipmentColumns.ServiceLevel;
					break;
				case UPSShipmentProperty.ShipmentDate:
					columnName = UPSShipmentColumns.ShipmentDate;
					break;
				case UPSShipmentProperty.ShipmentDescription:
					columnName = UPSShipmentColumns.ShipmentDescription;
					break;
				case UPSShipmentProperty.ShipmentIDNum:
					columnName = UPSShipmentColumns.ShipmentIDNum;
					break;
				case UPSShipmentProperty.ShipmentNumber:
					columnName = UPSShipmentColumns.ShipmentNumber;
					break;
				case UPSShipmentProperty.ShipperAttnName:
					columnName = UPSShipmentColumns.ShipperAttnName;
					break;
				case UPSShipmentProperty.ShippingCharge:
					columnName = UPSShipmentColumns.ShippingCharge;
					break;
				// The ShipTo address parts each map to their own column here. The City case uses
				// the column constant as it is named, ShipToShipTo_City.
				case UPSShipmentProperty.ShipToAddress_Name:
					columnName = UPSShipmentColumns.ShipTo_Name;
					break;
				case UPSShipmentProperty.ShipToAddress_Address1:
					columnName = UPSShipmentColumns.ShipTo_Address1;
					break;
				case UPSShipmentProperty.ShipToAddress_Address2:
					columnName = UPSShipmentColumns.ShipTo_Address2;
					break;
				case UPSShipmentProperty.ShipToAddress_City:
					columnName = UPSShipmentColumns.ShipToShipTo_City;
					break;
				case UPSShipmentProperty.ShipToAddress_State:
					columnName = UPSShipmentColumns.ShipTo_State;
					break;
				case UPSShipmentProperty.ShipToAddress_Zip:
					columnName = UPSShipmentColumns.ShipTo_ZIP;
					break;
				case UPSShipmentProperty.ShipToAddress_Country:
					columnName = UPSShipmentColumns.Country;
					break;
				case UPSShipmentProperty.ShipToAttention:
					columnName = UPSShipmentColumns.ShipToPhoneNumber;
					break;
				case UPSShipmentProperty.ShipToEmail:
					columnName = UPSShipmentColumns.ShipToEmail;
					break;
				case UPSShipmentProperty.ShipToPhoneNumber:
					columnName = UPSShipmentColumns.ShipToPhoneNumber;
					break;
				case UPSShipmentProperty.ShipToRecipientType:
					columnName = UPSShipmentColumns.ShipToRecipientType;
					break;
				case UPSShipmentProperty.ShipToRecNum:
					columnName = UPSShipmentColumns.ShipToRecNum;
					break;
				case UPSShipmentProperty.Status:
					columnName = UPSShipmentColumns.ShipmentStatus;
					break;
				// Any UPSShipmentProperty value not listed above falls through to here and leaves
				// columnName null.
				default:
					break;
			}
			// Callers get either a column name or null, so they need to handle null for properties
			// that have no column.
			return columnName;
		}

		/// <summary>
		/// <para>
		/// Given a property name, return the name of the column in the database
		/// table that is associated with the object's property.
		/// </para>
		/// </summary>
		/// <param name="propertyName">The object property whose column name is to be returned</param>
		/// <returns>The column name associated with the given property</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			// As in ColumnNameFromEnum, null means no matching column. A null or unknown
			// propertyName reaches the default branch and returns null without throwing.
			String columnName = null;
			// Matching is by exact string equality against the UPSShipmentProperties constants, so
			// it is case-sensitive. The mapping table must be kept the same as the one in
			// ColumnNameFromEnum.
			switch (propertyName)
			{
				case UPSShipmentProperties.AmountPerPackage:
					columnName = UPSShipmentColumns.AmountPerPackage;
					break;
				case UPSShipmentProperties.BillToInvoice:
					columnName = UPSShipmentColumns.BillToInvoice;
					break;
				case UPSShipmentProperties.CashiersCheckOnly:
					columnName = UPSShipmentColumns.CashiersCheckOnly;
					break;
				case UPSShipmentProperties.CloseTime_AMorPM:
					columnName = UPSShipmentColumns.Close_AMPM;
					break;
				case UPSShipmentProperties.CloseTime_Hours:
					columnName = UPSShipmentColumns.Close_Hour;
					break;
				case UPSShipmentProperties.CloseTime_Minutes:
					columnName = UPSShipmentColumns.Close_Minute;
					break;
				case UPSShipmentProperties.CloseTime_Seconds:
					columnName = UPSShipmentColumns.Close_Second;
					break;
				case UPSShipmentProperties.CODAmount:
					columnName = UPSShipmentColumns.CODAmount;
					break;
				case UPSShipmentProperties.ContactName:
					columnName = UPSShipmentColumns.ContactName;
					break;
				case UPSShipmentProperties.ContactPhone:
					columnName = UPSShipmentColumns.ContactPhone;
					break;
				case UPSShipmentProperties.DeliveryConfirmation:
					columnName = UPSShipmentColumns.DeliveryConfirmation;
					break;
				case UPSShipmentProperties.EmailOther:
					columnName = UPSShipmentColumns.EmailOther;
					break;
				case UPSShipmentProperties.EmailReceiver:
					columnName = UPSShipmentColumns.EmailReceiver;
					break;
				case UPSShipmentProperties.EmailShipper:
					columnName = UPSShipmentColumns.EmailShipper;
					break;
				case UPSShipmentProperties.GUID:
					columnName = UPSShipmentColumns.GUID;
					break;
				case UPSShipmentProperties.HandlingCharge:
					columnName = UPSShipmentColumns.HandlingCharge;
					break;
				case UPSShipmentProperties.HasAmountPerPackage:
					columnName = UPSShipmentColumns.HasAmountPerPackage;
					break;
				case UPSShipmentProperties.HasHandlingCharge:
					columnName = UPSShipmentColumns.HasHandlingCharge;
					break;
				case UPSShipmentProperties.HasInvoiceLineTotal:
					columnName = UPSShipmentColumns.HasInvoiceLineTotal;
					break;
				case UPSShipmentProperties.InvoiceLineTotal:
					columnName = UPSShipmentColumns.InvoiceLineTotal;
					break;
				case UPSShipmentProperties.InvoiceNumber:
					columnName = UPSShipmentColumns.InvoiceNum;
					break;
				case UPSShipmentProperties.IsCOD:
					columnName = UPSShipmentColumns.IsCOD;
					break;
				case UPSShipmentProperties.NumberOfEmailAddrs:
					columnName = UPSShipmentColumns.NumberOfEmailAddrs;
					break;
				case UPSShipmentProperties.NumberOfPackages:
					columnName = UPSShipmentColumns.NumberOfPackages;
					break;
				case UPSShipmentProperties.PercentageOfTotal:
					columnName = UPSShipmentColumns.PercentageOfTotal;
					break;
				case UPSShipmentProperties.PickupDate:
					columnName = UPSShipmentColumns.PickupDate;
					break;
				case UPSShipmentProperties.PickupFloor:
					columnName = UPSShipmentColumns.PickupFloor;
					break;
				case UPSShipmentProperties.PickupRoom:
					columnName = UPSShipmentColumns.PickupRoom;
					break;
				case UPSShipmentProperties.PickupService:
					columnName = UPSShipmentColumns.PickupService;
					break;
				case UPSShipmentProperties.PostOrder:
					columnName = UPSShipmentColumns.PostOrder;
					break;
				case UPSShipmentProperties.ReadyByTime_AMorPM:
					columnName = UPSShipmentColumns.Ready_AMPM;
					break;
				case UPSShipmentProperties.ReadyByTime_Hours:
					columnName = UPSShipmentColumns.Ready_Hour;
					break;
				case UPSShipmentProperties.ReadyByTime_Minutes:
					columnName = UPSShipmentColumns.Ready_Minute;
					break;
				case UPSShipmentProperties.ReadyByTime_Seconds:
					columnName = UPSShipmentColumns.Ready_Second;
					break;
				case UPSShipmentProperties.RecordNumber:
					columnName = UPSShipmentColumns.ShipmentRecordNumber;
					break;
				case UPSShipmentProperties.ResidentialDelivery:
					columnName = UPSShipmentColumns.ResidentialDelivery;
					break;
				// "Revision" resolves to LastUpdateCounter, the same concurrency column used by
				// the enum-based lookup.
				case UPSShipmentProperties.Revision:
					columnName = UPSShipmentColumns.LastUpdateCounter;
					break;
				case UPSShipmentProperties.SaturdayDelivery:
					columnName = UPSShipmentColumns.SaturdayDelivery;
					break;
				case UPSShipmentProperties.SaturdayPickup:
					columnName = UPSShipmentColumns.SaturdayPickup;
					break;
				case UPSShipmentProperties.ServiceLevel:
					columnName = UPSShipmentColumns.ServiceLevel;
					break;
				case UPSShipmentProperties.ShipmentDate:
					columnName = UPSShipmentColumns.ShipmentDate;
					break;
				case UPSShipmentProperties.ShipmentDescription:
					columnName = UPSShipmentColumns.ShipmentDescription;
					break;
				case UPSShipmentProperties.ShipmentIDNum:
					columnName = UPSShipmentColumns.ShipmentIDNum;
					break;
				case UPSShipmentProperties.ShipmentNumber:
					columnName = UPSShipmentColumns.ShipmentNumber;
					break;
				case UPSShipmentProperties.ShipperAttnName:
					columnName = UPSShipmentColumns.ShipperAttnName;
					break;
				case UPSShipmentProperties.ShippingCharge:
					columnName = UPSShipmentColumns.ShippingCharge;
					break;
				case UPSShipmentProperties.ShipToAddress_Name:
					columnName = UPSShipmentColumns.ShipTo_Name;
					break;
				case UPSShipmentProperties.ShipToAddress_Address1:
					columnName = UPSShipmentColumns.ShipTo_Address1;
					break;
				case UPSShipmentProperties.ShipToAddress_Address2:
					columnName = UPSShipmentColumns.ShipTo_Address2;
					break;
				case UPSShipmentProperties.ShipToAddress_City:
					columnName = UPSShipmentColumns.ShipToShipTo_City;
					break;
				case UPSShipmentProperties.ShipToAddress_State:
					columnName = UPSShipmentColumns.ShipTo_State;
					break;
				case UPSShipmentProperties.ShipToAddress_Zip:
					columnName = UPSShipmentColumns.ShipTo_ZIP;
					break;
				case UPSShipmentProperties.ShipToAddress_Country:
					columnName = UPSShipmentColumns.Country;
					break;
				case UPSShipmentProperties.ShipToAttention:
					columnName = UPSShipmentColumns.ShipToPhoneNumber;
					break;
				case UPSShipmentProperties.ShipToEmail:
					columnName = UPSShipmentColumns.ShipToEmail;
					break;
				case UPSShipmentProperties.ShipToPhoneNumber:
					columnName = UPSShipmentColumns.ShipToPhoneNumber;
					break;
				case UPSShipmentProperties.ShipToRecipientType:
					columnName = UPSShipmentColumns.ShipToRecipientType;
					break;
				case UPSShipmentProperties.ShipToRecNum:
					columnName = UPSShipmentColumns.ShipToRecNum;
					break;
				case UPSShipmentProperties.Status:
					columnName = UPSShipmentColumns.ShipmentStatus;
					break;
				// Unlike AppendValueParameter, no exception is raised here: any string not in the
				// list simply produces null.
				default:
					break;
			}
			// The result for any property name equals what ColumnNameFromEnum returns for the
			// matching enum value, because the two switches list the same pairs.
			return columnName;
		}

		/// <summary>
		/// Add parameters to a command, taking the property from the sortOrder
		/// and the value from the DHO, returning the parameter added.
		/// </summary>
		/// <param name="command">Command to add parameters to</param>
		/// <param name="parameterName">Name of the parameter to add</param>
		/// <param name="sortOrder">Sort Order to get the property from</param>
		/// <param name="dho">DHO with the value to use</param>
		/// <returns>The parameter added, else default</returns>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			// The hard cast throws InvalidCastException if the framework passes a DHO of another
			// entity type. This happens before a parameter is created, so the command is left
			// unchanged.
			UPSShipmentDHO dataHandler = (UPSShipmentDHO)dho;
			// The parameter is created from the command's own provider, but it is only named and
			// added after the switch succeeds. An unknown property therefore throws without
			// leaving a half-built parameter on the command.
			IDbDataParameter param = command.CreateParameter();
			// The property comes from the sort order and the value comes from the DHO, so the
			// parameter carries this shipment's current value of the sorted-on field.
			switch ((UPSShipmentProperty)sortOrder.Property)
			{
                // Money and ratio fields are all sent as Decimal with precision 39 and scale 19,
                // the same settings the insert and update paths use for their decimal parameters.
                case UPSShipmentProperty.AmountPerPackage:
					param.Value = dataHandler.AmountPerPackage;
					param.DbType = DbType.Decimal;
					// Precision 39 means 39 significant digits, 19 of them after the decimal
					// point. That leaves 20 digits before the point.
					param.Precision = 39;
					param.Scale = 19;
                    break;

                // Flag fields are sent with DbType.Int32. This matches FillDHOFromReader, which
                // reads these columns as integers and treats any nonzero value as true.
                case UPSShipmentProperty.BillToInvoice:
					param.Value = dataHandler.BillToInvoice;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.CashiersCheckOnly:
					param.Value = dataHandler.CashiersCheckOnly;
					param.DbType = DbType.Int32;
                    break;

                // Each part of the close time is sent as Int16, the same type FillDHOFromReader
                // reads the four Close_ columns with.
                case UPSShipmentProperty.CloseTime_AMorPM:
					param.Value = dataHandler.CloseTime.AMorPM;
					param.DbType = DbType.Int16;
                    break;

                case UPSShipmentProperty.CloseTime_Hours:
					param.Value = dataHandler.CloseTime.Hours;
					param.DbType = DbType.Int16;
                    break;

                case UPSShipmentProperty.CloseTime_Minutes:
					param.Value = dataHandler.CloseTime.Minutes;
					param.DbType = DbType.Int16;
                    break;

                case UPSShipmentProperty.CloseTime_Seconds:
					param.Value = dataHandler.CloseTime.Seconds;
					param.DbType = DbType.Int16;
                    break;

                case UPSShipmentProperty.CODAmount:
					param.Value = dataHandler.CODAmount;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
                    break;

                case UPSShipmentProperty.ContactName:
					param.Value = dataHandler.ContactName;
					param.DbType = DbType.String;
					// String sizes set here cap the parameter length for each column. For example,
					// ContactName allows 35 characters and ContactPhone 20.
					param.Size = 35;
                    break;

                case UPSShipmentProperty.ContactPhone:
					param.Value = dataHandler.ContactPhone;
					param.DbType = DbType.String;
					param.Size = 20;
                    break;

                case UPSShipmentProperty.DeliveryConfirmation:
					param.Value = dataHandler.DeliveryConfirmation;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.EmailOther:
					param.Value = dataHandler.EmailOther;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.EmailReceiver:
					param.Value = dataHandler.EmailReceiver;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.EmailShipper:
					param.Value = dataHandler.EmailShipper;
					param.DbType = DbType.Int32;
                    break;

                // The GUID is converted to its 16-byte array form and sent as Binary. Size 16
                // matches the length Guid.ToByteArray always returns.
                case UPSShipmentProperty.GUID:
					param.Value = dataHandler.GUID.ToByteArray();
					param.DbType = DbType.Binary;
					param.Size = 16;
                    break;

                case UPSShipmentProperty.HandlingCharge:
					param.Value = dataHandler.HandlingCharge;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
                    break;

                case UPSShipmentProperty.HasAmountPerPackage:
					param.Value = dataHandler.HasAmountPerPackage;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.HasHandlingCharge:
					param.Value = dataHandler.HasHandlingCharge;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.HasInvoiceLineTotal:
					param.Value = dataHandler.HasInvoiceLineTotal;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.InvoiceLineTotal:
					param.Value = dataHandler.InvoiceLineTotal;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
                    break;

                case UPSShipmentProperty.InvoiceNumber:
					param.Value = dataHandler.InvoiceNumber;
					param.DbType = DbType.String;
					param.Size = 20;
                    break;

                case UPSShipmentProperty.IsCOD:
					param.Value = dataHandler.IsCOD;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.NumberOfEmailAddrs:
					param.Value = dataHandler.NumberOfEmailAddrs;
					param.DbType = DbType.Int32;
                    break;

                // NumberOfPackages is sent as UInt32. The reader uses GetUInt32 for this column
                // and the insert path uses the same DbType.
                case UPSShipmentProperty.NumberOfPackages:
					param.Value = dataHandler.NumberOfPackages;
					param.DbType = DbType.UInt32;
                    break;

                case UPSShipmentProperty.PercentageOfTotal:
					param.Value = dataHandler.PercentageOfTotal;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
                    break;

                // Dates use DbType.Date, the same type the insert and update paths use for
                // PickupDate and ShipmentDate.
                case UPSShipmentProperty.PickupDate:
					param.Value = dataHandler.PickupDate;
					param.DbType = DbType.Date;
                    break;

                case UPSShipmentProperty.PickupFloor:
					param.Value = dataHandler.PickupFloor;
					param.DbType = DbType.String;
					param.Size = 3;
                    break;

                case UPSShipmentProperty.PickupRoom:
					param.Value = dataHandler.PickupRoom;
					param.DbType = DbType.String;
					param.Size = 8;
                    break;

                case UPSShipmentProperty.PickupService:
					param.Value = dataHandler.PickupService;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.PostOrder:
					param.Value = dataHandler.PostOrder;
					param.DbType = DbType.UInt32;
                    break;

                case UPSShipmentProperty.ReadyByTime_AMorPM:
					param.Value = dataHandler.ReadyByTime.AMorPM;
					param.DbType = DbType.Int16;
                    break;

                case UPSShipmentProperty.ReadyByTime_Hours:
					param.Value = dataHandler.ReadyByTime.Hours;
					param.DbType = DbType.Int16;
                    break;

                case UPSShipmentProperty.ReadyByTime_Minutes:
					param.Value = dataHandler.ReadyByTime.Minutes;
					param.DbType = DbType.Int16;
                    break;

                case UPSShipmentProperty.ReadyByTime_Seconds:
					param.Value = dataHandler.ReadyByTime.Seconds;
					param.DbType = DbType.Int16;
                    break;

                case UPSShipmentProperty.RecordNumber:
					param.Value = dataHandler.RecordNumber;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.ResidentialDelivery:
					param.Value = dataHandler.ResidentialDelivery;
					param.DbType = DbType.Int32;
                    break;

                // Revision is sent as UInt32, matching the unsigned counter that FillDHOFromReader
                // stores in MyRevision.RevisionNumber.
                case UPSShipmentProperty.Revision:
					param.Value = dataHandler.Revision;
					param.DbType = DbType.UInt32;
                    break;

                case UPSShipmentProperty.SaturdayDelivery:
					param.Value = dataHandler.SaturdayDelivery;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.SaturdayPickup:
					param.Value = dataHandler.SaturdayPickup;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.ServiceLevel:
					param.Value = dataHandler.ServiceLevel;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.ShipmentDate:
					param.Value = dataHandler.ShipmentDate;
					param.DbType = DbType.Date;
                    break;

                case UPSShipmentProperty.ShipmentDescription:
					param.Value = dataHandler.ShipmentDescription;
					param.DbType = DbType.String;
					param.Size = 35;
                    break;

                case UPSShipmentProperty.ShipmentIDNum:
					param.Value = dataHandler.ShipmentIDNum;
					param.DbType = DbType.String;
					param.Size = 18;
                    break;

                case UPSShipmentProperty.ShipmentNumber:
					param.Value = dataHandler.ShipmentNumber;
					param.DbType = DbType.String;
					param.Size = 20;
                    break;

                case UPSShipmentProperty.ShipperAttnName:
					param.Value = dataHandler.ShipperAttnName;
					param.DbType = DbType.String;
					param.Size = 34;
                    break;

                case UPSShipmentProperty.ShippingCharge:
					param.Value = dataHandler.ShippingCharge;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
                    break;

                // The address values come from the nested ShipToAddress object, with sizes from 2
                // (State) up to 39 (Name).
                case UPSShipmentProperty.ShipToAddress_Name:
					param.Value = dataHandler.ShipToAddress.Name;
					param.DbType = DbType.String;
					param.Size = 39;
                    break;

                case UPSShipmentProperty.ShipToAddress_Address1:
					param.Value = dataHandler.ShipToAddress.Address1;
					param.DbType = DbType.String;
					param.Size = 30;
                    break;

                case UPSShipmentProperty.ShipToAddress_Address2:
					param.Value = dataHandler.ShipToAddress.Address2;
					param.DbType = DbType.String;
					param.Size = 30;
                    break;

                case UPSShipmentProperty.ShipToAddress_City:
					param.Value = dataHandler.ShipToAddress.City;
					param.DbType = DbType.String;
					param.Size = 20;
                    break;

                case UPSShipmentProperty.ShipToAddress_State:
					param.Value = dataHandler.ShipToAddress.State;
					param.DbType = DbType.String;
					param.Size = 2;
                    break;

                case UPSShipmentProperty.ShipToAddress_Zip:
					param.Value = dataHandler.ShipToAddress.Zip;
					param.DbType = DbType.String;
					param.Size = 12;
                    break;

                case UPSShipmentProperty.ShipToAddress_Country:
					param.Value = dataHandler.ShipToAddress.Country;
					param.DbType = DbType.String;
					param.Size = 15;
                    break;

                case UPSShipmentProperty.ShipToAttention:
					param.Value = dataHandler.ShipToAttention;
					param.DbType = DbType.String;
					param.Size = 20;
                    break;

                case UPSShipmentProperty.ShipToEmail:
					param.Value = dataHandler.ShipToEmail;
					param.DbType = DbType.String;
					param.Size = 50;
                    break;

                case UPSShipmentProperty.ShipToPhoneNumber:
					param.Value = dataHandler.ShipToPhoneNumber;
					param.DbType = DbType.String;
					param.Size = 20;
                    break;

                case UPSShipmentProperty.ShipToRecipientType:
					param.Value = dataHandler.ShipToRecipientType;
					param.DbType = DbType.Int32;
                    break;

                case UPSShipmentProperty.ShipToRecNum:
					param.Value = dataHandler.ShipToRecNum;
					param.DbType = DbType.UInt32;
                    break;

                case UPSShipmentProperty.Status:
					param.Value = dataHandler.Status;
					param.DbType = DbType.Int32;
					break;

				// Any property not handled above, including ones that ColumnNameFromEnum maps,
				// ends up here and throws. Every sortable property therefore needs its own case.
				default:
					throw new InvalidCastException("Unknown property given.");
			}
			// The name is set only after the switch, so the same code serves every case. Callers
			// choose the name, which lets them add several sort parameters to one command.
			param.ParameterName = parameterName;
			command.Parameters.Add(param);
			// The added parameter is returned so the caller can adjust it further; on success it
			// is never null.
			return param;
		}

		/// <summary>
		/// Get the Column Names that form the unique Look Up Key.
		/// </summary>
		/// <param name="key">Source Key</param>
		/// <returns>Ordered array of Column Names.</returns>
		/// <exception cref="ArgumentException">Thrown if the key type is unknown.</exception>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
		    // Stays null only briefly: each branch below either sets it or throws.
		    string[] keyNames = null;
            // Only integer keys are accepted. They identify a shipment by its record number, which
            // is the value PostExecuteCommand writes back after an insert.
            if (key is KeyInfo<int>)
            {
                // The lookup key is one column, so the returned array always has exactly one
                // element.
                keyNames = new[] { UPSShipmentColumns.ShipmentRecordNumber };
            }
            else
            {
                // The error is logged before the exception is thrown, so a bad key type leaves a
                // trace even if a caller catches the ArgumentException.
                Log.Error(LogFile.LogCategory.System, "Bad key type given for UPSShipment");
                throw new ArgumentException("Unknown key type", "key");
            }

            // The ordered array holds a single name; callers that line key values up by index only
            // need index 0.
            return
                keyNames;
		}

		/// <summary>
		/// Post processes an execute command for new and update commands.
		/// </summary>
		/// <param name="operation">Data base operation being performed.</param>
		/// <param name="dho">DHO being worked with.</param>
		/// <param name="groupNumber">Column group number being worked with.</param>
		/// <param name="dbOperation">DBOperation this occurred in, if any.</param>
		/// <param name="command">Command Used.</param>
        protected override void PostExecuteCommand(EntityDLO.DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			// The base post-processing runs first, so the record number below is set after
			// whatever the base class does with the finished command.
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

			// Only inserts need extra work here, because the database creates the record number.
			// Updates and all other operations fall through to the default branch with nothing
			// further to do.
			switch (operation)
			{
				// The identity value is pulled from the command's output parameter after the
				// insert has run.
				case DbOperationType.Insert:
					{
						// Set the identity properties
						UPSShipmentDHO dataObj = (UPSShipmentDHO)dho;

						// The record number is set only once, for the base group, and only while
						// the DHO is still marked as added. Running the same command for group 1
						// or for a DHO already saved does not overwrite it.
						if (groupNumber == BaseGroup && dataObj.IsAdded)
						{
							// Set shipment record number
							IDbDataParameter param = command.Parameters[0] as IDbDataParameter;
							// The as-cast yields null when the first parameter is not an
							// IDbDataParameter. In that case the record number is left as it was
							// instead of throwing.
							if (param != null)
							{
                                // This reads command.Parameters[0], the first parameter on the
                                // command. That holds the :ShipmentRecordNumber output only if the
                                // base insert method added no parameter before it. Convert.ToInt32
                                // turns the provider's boxed value into the int RecordNumber uses.
                                dataObj.RecordNumber = Convert.ToInt32(param.Value);
							}
						}
					}
					break;

				// Other operation types need no changes after execution in this class.
				default:
					break;
			}
		}

		/// <summary>
		/// Fill a DHO with values from a data reader.
		/// </summary>
		/// <param name="groupNumber">The column group number from the data set 
		/// being processed.</param>
		/// <param name="record">The data record containing the row to be
		/// filled into the DHO</param>
		/// <param name="baseDHO">The DHO to be filled</param>
		/// <param name="currentColumn">The current column being processed by the 
		/// base method that this method is overriding.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base class reads its own columns first and advances currentColumn past them, so
			// the reads below start at this class's first column.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			// The cast ties this override to UPSShipmentDHO; any other DHO type throws
			// InvalidCastException before any column is read.
			UPSShipmentDHO dataHandler = (UPSShipmentDHO)baseDHO;

			// The group number decides which column layout the row holds. It must match the group
			// that was passed to SelectFieldsForGroup when the query was built.
			switch (groupNumber)
			{
				// Reads the 57 base columns in exactly the order SelectFieldsForGroup lists them.
				// currentColumn++ moves one column per read, so adding, removing or reordering a
				// column in one place without the other shifts every later value.
				case BaseGroup:
                    // This group should include columns: "AmountPerPackage", "BillToInvoice", "CashiersCheckOnly", "Close_Hour", "Close_Minute", "Close_Second", "Close_AMPM", "CODAmount", "ContactName", "ContactPhone", "DeliveryConfirmation", "EmailOther", "EmailReceiver", "EmailShipper", "GUID", "HandlingCharge", "HasAmountPerPackage", "HasHandlingCharge", "HasInvoiceLineTotal", "InvoiceLineTotal", "InvoiceNum", "IsCOD", "NumberOfEmailAddrs", "NumberOfPackages", "OtherEmailAddress1", "OtherEmailAddress2", "OtherEmailAddress3", "OtherEmailAddress4", "OtherEmailAddress5", "PercentageOfTotal", "PickupDate", "PickupFloor", "PickupRoom", "PickupService", "PostOrder", "Ready_Hour", "Ready_Minute", "Ready_Second", "Ready_AMPM", "ShipmentRecordNumber", "ResidentialDelivery", "LastUpdateCounter", "SaturdayDelivery", "SaturdayPickup", "ServiceLevel", "ShipmentDate", "ShipmentDescription", "ShipmentIDNum", "ShipmentNumber", "ShipperAttnName", "ShippingCharge", "ShipToPhoneNumber", "ShipToEmail", "ShipToPhoneNumber", "ShipToRecipientType", "ShipToRecNum", "ShipmentStatus"
					dataHandler.AmountPerPackage = GetNullableDecimal(record, currentColumn++);
                    // Flags are stored as integers. Any nonzero value reads as true, so 1, -1 and
                    // 2 all become true, and only 0 becomes false.
                    dataHandler.BillToInvoice = 0 != GetInt32(record, currentColumn++);
                    dataHandler.CashiersCheckOnly = 0 != GetInt32(record, currentColumn++);
                    // Time parts are stored as signed 16-bit values and cast to UInt16. In an
                    // unchecked context a stored -1 would become 65535, while 0 to 32767 pass
                    // through unchanged.
                    dataHandler.CloseTime.Hours = (UInt16)GetInt16(record, currentColumn++);
                    dataHandler.CloseTime.Minutes = (UInt16)GetInt16(record, currentColumn++);
                    dataHandler.CloseTime.Seconds = (UInt16)GetInt16(record, currentColumn++);
                    // The AM/PM column is cast directly to AMorPMType. An integer with no matching
                    // enum member is kept as that raw value rather than rejected.
                    dataHandler.CloseTime.AMorPM = (AMorPMType)GetInt16(record, currentColumn++);
                    dataHandler.CODAmount = GetDecimal(record, currentColumn++);
                    dataHandler.ContactName = GetString(record, currentColumn++);
                    dataHandler.ContactPhone = GetString(record, currentColumn++);
                    // Enum-typed fields such as DeliveryConfirmation are read as Int32 and cast.
                    // The insert and update paths cast them back to Int32, so values round-trip.
                    dataHandler.DeliveryConfirmation = (DeliveryConfirmationType)GetInt32(record, currentColumn++);
                    dataHandler.EmailOther = 0 != GetInt32(record, currentColumn++);
                    dataHandler.EmailReceiver = 0 != GetInt32(record, currentColumn++);
                    dataHandler.EmailShipper = 0 != GetInt32(record, currentColumn++);
                    // GUID is read with GetGuid here. AppendValueParameter sends the same field as
                    // a 16-byte binary array.
                    dataHandler.GUID = GetGuid(record, currentColumn++);
                    dataHandler.HandlingCharge = GetDecimal(record, currentColumn++);
                    dataHandler.HasAmountPerPackage = 0 != GetInt32(record, currentColumn++);
                    dataHandler.HasHandlingCharge = 0 != GetInt32(record, currentColumn++);
                    dataHandler.HasInvoiceLineTotal = 0 != GetInt32(record, currentColumn++);
                    dataHandler.InvoiceLineTotal = GetNullableDecimal(record, currentColumn++);
                    dataHandler.InvoiceNumber = GetString(record, currentColumn++);
                    dataHandler.IsCOD = 0 != GetInt32(record, currentColumn++);
                    // The count is stored signed but kept unsigned on the DHO. In an unchecked
                    // context a stored -1 would read as 4294967295.
                    dataHandler.NumberOfEmailAddrs = (UInt32)GetInt32(record, currentColumn++);
                    // NumberOfPackages is read as UInt32 and is not checked against the 50 package
                    // slots filled in group 1.
                    dataHandler.NumberOfPackages = GetUInt32(record, currentColumn++);
					int onum;
                    // Five address columns, OtherEmailAddress1 to OtherEmailAddress5, fill array
                    // slots 0 to 4. The array must therefore hold at least five entries, or an
                    // IndexOutOfRangeException stops the read part way.
                    for (onum = 0; onum < 5; ++onum)
                    {
                        // Each address takes one column, so the loop moves currentColumn forward
                        // by five in all.
                        dataHandler.OtherEmailAddresses[onum] = GetString(record, currentColumn++);
                    }
                    dataHandler.PercentageOfTotal = GetNullableDecimal(record, currentColumn++);
                    dataHandler.PickupDate = GetDateTime(record, currentColumn++);
                    dataHandler.PickupFloor = GetString(record, currentColumn++);
                    dataHandler.PickupRoom = GetString(record, currentColumn++);
                    dataHandler.PickupService = 0 != GetInt32(record, currentColumn++);
                    dataHandler.PostOrder = GetUInt32(record, currentColumn++);
                    dataHandler.ReadyByTime.Hours = (UInt16)GetInt16(record, currentColumn++);
                    dataHandler.ReadyByTime.Minutes = (UInt16)GetInt16(record, currentColumn++);
                    dataHandler.ReadyByTime.Seconds = (UInt16)GetInt16(record, currentColumn++);
                    dataHandler.ReadyByTime.AMorPM = (AMorPMType)GetInt16(record, currentColumn++);
                    // RecordNumber is the same column LookupKeyColumnNames uses as the key, and
                    // PostExecuteCommand fills it after an insert.
                    dataHandler.RecordNumber = GetInt32(record, currentColumn++);
                    dataHandler.ResidentialDelivery = 0 != GetInt32(record, currentColumn++);
                    // The counter goes straight into MyRevision.RevisionNumber, which is the value
                    // later placed in the update's WHERE and SET parameters for the concurrency
                    // check.
                    dataHandler.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                    dataHandler.SaturdayDelivery = 0 != GetInt32(record, currentColumn++);
                    dataHandler.SaturdayPickup = 0 != GetInt32(record, currentColumn++);
                    dataHandler.ServiceLevel = (ServiceLevelType)GetInt32(record, currentColumn++);
                    dataHandler.ShipmentDate = GetDateTime(record, currentColumn++);
                    dataHandler.ShipmentDescription = GetString(record, currentColumn++);
                    dataHandler.ShipmentIDNum = GetString(record, currentColumn++);
                    dataHandler.ShipmentNumber = GetString(record, currentColumn++);
                    dataHandler.ShipperAttnName = GetString(record, currentColumn++);
                    dataHandler.ShippingCharge = GetDecimal(record, currentColumn++);
                    dataHandler.ShipToAttention = GetString(record, currentColumn++);
                    dataHandler.ShipToEmail = GetString(record, currentColumn++);
                    dataHandler.ShipToPhoneNumber = GetString(record, currentColumn++);
                    dataHandler.ShipToRecipientType = (RecipientType)GetInt32(record, currentColumn++);
                    // The stored value is unsigned but the DHO keeps an Int32. Values above
                    // 2147483647 wrap negative in an unchecked context, and the (UInt32) cast in
                    // the insert and update paths turns them back, so the stored value survives a
                    // round trip.
                    dataHandler.ShipToRecNum = (Int32)GetUInt32(record, currentColumn++);
                    dataHandler.Status = (ShipmentStatusType)GetInt32(record, currentColumn++);
					// Set after every assignment above, so the freshly loaded values leave the
					// object counted as unchanged and not as pending edits. Group 1 reads do not
					// set it.
					dataHandler.IsUnchanged = true;
					break;

				// Reads the 450 package columns. The order within each package and across packages
				// must match both the SELECT list for group 1 and the SET list in
				// GetUpdateColumnsForGroup.
				case ExtendedGroup1:
                    // This group should include columns: "Pkg1_CaseNum", "Pkg1_Type", "Pkg1_Wght", "Pkg1_Hght", "Pkg1_Wdth", "Pkg1_Lngth", "Pkg1_Value", "Pkg1_HasHandling", "Pkg1_TrackNum", "Pkg2_CaseNum", "Pkg2_Type", "Pkg2_Wght", "Pkg2_Hght", "Pkg2_Wdth", "Pkg2_Lngth", "Pkg2_Value", "Pkg2_HasHandling", "Pkg2_TrackNum", "Pkg3_CaseNum", "Pkg3_Type", "Pkg3_Wght", "Pkg3_Hght", "Pkg3_Wdth", "Pkg3_Lngth", "Pkg3_Value", "Pkg3_HasHandling", "Pkg3_TrackNum", "Pkg4_CaseNum", "Pkg4_Type", "Pkg4_Wght", "Pkg4_Hght", "Pkg4_Wdth", "Pkg4_Lngth", "Pkg4_Value", "Pkg4_HasHandling", "Pkg4_TrackNum", "Pkg5_CaseNum", "Pkg5_Type", "Pkg5_Wght", "Pkg5_Hght", "Pkg5_Wdth", "Pkg5_Lngth", "Pkg5_Value", "Pkg5_HasHandling", "Pkg5_TrackNum", "Pkg6_CaseNum", "Pkg6_Type", "Pkg6_Wght", "Pkg6_Hght", "Pkg6_Wdth", "Pkg6_Lngth", "Pkg6_Value", "Pkg6_HasHandling", "Pkg6_TrackNum", "Pkg7_CaseNum", "Pkg7_Type", "Pkg7_Wght", "Pkg7_Hght", "Pkg7_Wdth", "Pkg7_Lngth", "Pkg7_Value", "Pkg7_HasHandling", "Pkg7_TrackNum", "Pkg8_CaseNum", "Pkg8_Type", "Pkg8_Wght", "Pkg8_Hght", "Pkg8_Wdth", "Pkg8_Lngth", "Pkg8_Value", "Pkg8_HasHandling", "Pkg8_TrackNum", "Pkg9_CaseNum", "Pkg9_Type", "Pkg9_Wght", "Pkg9_Hght", "Pkg9_Wdth", "Pkg9_Lngth", "Pkg9_Value", "Pkg9_HasHandling", "Pkg9_TrackNum", "Pkg10_CaseNum", "Pkg10_Type", "Pkg10_Wght", "Pkg10_Hght", "Pkg10_Wdth", "Pkg10_Lngth", "Pkg10_Value", "Pkg10_HasHandling", "Pkg10_TrackNum", "Pkg11_CaseNum", "Pkg11_Type", "Pkg11_Wght", "Pkg11_Hght", "Pkg11_Wdth", "Pkg11_Lngth", "Pkg11_Value", "Pkg11_HasHandling", "Pkg11_TrackNum", "Pkg12_CaseNum", "Pkg12_Type", "Pkg12_Wght", "Pkg12_Hght", "Pkg12_Wdth", "Pkg12_Lngth", "Pkg12_Value", "Pkg12_HasHandling", "Pkg12_TrackNum", "Pkg13_CaseNum", "Pkg13_Type", "Pkg13_Wght", "Pkg13_Hght", "Pkg13_Wdth", "Pkg13_Lngth", "Pkg13_Value", "Pkg13_HasHandling", "Pkg13_TrackNum", "Pkg14_CaseNum", "Pkg14_Type", "Pkg14_Wght", "Pkg14_Hght", "Pkg14_Wdth", "Pkg14_Lngth", "Pkg14_Value", "Pkg14_HasHandling", "Pkg14_TrackNum", "Pkg15_CaseNum", "Pkg15_Type", "Pkg15_Wght", "Pkg15_Hght", "Pkg15_Wdth", "Pkg15_Lngth", "Pkg15_Value", "Pkg15_HasHandling", "Pkg15_TrackNum", "Pkg16_CaseNum", "Pkg16_Type", "Pkg16_Wght", "Pkg16_Hght", "Pkg16_Wdth", "Pkg16_Lngth", "Pkg16_Value", "Pkg16_HasHandling", "Pkg16_TrackNum", "Pkg17_CaseNum", "Pkg17_Type", "Pkg17_Wght", "Pkg17_Hght", "Pkg17_Wdth", "Pkg17_Lngth", "Pkg17_Value", "Pkg17_HasHandling", "Pkg17_TrackNum", "Pkg18_CaseNum", "Pkg18_Type", "Pkg18_Wght", "Pkg18_Hght", "Pkg18_Wdth", "Pkg18_Lngth", "Pkg18_Value", "Pkg18_HasHandling", "Pkg18_TrackNum", "Pkg19_CaseNum", "Pkg19_Type", "Pkg19_Wght", "Pkg19_Hght", "Pkg19_Wdth", "Pkg19_Lngth", "Pkg19_Value", "Pkg19_HasHandling", "Pkg19_TrackNum", "Pkg20_CaseNum", "Pkg20_Type", "Pkg20_Wght", "Pkg20_Hght", "Pkg20_Wdth", "Pkg20_Lngth", "Pkg20_Value", "Pkg20_HasHandling", "Pkg20_TrackNum", "Pkg21_CaseNum", "Pkg21_Type", "Pkg21_Wght", "Pkg21_Hght", "Pkg21_Wdth", "Pkg21_Lngth", "Pkg21_Value", "Pkg21_HasHandling", "Pkg21_TrackNum", "Pkg22_CaseNum", "Pkg22_Type", "Pkg22_Wght", "Pkg22_Hght", "Pkg22_Wdth", "Pkg22_Lngth", "Pkg22_Value", "Pkg22_HasHandling", "Pkg22_TrackNum", "Pkg23_CaseNum", "Pkg23_Type", "Pkg23_Wght", "Pkg23_Hght", "Pkg23_Wdth", "Pkg23_Lngth", "Pkg23_Value", "Pkg23_HasHandling", "Pkg23_TrackNum", "Pkg24_CaseNum", "Pkg24_Type", "Pkg24_Wght", "Pkg24_Hght", "Pkg24_Wdth", "Pkg24_Lngth", "Pkg24_Value", "Pkg24_HasHandling", "Pkg24_TrackNum", "Pkg25_CaseNum", "Pkg25_Type", "Pkg25_Wght", "Pkg25_Hght", "Pkg25_Wdth", "Pkg25_Lngth", "Pkg25_Value", "Pkg25_HasHandling", "Pkg25_TrackNum", "Pkg26_CaseNum", "Pkg26_Type", "Pkg26_Wght", "Pkg26_Hght", "Pkg26_Wdth", "Pkg26_Lngth", "Pkg26_Value", "Pkg26_HasHandling", "Pkg26_TrackNum", "Pkg27_CaseNum", "Pkg27_Type", "Pkg27_Wght", "Pkg27_Hght", "Pkg27_Wdth", "Pkg27_Lngth", "Pkg27_Value", "Pkg27_HasHandling", "Pkg27_TrackNum", "Pkg28_CaseNum", "Pkg28_Type", "Pkg28_Wght", "Pkg28_Hght", "Pkg28_Wdth", "Pkg28_Lngth", "Pkg28_Value", "Pkg28_HasHandling", "Pkg28_TrackNum", "Pkg29_CaseNum", "Pkg29_Type", "Pkg29_Wght", "Pkg29_Hght", "Pkg29_Wdth", "Pkg29_Lngth", "Pkg29_Value", "Pkg29_HasHandling", "Pkg29_TrackNum", "Pkg30_CaseNum", "Pkg30_Type", "Pkg30_Wght", "Pkg30_Hght", "Pkg30_Wdth", "Pkg30_Lngth", "Pkg30_Value", "Pkg30_HasHandling", "Pkg30_TrackNum", "Pkg31_CaseNum", "Pkg31_Type", "Pkg31_Wght", "Pkg31_Hght", "Pkg31_Wdth", "Pkg31_Lngth", "Pkg31_Value", "Pkg31_HasHandling", "Pkg31_TrackNum", "Pkg32_CaseNum", "Pkg32_Type", "Pkg32_Wght", "Pkg32_Hght", "Pkg32_Wdth", "Pkg32_Lngth", "Pkg32_Value", "Pkg32_HasHandling", "Pkg32_TrackNum", "Pkg33_CaseNum", "Pkg33_Type", "Pkg33_Wght", "Pkg33_Hght", "Pkg33_Wdth", "Pkg33_Lngth", "Pkg33_Value", "Pkg33_HasHandling", "Pkg33_TrackNum", "Pkg34_CaseNum", "Pkg34_Type", "Pkg34_Wght", "Pkg34_Hght", "Pkg34_Wdth", "Pkg34_Lngth", "Pkg34_Value", "Pkg34_HasHandling", "Pkg34_TrackNum", "Pkg35_CaseNum", "Pkg35_Type", "Pkg35_Wght", "Pkg35_Hght", "Pkg35_Wdth", "Pkg35_Lngth", "Pkg35_Value", "Pkg35_HasHandling", "Pkg35_TrackNum", "Pkg36_CaseNum", "Pkg36_Type", "Pkg36_Wght", "Pkg36_Hght", "Pkg36_Wdth", "Pkg36_Lngth", "Pkg36_Value", "Pkg36_HasHandling", "Pkg36_TrackNum", "Pkg37_CaseNum", "Pkg37_Type", "Pkg37_Wght", "Pkg37_Hght", "Pkg37_Wdth", "Pkg37_Lngth", "Pkg37_Value", "Pkg37_HasHandling", "Pkg37_TrackNum", "Pkg38_CaseNum", "Pkg38_Type", "Pkg38_Wght", "Pkg38_Hght", "Pkg38_Wdth", "Pkg38_Lngth", "Pkg38_Value", "Pkg38_HasHandling", "Pkg38_TrackNum", "Pkg39_CaseNum", "Pkg39_Type", "Pkg39_Wght", "Pkg39_Hght", "Pkg39_Wdth", "Pkg39_Lngth", "Pkg39_Value", "Pkg39_HasHandling", "Pkg39_TrackNum", "Pkg40_CaseNum", "Pkg40_Type", "Pkg40_Wght", "Pkg40_Hght", "Pkg40_Wdth", "Pkg40_Lngth", "Pkg40_Value", "Pkg40_HasHandling", "Pkg40_TrackNum", "Pkg41_CaseNum", "Pkg41_Type", "Pkg41_Wght", "Pkg41_Hght", "Pkg41_Wdth", "Pkg41_Lngth", "Pkg41_Value", "Pkg41_HasHandling", "Pkg41_TrackNum", "Pkg42_CaseNum", "Pkg42_Type", "Pkg42_Wght", "Pkg42_Hght", "Pkg42_Wdth", "Pkg42_Lngth", "Pkg42_Value", "Pkg42_HasHandling", "Pkg42_TrackNum", "Pkg43_CaseNum", "Pkg43_Type", "Pkg43_Wght", "Pkg43_Hght", "Pkg43_Wdth", "Pkg43_Lngth", "Pkg43_Value", "Pkg43_HasHandling", "Pkg43_TrackNum", "Pkg44_CaseNum", "Pkg44_Type", "Pkg44_Wght", "Pkg44_Hght", "Pkg44_Wdth", "Pkg44_Lngth", "Pkg44_Value", "Pkg44_HasHandling", "Pkg44_TrackNum", "Pkg45_CaseNum", "Pkg45_Type", "Pkg45_Wght", "Pkg45_Hght", "Pkg45_Wdth", "Pkg45_Lngth", "Pkg45_Value", "Pkg45_HasHandling", "Pkg45_TrackNum", "Pkg46_CaseNum", "Pkg46_Type", "Pkg46_Wght", "Pkg46_Hght", "Pkg46_Wdth", "Pkg46_Lngth", "Pkg46_Value", "Pkg46_HasHandling", "Pkg46_TrackNum", "Pkg47_CaseNum", "Pkg47_Type", "Pkg47_Wght", "Pkg47_Hght", "Pkg47_Wdth", "Pkg47_Lngth", "Pkg47_Value", "Pkg47_HasHandling", "Pkg47_TrackNum", "Pkg48_CaseNum", "Pkg48_Type", "Pkg48_Wght", "Pkg48_Hght", "Pkg48_Wdth", "Pkg48_Lngth", "Pkg48_Value", "Pkg48_HasHandling", "Pkg48_TrackNum", "Pkg49_CaseNum", "Pkg49_Type", "Pkg49_Wght", "Pkg49_Hght", "Pkg49_Wdth", "Pkg49_Lngth", "Pkg49_Value", "Pkg49_HasHandling", "Pkg49_TrackNum", "Pkg50_CaseNum", "Pkg50_Type", "Pkg50_Wght", "Pkg50_Hght", "Pkg50_Wdth", "Pkg50_Lngth", "Pkg50_Value", "Pkg50_HasHandling", "Pkg50_TrackNum"
					int pnum;
                    // Package slots 0 to 49 hold columns Pkg1 to Pkg50. All 50 are read whatever
                    // NumberOfPackages says, so the Packages array must have at least 50 entries.
                    for (pnum = 0; pnum < 50; ++pnum)
					{
                        // The case number column is read as UInt16 and narrowed to Int16. In an
                        // unchecked context a stored 40000 becomes -25536, and the update path's
                        // (UInt16) cast turns it back into 40000.
                        dataHandler.Packages[pnum].CaseNumber = (Int16)GetUInt16(record, currentColumn++);
                        // The package type is read as UInt32 and cast to PackageType; the update
                        // path casts it back to UInt32.
                        dataHandler.Packages[pnum].Package = (PackageType)GetUInt32(record, currentColumn++);
                        dataHandler.Packages[pnum].Weight = GetDecimal(record, currentColumn++);
                        dataHandler.Packages[pnum].Height = GetDecimal(record, currentColumn++);
                        dataHandler.Packages[pnum].Width = GetDecimal(record, currentColumn++);
                        dataHandler.Packages[pnum].Length = GetDecimal(record, currentColumn++);
                        dataHandler.Packages[pnum].InsuredValue = GetDecimal(record, currentColumn++);
                        // Handling uses a byte-based boolean reader. This column is a byte in the
                        // update path too (DbType.Byte), unlike the Int32 flags in the base group.
                        dataHandler.Packages[pnum].HasAdditionalHandling = GetBooleanByte(record, currentColumn++);
                        dataHandler.Packages[pnum].TrackingNumber = GetString(record, currentColumn++);
					}
					break;

				default:
					// Only groups 0 and 1 exist. Any other number fails here, so a caller cannot
					// read a partial row with an unknown layout.
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Get the SELECT sub-clause fields for a group defined by the object's DLO.
		/// </summary>
		/// <param name="groupNumber">Group of fields to get.</param>
		/// <returns>SELECT sub-clause fields to use for the given group.</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
        {
            // The base class may contribute its own columns first. They come before this class's
            // columns, which is why FillDHOFromReader calls its base method before reading.
            string fields = base.SelectFieldsForGroup(groupNumber);
            
            // The separator is added only when the base returned something, so the list never
            // starts with a comma. For example, "A" becomes "A, " before the group's columns are
            // appended, while an empty base result stays empty.
            if(!string.IsNullOrEmpty(fields))
            {
                fields += ", "; 
            }

            // Each group adds one fixed list of quoted column names. The order of that list is the
            // order FillDHOFromReader relies on.
            switch (groupNumber)
			{
				case BaseGroup:
					// 57 quoted names, read back in this order by the BaseGroup branch of
					// FillDHOFromReader. ShipToPhoneNumber appears twice, at positions 52 and 54,
					// and both positions are read.
					fields += "\"AmountPerPackage\", \"BillToInvoice\", \"CashiersCheckOnly\", \"Close_Hour\", \"Close_Minute\", \"Close_Second\", \"Close_AMPM\", \"CODAmount\", \"ContactName\", \"ContactPhone\", \"DeliveryConfirmation\", \"EmailOther\", \"EmailReceiver\", \"EmailShipper\", \"GUID\", \"HandlingCharge\", \"HasAmountPerPackage\", \"HasHandlingCharge\", \"HasInvoiceLineTotal\", \"InvoiceLineTotal\", \"InvoiceNum\", \"IsCOD\", \"NumberOfEmailAddrs\", \"NumberOfPackages\", \"OtherEmailAddress1\", \"OtherEmailAddress2\", \"OtherEmailAddress3\", \"OtherEmailAddress4\", \"OtherEmailAddress5\", \"PercentageOfTotal\", \"PickupDate\", \"PickupFloor\", \"PickupRoom\", \"PickupService\", \"PostOrder\", \"Ready_Hour\", \"Ready_Minute\", \"Ready_Second\", \"Ready_AMPM\", \"ShipmentRecordNumber\", \"ResidentialDelivery\", \"LastUpdateCounter\", \"SaturdayDelivery\", \"SaturdayPickup\", \"ServiceLevel\", \"ShipmentDate\", \"ShipmentDescription\", \"ShipmentIDNum\", \"ShipmentNumber\", \"ShipperAttnName\", \"ShippingCharge\", \"ShipToPhoneNumber\", \"ShipToEmail\", \"ShipToPhoneNumber\", \"ShipToRecipientType\", \"ShipToRecNum\", \"ShipmentStatus\"";
					break;

				case ExtendedGroup1:
					// 450 names: nine per package (CaseNum, Type, Wght, Hght, Wdth, Lngth, Value,
					// HasHandling, TrackNum), for packages 1 to 50 in order.
					fields += "\"Pkg1_CaseNum\", \"Pkg1_Type\", \"Pkg1_Wght\", \"Pkg1_Hght\", \"Pkg1_Wdth\", \"Pkg1_Lngth\", \"Pkg1_Value\", \"Pkg1_HasHandling\", \"Pkg1_TrackNum\", \"Pkg2_CaseNum\", \"Pkg2_Type\", \"Pkg2_Wght\", \"Pkg2_Hght\", \"Pkg2_Wdth\", \"Pkg2_Lngth\", \"Pkg2_Value\", \"Pkg2_HasHandling\", \"Pkg2_TrackNum\", \"Pkg3_CaseNum\", \"Pkg3_Type\", \"Pkg3_Wght\", \"Pkg3_Hght\", \"Pkg3_Wdth\", \"Pkg3_Lngth\", \"Pkg3_Value\", \"Pkg3_HasHandling\", \"Pkg3_TrackNum\", \"Pkg4_CaseNum\", \"Pkg4_Type\", \"Pkg4_Wght\", \"Pkg4_Hght\", \"Pkg4_Wdth\", \"Pkg4_Lngth\", \"Pkg4_Value\", \"Pkg4_HasHandling\", \"Pkg4_TrackNum\", \"Pkg5_CaseNum\", \"Pkg5_Type\", \"Pkg5_Wght\", \"Pkg5_Hght\", \"Pkg5_Wdth\", \"Pkg5_Lngth\", \"Pkg5_Value\", \"Pkg5_HasHandling\", \"Pkg5_TrackNum\", \"Pkg6_CaseNum\", \"Pkg6_Type\", \"Pkg6_Wght\", \"Pkg6_Hght\", \"Pkg6_Wdth\", \"Pkg6_Lngth\", \"Pkg6_Value\", \"Pkg6_HasHandling\", \"Pkg6_TrackNum\", \"Pkg7_CaseNum\", \"Pkg7_Type\", \"Pkg7_Wght\", \"Pkg7_Hght\", \"Pkg7_Wdth\", \"Pkg7_Lngth\", \"Pkg7_Value\", \"Pkg7_HasHandling\", \"Pkg7_TrackNum\", \"Pkg8_CaseNum\", \"Pkg8_Type\", \"Pkg8_Wght\", \"Pkg8_Hght\", \"Pkg8_Wdth\", \"Pkg8_Lngth\", \"Pkg8_Value\", \"Pkg8_HasHandling\", \"Pkg8_TrackNum\", \"Pkg9_CaseNum\", \"Pkg9_Type\", \"Pkg9_Wght\", \"Pkg9_Hght\", \"Pkg9_Wdth\", \"Pkg9_Lngth\", \"Pkg9_Value\", \"Pkg9_HasHandling\", \"Pkg9_TrackNum\", \"Pkg10_CaseNum\", \"Pkg10_Type\", \"Pkg10_Wght\", \"Pkg10_Hght\", \"Pkg10_Wdth\", \"Pkg10_Lngth\", \"Pkg10_Value\", \"Pkg10_HasHandling\", \"Pkg10_TrackNum\", \"Pkg11_CaseNum\", \"Pkg11_Type\", \"Pkg11_Wght\", \"Pkg11_Hght\", \"Pkg11_Wdth\", \"Pkg11_Lngth\", \"Pkg11_Value\", \"Pkg11_HasHandling\", \"Pkg11_TrackNum\", \"Pkg12_CaseNum\", \"Pkg12_Type\", \"Pkg12_Wght\", \"Pkg12_Hght\", \"Pkg12_Wdth\", \"Pkg12_Lngth\", \"Pkg12_Value\", \"Pkg12_HasHandling\", \"Pkg12_TrackNum\", \"Pkg13_CaseNum\", \"Pkg13_Type\", \"Pkg13_Wght\", \"Pkg13_Hght\", \"Pkg13_Wdth\", \"Pkg13_Lngth\", \"Pkg13_Value\", \"Pkg13_HasHandling\", \"Pkg13_TrackNum\", \"Pkg14_CaseNum\", \"Pkg14_Type\", \"Pkg14_Wght\", \"Pkg14_Hght\", \"Pkg14_Wdth\", \"Pkg14_Lngth\", \"Pkg14_Value\", \"Pkg14_HasHandling\", \"Pkg14_TrackNum\", \"Pkg15_CaseNum\", \"Pkg15_Type\", \"Pkg15_Wght\", \"Pkg15_Hght\", \"Pkg15_Wdth\", \"Pkg15_Lngth\", \"Pkg15_Value\", \"Pkg15_HasHandling\", \"Pkg15_TrackNum\", \"Pkg16_CaseNum\", \"Pkg16_Type\", \"Pkg16_Wght\", \"Pkg16_Hght\", \"Pkg16_Wdth\", \"Pkg16_Lngth\", \"Pkg16_Value\", \"Pkg16_HasHandling\", \"Pkg16_TrackNum\", \"Pkg17_CaseNum\", \"Pkg17_Type\", \"Pkg17_Wght\", \"Pkg17_Hght\", \"Pkg17_Wdth\", \"Pkg17_Lngth\", \"Pkg17_Value\", \"Pkg17_HasHandling\", \"Pkg17_TrackNum\", \"Pkg18_CaseNum\", \"Pkg18_Type\", \"Pkg18_Wght\", \"Pkg18_Hght\", \"Pkg18_Wdth\", \"Pkg18_Lngth\", \"Pkg18_Value\", \"Pkg18_HasHandling\", \"Pkg18_TrackNum\", \"Pkg19_CaseNum\", \"Pkg19_Type\", \"Pkg19_Wght\", \"Pkg19_Hght\", \"Pkg19_Wdth\", \"Pkg19_Lngth\", \"Pkg19_Value\", \"Pkg19_HasHandling\", \"Pkg19_TrackNum\", \"Pkg20_CaseNum\", \"Pkg20_Type\", \"Pkg20_Wght\", \"Pkg20_Hght\", \"Pkg20_Wdth\", \"Pkg20_Lngth\", \"Pkg20_Value\", \"Pkg20_HasHandling\", \"Pkg20_TrackNum\", \"Pkg21_CaseNum\", \"Pkg21_Type\", \"Pkg21_Wght\", \"Pkg21_Hght\", \"Pkg21_Wdth\", \"Pkg21_Lngth\", \"Pkg21_Value\", \"Pkg21_HasHandling\", \"Pkg21_TrackNum\", \"Pkg22_CaseNum\", \"Pkg22_Type\", \"Pkg22_Wght\", \"Pkg22_Hght\", \"Pkg22_Wdth\", \"Pkg22_Lngth\", \"Pkg22_Value\", \"Pkg22_HasHandling\", \"Pkg22_TrackNum\", \"Pkg23_CaseNum\", \"Pkg23_Type\", \"Pkg23_Wght\", \"Pkg23_Hght\", \"Pkg23_Wdth\", \"Pkg23_Lngth\", \"Pkg23_Value\", \"Pkg23_HasHandling\", \"Pkg23_TrackNum\", \"Pkg24_CaseNum\", \"Pkg24_Type\", \"Pkg24_Wght\", \"Pkg24_Hght\", \"Pkg24_Wdth\", \"Pkg24_Lngth\", \"Pkg24_Value\", \"Pkg24_HasHandling\", \"Pkg24_TrackNum\", \"Pkg25_CaseNum\", \"Pkg25_Type\", \"Pkg25_Wght\", \"Pkg25_Hght\", \"Pkg25_Wdth\", \"Pkg25_Lngth\", \"Pkg25_Value\", \"Pkg25_HasHandling\", \"Pkg25_TrackNum\", \"Pkg26_CaseNum\", \"Pkg26_Type\", \"Pkg26_Wght\", \"Pkg26_Hght\", \"Pkg26_Wdth\", \"Pkg26_Lngth\", \"Pkg26_Value\", \"Pkg26_HasHandling\", \"Pkg26_TrackNum\", \"Pkg27_CaseNum\", \"Pkg27_Type\", \"Pkg27_Wght\", \"Pkg27_Hght\", \"Pkg27_Wdth\", \"Pkg27_Lngth\", \"Pkg27_Value\", \"Pkg27_HasHandling\", \"Pkg27_TrackNum\", \"Pkg28_CaseNum\", \"Pkg28_Type\", \"Pkg28_Wght\", \"Pkg28_Hght\", \"Pkg28_Wdth\", \"Pkg28_Lngth\", \"Pkg28_Value\", \"Pkg28_HasHandling\", \"Pkg28_TrackNum\", \"Pkg29_CaseNum\", \"Pkg29_Type\", \"Pkg29_Wght\", \"Pkg29_Hght\", \"Pkg29_Wdth\", \"Pkg29_Lngth\", \"Pkg29_Value\", \"Pkg29_HasHandling\", \"Pkg29_TrackNum\", \"Pkg30_CaseNum\", \"Pkg30_Type\", \"Pkg30_Wght\", \"Pkg30_Hght\", \"Pkg30_Wdth\", \"Pkg30_Lngth\", \"Pkg30_Value\", \"Pkg30_HasHandling\", \"Pkg30_TrackNum\", \"Pkg31_CaseNum\", \"Pkg31_Type\", \"Pkg31_Wght\", \"Pkg31_Hght\", \"Pkg31_Wdth\", \"Pkg31_Lngth\", \"Pkg31_Value\", \"Pkg31_HasHandling\", \"Pkg31_TrackNum\", \"Pkg32_CaseNum\", \"Pkg32_Type\", \"Pkg32_Wght\", \"Pkg32_Hght\", \"Pkg32_Wdth\", \"Pkg32_Lngth\", \"Pkg32_Value\", \"Pkg32_HasHandling\", \"Pkg32_TrackNum\", \"Pkg33_CaseNum\", \"Pkg33_Type\", \"Pkg33_Wght\", \"Pkg33_Hght\", \"Pkg33_Wdth\", \"Pkg33_Lngth\", \"Pkg33_Value\", \"Pkg33_HasHandling\", \"Pkg33_TrackNum\", \"Pkg34_CaseNum\", \"Pkg34_Type\", \"Pkg34_Wght\", \"Pkg34_Hght\", \"Pkg34_Wdth\", \"Pkg34_Lngth\", \"Pkg34_Value\", \"Pkg34_HasHandling\", \"Pkg34_TrackNum\", \"Pkg35_CaseNum\", \"Pkg35_Type\", \"Pkg35_Wght\", \"Pkg35_Hght\", \"Pkg35_Wdth\", \"Pkg35_Lngth\", \"Pkg35_Value\", \"Pkg35_HasHandling\", \"Pkg35_TrackNum\", \"Pkg36_CaseNum\", \"Pkg36_Type\", \"Pkg36_Wght\", \"Pkg36_Hght\", \"Pkg36_Wdth\", \"Pkg36_Lngth\", \"Pkg36_Value\", \"Pkg36_HasHandling\", \"Pkg36_TrackNum\", \"Pkg37_CaseNum\", \"Pkg37_Type\", \"Pkg37_Wght\", \"Pkg37_Hght\", \"Pkg37_Wdth\", \"Pkg37_Lngth\", \"Pkg37_Value\", \"Pkg37_HasHandling\", \"Pkg37_TrackNum\", \"Pkg38_CaseNum\", \"Pkg38_Type\", \"Pkg38_Wght\", \"Pkg38_Hght\", \"Pkg38_Wdth\", \"Pkg38_Lngth\", \"Pkg38_Value\", \"Pkg38_HasHandling\", \"Pkg38_TrackNum\", \"Pkg39_CaseNum\", \"Pkg39_Type\", \"Pkg39_Wght\", \"Pkg39_Hght\", \"Pkg39_Wdth\", \"Pkg39_Lngth\", \"Pkg39_Value\", \"Pkg39_HasHandling\", \"Pkg39_TrackNum\", \"Pkg40_CaseNum\", \"Pkg40_Type\", \"Pkg40_Wght\", \"Pkg40_Hght\", \"Pkg40_Wdth\", \"Pkg40_Lngth\", \"Pkg40_Value\", \"Pkg40_HasHandling\", \"Pkg40_TrackNum\", \"Pkg41_CaseNum\", \"Pkg41_Type\", \"Pkg41_Wght\", \"Pkg41_Hght\", \"Pkg41_Wdth\", \"Pkg41_Lngth\", \"Pkg41_Value\", \"Pkg41_HasHandling\", \"Pkg41_TrackNum\", \"Pkg42_CaseNum\", \"Pkg42_Type\", \"Pkg42_Wght\", \"Pkg42_Hght\", \"Pkg42_Wdth\", \"Pkg42_Lngth\", \"Pkg42_Value\", \"Pkg42_HasHandling\", \"Pkg42_TrackNum\", \"Pkg43_CaseNum\", \"Pkg43_Type\", \"Pkg43_Wght\", \"Pkg43_Hght\", \"Pkg43_Wdth\", \"Pkg43_Lngth\", \"Pkg43_Value\", \"Pkg43_HasHandling\", \"Pkg43_TrackNum\", \"Pkg44_CaseNum\", \"Pkg44_Type\", \"Pkg44_Wght\", \"Pkg44_Hght\", \"Pkg44_Wdth\", \"Pkg44_Lngth\", \"Pkg44_Value\", \"Pkg44_HasHandling\", \"Pkg44_TrackNum\", \"Pkg45_CaseNum\", \"Pkg45_Type\", \"Pkg45_Wght\", \"Pkg45_Hght\", \"Pkg45_Wdth\", \"Pkg45_Lngth\", \"Pkg45_Value\", \"Pkg45_HasHandling\", \"Pkg45_TrackNum\", \"Pkg46_CaseNum\", \"Pkg46_Type\", \"Pkg46_Wght\", \"Pkg46_Hght\", \"Pkg46_Wdth\", \"Pkg46_Lngth\", \"Pkg46_Value\", \"Pkg46_HasHandling\", \"Pkg46_TrackNum\", \"Pkg47_CaseNum\", \"Pkg47_Type\", \"Pkg47_Wght\", \"Pkg47_Hght\", \"Pkg47_Wdth\", \"Pkg47_Lngth\", \"Pkg47_Value\", \"Pkg47_HasHandling\", \"Pkg47_TrackNum\", \"Pkg48_CaseNum\", \"Pkg48_Type\", \"Pkg48_Wght\", \"Pkg48_Hght\", \"Pkg48_Wdth\", \"Pkg48_Lngth\", \"Pkg48_Value\", \"Pkg48_HasHandling\", \"Pkg48_TrackNum\", \"Pkg49_CaseNum\", \"Pkg49_Type\", \"Pkg49_Wght\", \"Pkg49_Hght\", \"Pkg49_Wdth\", \"Pkg49_Lngth\", \"Pkg49_Value\", \"Pkg49_HasHandling\", \"Pkg49_TrackNum\", \"Pkg50_CaseNum\", \"Pkg50_Type\", \"Pkg50_Wght\", \"Pkg50_Hght\", \"Pkg50_Wdth\", \"Pkg50_Lngth\", \"Pkg50_Value\", \"Pkg50_HasHandling\", \"Pkg50_TrackNum\"";
					break;

				default:
					// An unknown group throws instead of returning only the base fields, so no
					// query is built for a layout FillDHOFromReader cannot read.
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			// The string is the base fields, an optional ", " separator, and this group's quoted
			// names; it is never empty for a supported group.
			return fields;
		}

		/// <summary>
		/// Add parameters to the given command for the given DHO for insert operations.
		/// </summary>
		/// <param name="baseDHO">DHO to add parameters from.</param>
		/// <param name="command">Command to add parameters to.</param>
		/// <param name="dbOperation">The database operation this is being done in, if any.
		/// </param>
		/// <param name="isReusingCmd">If true, the command is being reused and a single new 
		/// command will be used for several DHO's; if false, the command is being created 
		/// just for this one DHO.  This is used for avoid re-creating a whole lot of 
		/// parameters when re-using an existing command.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// The base parameters are added first, so the parameters below come after whatever the
			// base class binds.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			// This cast throws for a DHO of another type, and that happens before any of this
			// method's own parameters are added.
			UPSShipmentDHO dataHandler = (UPSShipmentDHO)baseDHO;
			IDbDataParameter param;
			// The record number starts at 0 as a placeholder and is marked as an output parameter.
			// After the insert, PostExecuteCommand reads the value that the database returns in
			// it.
			param = AddParameter(command, isReusingCmd, ":ShipmentRecordNumber", DbType.UInt32, 0);
				// The Direction is set on the parameter returned by AddParameter, so this line
				// relies on AddParameter returning the parameter that the command actually uses.
				param.Direction = ParameterDirection.Output;
			param = AddParameter(command, isReusingCmd, ":ShipperAttnName", DbType.String, dataHandler.ShipperAttnName);
			param = AddParameter(command, isReusingCmd, ":ShipToRecipientType", DbType.Int32, (Int32)dataHandler.ShipToRecipientType);
			// ShipToRecNum is an Int32 on the DHO but is sent as UInt32. The cast keeps the bit
			// pattern, so a negative value read earlier returns to its original unsigned value.
			param = AddParameter(command, isReusingCmd, ":ShipToRecNum", DbType.UInt32, (UInt32)dataHandler.ShipToRecNum);
			// The value bound under this name is the DHO's ShipToAttention. The update path binds
			// it the same way.
			param = AddParameter(command, isReusingCmd, ":ShipToPhoneNumber", DbType.String, dataHandler.ShipToAttention);
			param = AddParameter(command, isReusingCmd, ":ShipToEmail", DbType.String, dataHandler.ShipToEmail);
			param = AddParameter(command, isReusingCmd, ":ShipmentStatus", DbType.Int32, (Int32)dataHandler.Status);
			param = AddParameter(command, isReusingCmd, ":InvoiceNum", DbType.String, dataHandler.InvoiceNumber);
			param = AddParameter(command, isReusingCmd, ":PostOrder", DbType.UInt32, dataHandler.PostOrder);
			param = AddParameter(command, isReusingCmd, ":ShipmentDate", DbType.Date, dataHandler.ShipmentDate);
			param = AddParameter(command, isReusingCmd, ":ShipmentNumber", DbType.String, dataHandler.ShipmentNumber);
			// The GUID goes through a helper rather than AddParameter. The same helper binds
			// :WhGUID in AddUpdateWhereParametersForDHO.
			param = AddGuidParameter(command, isReusingCmd, ":GUID", dataHandler.GUID);
			param = AddParameter(command, isReusingCmd, ":ServiceLevel", DbType.Int32, (Int32)dataHandler.ServiceLevel);
			param = AddParameter(command, isReusingCmd, ":DeliveryConfirmation", DbType.Int32, (Int32)dataHandler.DeliveryConfirmation);
			param = AddParameter(command, isReusingCmd, ":ResidentialDelivery", DbType.Int32, dataHandler.ResidentialDelivery);
			param = AddParameter(command, isReusingCmd, ":SaturdayDelivery", DbType.Int32, dataHandler.SaturdayDelivery);
			param = AddParameter(command, isReusingCmd, ":SaturdayPickup", DbType.Int32, dataHandler.SaturdayPickup);
			param = AddParameter(command, isReusingCmd, ":EmailReceiver", DbType.Int32, dataHandler.EmailReceiver);
			param = AddParameter(command, isReusingCmd, ":EmailShipper", DbType.Int32, dataHandler.EmailShipper);
			param = AddParameter(command, isReusingCmd, ":EmailOther", DbType.Int32, dataHandler.EmailOther);
			param = AddParameter(command, isReusingCmd, ":BillToInvoice", DbType.Int32, dataHandler.BillToInvoice);
			param = AddParameter(command, isReusingCmd, ":PickupService", DbType.Int32, dataHandler.PickupService);
			// The unsigned email count is narrowed to Int32 for the column. Counts above
			// 2147483647 would wrap negative in an unchecked context.
			param = AddParameter(command, isReusingCmd, ":NumberOfEmailAddrs", DbType.Int32, (Int32)dataHandler.NumberOfEmailAddrs);
            int onum;
            // Names are numbered from 1 to 5 to match the columns, while the array is indexed from
            // 0, hence onum - 1.
            for (onum = 1; onum <= 5; ++onum)
            {
                // Each name is built with string.Format, so a reused command gets the same five
                // names every time it is reused.
                param = AddParameter(command, isReusingCmd, string.Format(":OtherEmailAddress{0}", onum), DbType.String, dataHandler.OtherEmailAddresses[onum - 1]);
            }
			param = AddParameter(command, isReusingCmd, ":HasHandlingCharge", DbType.Int32, dataHandler.HasHandlingCharge);
			param = AddParameter(command, isReusingCmd, ":HasAmountPerPackage", DbType.Int32, dataHandler.HasAmountPerPackage);
			// An empty AmountPerPackage is stored as NULL.
			param = AddParameter(command, isReusingCmd, ":AmountPerPackage", DbType.Decimal, (object)dataHandler.AmountPerPackage ?? DBNull.Value);
			// An empty PercentageOfTotal is stored as NULL.
			param = AddParameter(command, isReusingCmd, ":PercentageOfTotal", DbType.Decimal, (object)dataHandler.PercentageOfTotal ?? DBNull.Value);
			// Precision and scale are set on the returned parameter after it is created, because
			// AddParameter takes no size arguments.
			param = AddParameter(command, isReusingCmd, ":HandlingCharge", DbType.Decimal, dataHandler.HandlingCharge);
			param.Precision = 39;
			param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":ShippingCharge", DbType.Decimal, dataHandler.ShippingCharge);
			param.Precision = 39;
			param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":ShipmentIDNum", DbType.String, dataHandler.ShipmentIDNum);
			param = AddParameter(command, isReusingCmd, ":IsCOD", DbType.Int32, dataHandler.IsCOD);
			param = AddParameter(command, isReusingCmd, ":CODAmount", DbType.Decimal, dataHandler.CODAmount);
			param.Precision = 39;
			param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":CashiersCheckOnly", DbType.Int32, dataHandler.CashiersCheckOnly);
			param = AddParameter(command, isReusingCmd, ":ShipmentDescription", DbType.String, dataHandler.ShipmentDescription);
			param = AddParameter(command, isReusingCmd, ":PickupRoom", DbType.String, dataHandler.PickupRoom);
			param = AddParameter(command, isReusingCmd, ":PickupFloor", DbType.String, dataHandler.PickupFloor);
			param = AddParameter(command, isReusingCmd, ":PickupDate", DbType.Date, dataHandler.PickupDate);
			// Time parts are cast to Int16 to match the signed column type. In an unchecked
			// context a UInt16 above 32767 becomes negative, and FillDHOFromReader's UInt16 cast
			// turns it back.
			param = AddParameter(command, isReusingCmd, ":Ready_Hour", DbType.Int16, (Int16)dataHandler.ReadyByTime.Hours);
			param = AddParameter(command, isReusingCmd, ":Ready_Minute", DbType.Int16, (Int16)dataHandler.ReadyByTime.Minutes);
			param = AddParameter(command, isReusingCmd, ":Ready_Second", DbType.Int16, (Int16)dataHandler.ReadyByTime.Seconds);
			param = AddParameter(command, isReusingCmd, ":Ready_AMPM", DbType.Int16, (Int16)dataHandler.ReadyByTime.AMorPM);
			param = AddParameter(command, isReusingCmd, ":Close_Hour", DbType.Int16, (Int16)dataHandler.CloseTime.Hours);
			param = AddParameter(command, isReusingCmd, ":Close_Minute", DbType.Int16, (Int16)dataHandler.CloseTime.Minutes);
			param = AddParameter(command, isReusingCmd, ":Close_Second", DbType.Int16, (Int16)dataHandler.CloseTime.Seconds);
			param = AddParameter(command, isReusingCmd, ":Close_AMPM", DbType.Int16, (Int16)dataHandler.CloseTime.AMorPM);
			param = AddParameter(command, isReusingCmd, ":ContactName", DbType.String, dataHandler.ContactName);
			param = AddParameter(command, isReusingCmd, ":ContactPhone", DbType.String, dataHandler.ContactPhone);
			param = AddParameter(command, isReusingCmd, ":HasInvoiceLineTotal", DbType.Int32, dataHandler.HasInvoiceLineTotal);
			// An empty InvoiceLineTotal is stored as NULL.
			param = AddParameter(command, isReusingCmd, ":InvoiceLineTotal", DbType.Decimal, (object)dataHandler.InvoiceLineTotal ?? DBNull.Value);
			param = AddParameter(command, isReusingCmd, ":NumberOfPackages", DbType.UInt32, dataHandler.NumberOfPackages);
			// A new row starts with the counter one above the DHO's current revision. For a fresh
			// DHO at revision 0 the row is stored with 1.
			param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dataHandler.MyRevision.RevisionNumber + 1);
		}

		/// <summary>
		/// Add parameters to the given command for update operations for a given group and DHO.
		/// </summary>
		/// <param name="groupNumber">Number of group to get update parameters for.</param>
		/// <param name="baseDHO">DHO to add parameters from.</param>
		/// <param name="command">Command to add parameters to.</param>
		/// <param name="dbOperation">The database operation this is being done in, if any.
		/// </param>
		/// <param name="isReusingCmd">If true, the command is being reused and a single new 
		/// command will be used for several DHO's; if false, the command is being created 
		/// just for this one DHO.  This is used for avoid re-creating a whole lot of 
		/// parameters when re-using an existing command.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Base update parameters come first, so their positions line up with the base part of
			// the SET text that GetUpdateColumnsForGroup puts in front of this class's columns.
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			// The group decides which block of SET values is bound. It must be the same group
			// whose SET text comes from GetUpdateColumnsForGroup, because the "?" marks are
			// matched by position.
			switch (groupNumber)
			{
				// Binds 55 values in the exact order of the BaseGroup SET list. The values match
				// the insert path except that there is no record-number output and the counter is
				// not incremented here.
				case BaseGroup:
					{
						UPSShipmentDHO dataHandler = (UPSShipmentDHO)baseDHO;
						IDbDataParameter param;
						// The ":" names are labels only: the SET text uses bare "?" marks, so the
						// order of these calls decides which value fills which column.
						param = AddParameter(command, isReusingCmd, ":ShipperAttnName", DbType.String, dataHandler.ShipperAttnName);
						param = AddParameter(command, isReusingCmd, ":ShipToRecipientType", DbType.Int32, (Int32)dataHandler.ShipToRecipientType);
						param = AddParameter(command, isReusingCmd, ":ShipToRecNum", DbType.UInt32, (UInt32)dataHandler.ShipToRecNum);
						param = AddParameter(command, isReusingCmd, ":ShipToPhoneNumber", DbType.String, dataHandler.ShipToAttention);
						param = AddParameter(command, isReusingCmd, ":ShipToEmail", DbType.String, dataHandler.ShipToEmail);
						param = AddParameter(command, isReusingCmd, ":ShipmentStatus", DbType.Int32, (Int32)dataHandler.Status);
						param = AddParameter(command, isReusingCmd, ":InvoiceNum", DbType.String, dataHandler.InvoiceNumber);
						param = AddParameter(command, isReusingCmd, ":PostOrder", DbType.UInt32, dataHandler.PostOrder);
						param = AddParameter(command, isReusingCmd, ":ShipmentDate", DbType.Date, dataHandler.ShipmentDate);
						param = AddParameter(command, isReusingCmd, ":ShipmentNumber", DbType.String, dataHandler.ShipmentNumber);
						// GUID is part of the SET list as well as the WHERE clause, so it is
						// written back with its current value.
						param = AddGuidParameter(command, isReusingCmd, ":GUID", dataHandler.GUID);
						param = AddParameter(command, isReusingCmd, ":ServiceLevel", DbType.Int32, (Int32)dataHandler.ServiceLevel);
						param = AddParameter(command, isReusingCmd, ":DeliveryConfirmation", DbType.Int32, (Int32)dataHandler.DeliveryConfirmation);
						param = AddParameter(command, isReusingCmd, ":ResidentialDelivery", DbType.Int32, dataHandler.ResidentialDelivery);
						param = AddParameter(command, isReusingCmd, ":SaturdayDelivery", DbType.Int32, dataHandler.SaturdayDelivery);
						param = AddParameter(command, isReusingCmd, ":SaturdayPickup", DbType.Int32, dataHandler.SaturdayPickup);
						param = AddParameter(command, isReusingCmd, ":EmailReceiver", DbType.Int32, dataHandler.EmailReceiver);
						param = AddParameter(command, isReusingCmd, ":EmailShipper", DbType.Int32, dataHandler.EmailShipper);
						param = AddParameter(command, isReusingCmd, ":EmailOther", DbType.Int32, dataHandler.EmailOther);
						param = AddParameter(command, isReusingCmd, ":BillToInvoice", DbType.Int32, dataHandler.BillToInvoice);
						param = AddParameter(command, isReusingCmd, ":PickupService", DbType.Int32, dataHandler.PickupService);
						param = AddParameter(command, isReusingCmd, ":NumberOfEmailAddrs", DbType.Int32, (Int32)dataHandler.NumberOfEmailAddrs);
                        int onum;
                        for (onum = 1; onum <= 5; ++onum)
                        {
                            param = AddParameter(command, isReusingCmd, string.Format(":OtherEmailAddress{0}", onum), DbType.String, dataHandler.OtherEmailAddresses[onum - 1]);
                        }
						param = AddParameter(command, isReusingCmd, ":HasHandlingCharge", DbType.Int32, dataHandler.HasHandlingCharge);
						param = AddParameter(command, isReusingCmd, ":HasAmountPerPackage", DbType.Int32, dataHandler.HasAmountPerPackage);
						// An empty AmountPerPackage is stored as NULL.
						param = AddParameter(command, isReusingCmd, ":AmountPerPackage", DbType.Decimal, (object)dataHandler.AmountPerPackage ?? DBNull.Value);
						// An empty PercentageOfTotal is stored as NULL.
						param = AddParameter(command, isReusingCmd, ":PercentageOfTotal", DbType.Decimal, (object)dataHandler.PercentageOfTotal ?? DBNull.Value);
						param = AddParameter(command, isReusingCmd, ":HandlingCharge", DbType.Decimal, dataHandler.HandlingCharge);
						param.Precision = 39;
						param.Scale = 19;
						param = AddParameter(command, isReusingCmd, ":ShippingCharge", DbType.Decimal, dataHandler.ShippingCharge);
						param.Precision = 39;
						param.Scale = 19;
						param = AddParameter(command, isReusingCmd, ":ShipmentIDNum", DbType.String, dataHandler.ShipmentIDNum);
						param = AddParameter(command, isReusingCmd, ":IsCOD", DbType.Int32, dataHandler.IsCOD);
						param = AddParameter(command, isReusingCmd, ":CODAmount", DbType.Decimal, dataHandler.CODAmount);
						param.Precision = 39;
						param.Scale = 19;
						param = AddParameter(command, isReusingCmd, ":CashiersCheckOnly", DbType.Int32, dataHandler.CashiersCheckOnly);
						param = AddParameter(command, isReusingCmd, ":ShipmentDescription", DbType.String, dataHandler.ShipmentDescription);
						param = AddParameter(command, isReusingCmd, ":PickupRoom", DbType.String, dataHandler.PickupRoom);
						param = AddParameter(command, isReusingCmd, ":PickupFloor", DbType.String, dataHandler.PickupFloor);
						param = AddParameter(command, isReusingCmd, ":PickupDate", DbType.Date, dataHandler.PickupDate);
						param = AddParameter(command, isReusingCmd, ":Ready_Hour", DbType.Int16, (Int16)dataHandler.ReadyByTime.Hours);
						param = AddParameter(command, isReusingCmd, ":Ready_Minute", DbType.Int16, (Int16)dataHandler.ReadyByTime.Minutes);
						param = AddParameter(command, isReusingCmd, ":Ready_Second", DbType.Int16, (Int16)dataHandler.ReadyByTime.Seconds);
						param = AddParameter(command, isReusingCmd, ":Ready_AMPM", DbType.Int16, (Int16)dataHandler.ReadyByTime.AMorPM);
						param = AddParameter(command, isReusingCmd, ":Close_Hour", DbType.Int16, (Int16)dataHandler.CloseTime.Hours);
						param = AddParameter(command, isReusingCmd, ":Close_Minute", DbType.Int16, (Int16)dataHandler.CloseTime.Minutes);
						param = AddParameter(command, isReusingCmd, ":Close_Second", DbType.Int16, (Int16)dataHandler.CloseTime.Seconds);
						param = AddParameter(command, isReusingCmd, ":Close_AMPM", DbType.Int16, (Int16)dataHandler.CloseTime.AMorPM);
						param = AddParameter(command, isReusingCmd, ":ContactName", DbType.String, dataHandler.ContactName);
						param = AddParameter(command, isReusingCmd, ":ContactPhone", DbType.String, dataHandler.ContactPhone);
						param = AddParameter(command, isReusingCmd, ":HasInvoiceLineTotal", DbType.Int32, dataHandler.HasInvoiceLineTotal);
						// An empty InvoiceLineTotal is stored as NULL.
						param = AddParameter(command, isReusingCmd, ":InvoiceLineTotal", DbType.Decimal, (object)dataHandler.InvoiceLineTotal ?? DBNull.Value);
						param = AddParameter(command, isReusingCmd, ":NumberOfPackages", DbType.UInt32, dataHandler.NumberOfPackages);
						// The current revision is bound unchanged because the SET text reads
						// "LastUpdateCounter" = ?+1. For revision 7 the row is stored with 8.
						param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dataHandler.MyRevision.RevisionNumber);
					}
					break;

				// Binds 450 values, nine for each of packages 1 to 50, matching the group-1 SET
				// text. The revision is not touched here; the WHERE parameters handle that.
				case ExtendedGroup1:
					{
						UPSShipmentDHO dataHandler = (UPSShipmentDHO)baseDHO;
						IDbDataParameter param;
						int pnum;
                        // Goes from 1 to 50 so the numbers in the parameter names match the column
                        // names, and uses pnum - 1 for the zero-based Packages array. All 50 slots
                        // are written, used or not.
                        for (pnum = 1; pnum <= 50; ++pnum)
						{
							// CaseNumber is cast back to UInt16, undoing the narrowing in
							// FillDHOFromReader. For example, -25536 is written as 40000.
							param = AddParameter(command, isReusingCmd, string.Format(":Pkg{0}_CaseNum", pnum), DbType.UInt16, (UInt16)dataHandler.Packages[pnum - 1].CaseNumber);
							param = AddParameter(command, isReusingCmd, string.Format(":Pkg{0}_Type", pnum), DbType.UInt32, (UInt32)dataHandler.Packages[pnum - 1].Package);
							param = AddParameter(command, isReusingCmd, string.Format(":Pkg{0}_Wght", pnum), DbType.Decimal, dataHandler.Packages[pnum - 1].Weight);
							param.Precision = 39;
							param.Scale = 19;
							param = AddParameter(command, isReusingCmd, string.Format(":Pkg{0}_Hght", pnum), DbType.Decimal, dataHandler.Packages[pnum - 1].Height);
							param.Precision = 39;
							param.Scale = 19;
							param = AddParameter(command, isReusingCmd, string.Format(":Pkg{0}_Wdth", pnum), DbType.Decimal, dataHandler.Packages[pnum - 1].Width);
							param.Precision = 39;
							param.Scale = 19;
							param = AddParameter(command, isReusingCmd, string.Format(":Pkg{0}_Lngth", pnum), DbType.Decimal, dataHandler.Packages[pnum - 1].Length);
							param.Precision = 39;
							param.Scale = 19;
							param = AddParameter(command, isReusingCmd, string.Format(":Pkg{0}_Value", pnum), DbType.Decimal, dataHandler.Packages[pnum - 1].InsuredValue);
							param.Precision = 39;
							param.Scale = 19;
							// Handling is bound as a byte, matching the byte-based boolean read
							// for this column.
							param = AddParameter(command, isReusingCmd, string.Format(":Pkg{0}_HasHandling", pnum), DbType.Byte, dataHandler.Packages[pnum - 1].HasAdditionalHandling);
							param = AddParameter(command, isReusingCmd, string.Format(":Pkg{0}_TrackNum", pnum), DbType.String, dataHandler.Packages[pnum - 1].TrackingNumber);
						}
					}
					break;

				default:
					// Any group other than 0 or 1 throws, mirroring SelectFieldsForGroup and
					// GetUpdateColumnsForGroup.
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Add parameters to the given command for update operations for a given DHO
		/// and given group.  Note in particular that the parameters added here must
		/// match those added by GetValueParameterForGroup().
		/// </summary>
		/// <param name="groupNumber">Number of group to get where parameters for.</param>
		/// <param name="baseDHO">DHO to add WHERE clause parameters from.</param>
		/// <param name="command">Command to add parameters to.</param>
		/// <param name="dbOperation">The database operation this is being done in, if any.
		/// </param>
		/// <param name="isReusingCmd">If true, the command is being reused and a single new 
		/// command will be used for several DHO's; if false, the command is being created 
		/// just for this one DHO.  This is used for avoid re-creating a whole lot of 
		/// parameters when re-using an existing command.</param>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Base WHERE parameters come first, matching GetWhereClause, which puts the base
			// clause before the GUID and counter test.
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			// Besides the concurrency check, the GUID here is what identifies the row to update.
			UPSShipmentDHO dataHandler = (UPSShipmentDHO)baseDHO;
            // This must be added before :WhLastUpdateCounter because GetWhereClause lists "GUID" =
            // ? first.
            AddGuidParameter(command, isReusingCmd, ":WhGUID", dataHandler.GUID);
            // Starts from the revision loaded into the DHO, the same number the base group's SET
            // clause raises by one.
            UInt32 revision = dataHandler.MyRevision.RevisionNumber;
            // Groups after the base group expect the row's counter to have already gone up by one.
            // For a DHO loaded at revision 7, group 0 matches on 7 and sets 8, and group 1 then
            // matches on 8.
            if (BaseGroup < groupNumber)
            {
                ++revision;
            }

			// If another writer changed the row, neither the GUID and counter pair nor this value
			// will match. The UPDATE then affects no row instead of overwriting the other change.
			AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revision);
		}

		/// <summary>
		/// Get the Update Column list for the given group.
		/// </summary>
		/// <param name="groupNumber">Column group being processed.</param>
		/// <returns>Update column list, with "?" for value placeholders.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			// The base class may contribute SET items; they come first, in the same order as the
			// base update parameters.
			string columns = base.GetUpdateColumnsForGroup(groupNumber);
			// Both null and empty base results are handled, and the separator is added only when
			// there is something to separate.
			if (null != columns && 0 != columns.Length)
			{
				columns += ", ";
			}

			// Each group yields one fixed list of "column = ?" items. Its order is the contract
			// with AddUpdateCommandParametersForDHO.
			switch (groupNumber)
			{
				case BaseGroup:
					// 55 placeholders for the base group. The last one adds 1 to the bound
					// revision in the database itself, so the counter moves forward on each
					// successful update of the base group.
					columns += "\"ShipperAttnName\" = ?, \"ShipToRecipientType\" = ?, \"ShipToRecNum\" = ?, \"ShipToPhoneNumber\" = ?, \"ShipToEmail\" = ?, \"ShipmentStatus\" = ?, \"InvoiceNum\" = ?, \"PostOrder\" = ?, \"ShipmentDate\" = ?, \"ShipmentNumber\" = ?, \"GUID\" = ?, \"ServiceLevel\" = ?, \"DeliveryConfirmation\" = ?, \"ResidentialDelivery\" = ?, \"SaturdayDelivery\" = ?, \"SaturdayPickup\" = ?, \"EmailReceiver\" = ?, \"EmailShipper\" = ?, \"EmailOther\" = ?, \"BillToInvoice\" = ?, \"PickupService\" = ?, \"NumberOfEmailAddrs\" = ?, \"OtherEmailAddress1\" = ?, \"OtherEmailAddress2\" = ?, \"OtherEmailAddress3\" = ?, \"OtherEmailAddress4\" = ?, \"OtherEmailAddress5\" = ?, \"HasHandlingCharge\" = ?, \"HasAmountPerPackage\" = ?, \"AmountPerPackage\" = ?, \"PercentageOfTotal\" = ?, \"HandlingCharge\" = ?, \"ShippingCharge\" = ?, \"ShipmentIDNum\" = ?, \"IsCOD\" = ?, \"CODAmount\" = ?, \"CashiersCheckOnly\" = ?, \"ShipmentDescription\" = ?, \"PickupRoom\" = ?, \"PickupFloor\" = ?, \"PickupDate\" = ?, \"Ready_Hour\" = ?, \"Ready_Minute\" = ?, \"Ready_Second\" = ?, \"Ready_AMPM\" = ?, \"Close_Hour\" = ?, \"Close_Minute\" = ?, \"Close_Second\" = ?, \"Close_AMPM\" = ?, \"ContactName\" = ?, \"ContactPhone\" = ?, \"HasInvoiceLineTotal\" = ?, \"InvoiceLineTotal\" = ?, \"NumberOfPackages\" = ?, \"LastUpdateCounter\" = ?+1";
					break;

				case ExtendedGroup1:
					// 450 placeholders in package order. This group does not touch
					// LastUpdateCounter, which is why its WHERE parameters expect the counter
					// already raised by the base group.
					columns += "\"Pkg1_CaseNum\" = ?, \"Pkg1_Type\" = ?, \"Pkg1_Wght\" = ?, \"Pkg1_Hght\" = ?, \"Pkg1_Wdth\" = ?, \"Pkg1_Lngth\" = ?, \"Pkg1_Value\" = ?, \"Pkg1_HasHandling\" = ?, \"Pkg1_TrackNum\" = ?, \"Pkg2_CaseNum\" = ?, \"Pkg2_Type\" = ?, \"Pkg2_Wght\" = ?, \"Pkg2_Hght\" = ?, \"Pkg2_Wdth\" = ?, \"Pkg2_Lngth\" = ?, \"Pkg2_Value\" = ?, \"Pkg2_HasHandling\" = ?, \"Pkg2_TrackNum\" = ?, \"Pkg3_CaseNum\" = ?, \"Pkg3_Type\" = ?, \"Pkg3_Wght\" = ?, \"Pkg3_Hght\" = ?, \"Pkg3_Wdth\" = ?, \"Pkg3_Lngth\" = ?, \"Pkg3_Value\" = ?, \"Pkg3_HasHandling\" = ?, \"Pkg3_TrackNum\" = ?, \"Pkg4_CaseNum\" = ?, \"Pkg4_Type\" = ?, \"Pkg4_Wght\" = ?, \"Pkg4_Hght\" = ?, \"Pkg4_Wdth\" = ?, \"Pkg4_Lngth\" = ?, \"Pkg4_Value\" = ?, \"Pkg4_HasHandling\" = ?, \"Pkg4_TrackNum\" = ?, \"Pkg5_CaseNum\" = ?, \"Pkg5_Type\" = ?, \"Pkg5_Wght\" = ?, \"Pkg5_Hght\" = ?, \"Pkg5_Wdth\" = ?, \"Pkg5_Lngth\" = ?, \"Pkg5_Value\" = ?, \"Pkg5_HasHandling\" = ?, \"Pkg5_TrackNum\" = ?, \"Pkg6_CaseNum\" = ?, \"Pkg6_Type\" = ?, \"Pkg6_Wght\" = ?, \"Pkg6_Hght\" = ?, \"Pkg6_Wdth\" = ?, \"Pkg6_Lngth\" = ?, \"Pkg6_Value\" = ?, \"Pkg6_HasHandling\" = ?, \"Pkg6_TrackNum\" = ?, \"Pkg7_CaseNum\" = ?, \"Pkg7_Type\" = ?, \"Pkg7_Wght\" = ?, \"Pkg7_Hght\" = ?, \"Pkg7_Wdth\" = ?, \"Pkg7_Lngth\" = ?, \"Pkg7_Value\" = ?, \"Pkg7_HasHandling\" = ?, \"Pkg7_TrackNum\" = ?, \"Pkg8_CaseNum\" = ?, \"Pkg8_Type\" = ?, \"Pkg8_Wght\" = ?, \"Pkg8_Hght\" = ?, \"Pkg8_Wdth\" = ?, \"Pkg8_Lngth\" = ?, \"Pkg8_Value\" = ?, \"Pkg8_HasHandling\" = ?, \"Pkg8_TrackNum\" = ?, \"Pkg9_CaseNum\" = ?, \"Pkg9_Type\" = ?, \"Pkg9_Wght\" = ?, \"Pkg9_Hght\" = ?, \"Pkg9_Wdth\" = ?, \"Pkg9_Lngth\" = ?, \"Pkg9_Value\" = ?, \"Pkg9_HasHandling\" = ?, \"Pkg9_TrackNum\" = ?, \"Pkg10_CaseNum\" = ?, \"Pkg10_Type\" = ?, \"Pkg10_Wght\" = ?, \"Pkg10_Hght\" = ?, \"Pkg10_Wdth\" = ?, \"Pkg10_Lngth\" = ?, \"Pkg10_Value\" = ?, \"Pkg10_HasHandling\" = ?, \"Pkg10_TrackNum\" = ?, \"Pkg11_CaseNum\" = ?, \"Pkg11_Type\" = ?, \"Pkg11_Wght\" = ?, \"Pkg11_Hght\" = ?, \"Pkg11_Wdth\" = ?, \"Pkg11_Lngth\" = ?, \"Pkg11_Value\" = ?, \"Pkg11_HasHandling\" = ?, \"Pkg11_TrackNum\" = ?, \"Pkg12_CaseNum\" = ?, \"Pkg12_Type\" = ?, \"Pkg12_Wght\" = ?, \"Pkg12_Hght\" = ?, \"Pkg12_Wdth\" = ?, \"Pkg12_Lngth\" = ?, \"Pkg12_Value\" = ?, \"Pkg12_HasHandling\" = ?, \"Pkg12_TrackNum\" = ?, \"Pkg13_CaseNum\" = ?, \"Pkg13_Type\" = ?, \"Pkg13_Wght\" = ?, \"Pkg13_Hght\" = ?, \"Pkg13_Wdth\" = ?, \"Pkg13_Lngth\" = ?, \"Pkg13_Value\" = ?, \"Pkg13_HasHandling\" = ?, \"Pkg13_TrackNum\" = ?, \"Pkg14_CaseNum\" = ?, \"Pkg14_Type\" = ?, \"Pkg14_Wght\" = ?, \"Pkg14_Hght\" = ?, \"Pkg14_Wdth\" = ?, \"Pkg14_Lngth\" = ?, \"Pkg14_Value\" = ?, \"Pkg14_HasHandling\" = ?, \"Pkg14_TrackNum\" = ?, \"Pkg15_CaseNum\" = ?, \"Pkg15_Type\" = ?, \"Pkg15_Wght\" = ?, \"Pkg15_Hght\" = ?, \"Pkg15_Wdth\" = ?, \"Pkg15_Lngth\" = ?, \"Pkg15_Value\" = ?, \"Pkg15_HasHandling\" = ?, \"Pkg15_TrackNum\" = ?, \"Pkg16_CaseNum\" = ?, \"Pkg16_Type\" = ?, \"Pkg16_Wght\" = ?, \"Pkg16_Hght\" = ?, \"Pkg16_Wdth\" = ?, \"Pkg16_Lngth\" = ?, \"Pkg16_Value\" = ?, \"Pkg16_HasHandling\" = ?, \"Pkg16_TrackNum\" = ?, \"Pkg17_CaseNum\" = ?, \"Pkg17_Type\" = ?, \"Pkg17_Wght\" = ?, \"Pkg17_Hght\" = ?, \"Pkg17_Wdth\" = ?, \"Pkg17_Lngth\" = ?, \"Pkg17_Value\" = ?, \"Pkg17_HasHandling\" = ?, \"Pkg17_TrackNum\" = ?, \"Pkg18_CaseNum\" = ?, \"Pkg18_Type\" = ?, \"Pkg18_Wght\" = ?, \"Pkg18_Hght\" = ?, \"Pkg18_Wdth\" = ?, \"Pkg18_Lngth\" = ?, \"Pkg18_Value\" = ?, \"Pkg18_HasHandling\" = ?, \"Pkg18_TrackNum\" = ?, \"Pkg19_CaseNum\" = ?, \"Pkg19_Type\" = ?, \"Pkg19_Wght\" = ?, \"Pkg19_Hght\" = ?, \"Pkg19_Wdth\" = ?, \"Pkg19_Lngth\" = ?, \"Pkg19_Value\" = ?, \"Pkg19_HasHandling\" = ?, \"Pkg19_TrackNum\" = ?, \"Pkg20_CaseNum\" = ?, \"Pkg20_Type\" = ?, \"Pkg20_Wght\" = ?, \"Pkg20_Hght\" = ?, \"Pkg20_Wdth\" = ?, \"Pkg20_Lngth\" = ?, \"Pkg20_Value\" = ?, \"Pkg20_HasHandling\" = ?, \"Pkg20_TrackNum\" = ?, \"Pkg21_CaseNum\" = ?, \"Pkg21_Type\" = ?, \"Pkg21_Wght\" = ?, \"Pkg21_Hght\" = ?, \"Pkg21_Wdth\" = ?, \"Pkg21_Lngth\" = ?, \"Pkg21_Value\" = ?, \"Pkg21_HasHandling\" = ?, \"Pkg21_TrackNum\" = ?, \"Pkg22_CaseNum\" = ?, \"Pkg22_Type\" = ?, \"Pkg22_Wght\" = ?, \"Pkg22_Hght\" = ?, \"Pkg22_Wdth\" = ?, \"Pkg22_Lngth\" = ?, \"Pkg22_Value\" = ?, \"Pkg22_HasHandling\" = ?, \"Pkg22_TrackNum\" = ?, \"Pkg23_CaseNum\" = ?, \"Pkg23_Type\" = ?, \"Pkg23_Wght\" = ?, \"Pkg23_Hght\" = ?, \"Pkg23_Wdth\" = ?, \"Pkg23_Lngth\" = ?, \"Pkg23_Value\" = ?, \"Pkg23_HasHandling\" = ?, \"Pkg23_TrackNum\" = ?, \"Pkg24_CaseNum\" = ?, \"Pkg24_Type\" = ?, \"Pkg24_Wght\" = ?, \"Pkg24_Hght\" = ?, \"Pkg24_Wdth\" = ?, \"Pkg24_Lngth\" = ?, \"Pkg24_Value\" = ?, \"Pkg24_HasHandling\" = ?, \"Pkg24_TrackNum\" = ?, \"Pkg25_CaseNum\" = ?, \"Pkg25_Type\" = ?, \"Pkg25_Wght\" = ?, \"Pkg25_Hght\" = ?, \"Pkg25_Wdth\" = ?, \"Pkg25_Lngth\" = ?, \"Pkg25_Value\" = ?, \"Pkg25_HasHandling\" = ?, \"Pkg25_TrackNum\" = ?, \"Pkg26_CaseNum\" = ?, \"Pkg26_Type\" = ?, \"Pkg26_Wght\" = ?, \"Pkg26_Hght\" = ?, \"Pkg26_Wdth\" = ?, \"Pkg26_Lngth\" = ?, \"Pkg26_Value\" = ?, \"Pkg26_HasHandling\" = ?, \"Pkg26_TrackNum\" = ?, \"Pkg27_CaseNum\" = ?, \"Pkg27_Type\" = ?, \"Pkg27_Wght\" = ?, \"Pkg27_Hght\" = ?, \"Pkg27_Wdth\" = ?, \"Pkg27_Lngth\" = ?, \"Pkg27_Value\" = ?, \"Pkg27_HasHandling\" = ?, \"Pkg27_TrackNum\" = ?, \"Pkg28_CaseNum\" = ?, \"Pkg28_Type\" = ?, \"Pkg28_Wght\" = ?, \"Pkg28_Hght\" = ?, \"Pkg28_Wdth\" = ?, \"Pkg28_Lngth\" = ?, \"Pkg28_Value\" = ?, \"Pkg28_HasHandling\" = ?, \"Pkg28_TrackNum\" = ?, \"Pkg29_CaseNum\" = ?, \"Pkg29_Type\" = ?, \"Pkg29_Wght\" = ?, \"Pkg29_Hght\" = ?, \"Pkg29_Wdth\" = ?, \"Pkg29_Lngth\" = ?, \"Pkg29_Value\" = ?, \"Pkg29_HasHandling\" = ?, \"Pkg29_TrackNum\" = ?, \"Pkg30_CaseNum\" = ?, \"Pkg30_Type\" = ?, \"Pkg30_Wght\" = ?, \"Pkg30_Hght\" = ?, \"Pkg30_Wdth\" = ?, \"Pkg30_Lngth\" = ?, \"Pkg30_Value\" = ?, \"Pkg30_HasHandling\" = ?, \"Pkg30_TrackNum\" = ?, \"Pkg31_CaseNum\" = ?, \"Pkg31_Type\" = ?, \"Pkg31_Wght\" = ?, \"Pkg31_Hght\" = ?, \"Pkg31_Wdth\" = ?, \"Pkg31_Lngth\" = ?, \"Pkg31_Value\" = ?, \"Pkg31_HasHandling\" = ?, \"Pkg31_TrackNum\" = ?, \"Pkg32_CaseNum\" = ?, \"Pkg32_Type\" = ?, \"Pkg32_Wght\" = ?, \"Pkg32_Hght\" = ?, \"Pkg32_Wdth\" = ?, \"Pkg32_Lngth\" = ?, \"Pkg32_Value\" = ?, \"Pkg32_HasHandling\" = ?, \"Pkg32_TrackNum\" = ?, \"Pkg33_CaseNum\" = ?, \"Pkg33_Type\" = ?, \"Pkg33_Wght\" = ?, \"Pkg33_Hght\" = ?, \"Pkg33_Wdth\" = ?, \"Pkg33_Lngth\" = ?, \"Pkg33_Value\" = ?, \"Pkg33_HasHandling\" = ?, \"Pkg33_TrackNum\" = ?, \"Pkg34_CaseNum\" = ?, \"Pkg34_Type\" = ?, \"Pkg34_Wght\" = ?, \"Pkg34_Hght\" = ?, \"Pkg34_Wdth\" = ?, \"Pkg34_Lngth\" = ?, \"Pkg34_Value\" = ?, \"Pkg34_HasHandling\" = ?, \"Pkg34_TrackNum\" = ?, \"Pkg35_CaseNum\" = ?, \"Pkg35_Type\" = ?, \"Pkg35_Wght\" = ?, \"Pkg35_Hght\" = ?, \"Pkg35_Wdth\" = ?, \"Pkg35_Lngth\" = ?, \"Pkg35_Value\" = ?, \"Pkg35_HasHandling\" = ?, \"Pkg35_TrackNum\" = ?, \"Pkg36_CaseNum\" = ?, \"Pkg36_Type\" = ?, \"Pkg36_Wght\" = ?, \"Pkg36_Hght\" = ?, \"Pkg36_Wdth\" = ?, \"Pkg36_Lngth\" = ?, \"Pkg36_Value\" = ?, \"Pkg36_HasHandling\" = ?, \"Pkg36_TrackNum\" = ?, \"Pkg37_CaseNum\" = ?, \"Pkg37_Type\" = ?, \"Pkg37_Wght\" = ?, \"Pkg37_Hght\" = ?, \"Pkg37_Wdth\" = ?, \"Pkg37_Lngth\" = ?, \"Pkg37_Value\" = ?, \"Pkg37_HasHandling\" = ?, \"Pkg37_TrackNum\" = ?, \"Pkg38_CaseNum\" = ?, \"Pkg38_Type\" = ?, \"Pkg38_Wght\" = ?, \"Pkg38_Hght\" = ?, \"Pkg38_Wdth\" = ?, \"Pkg38_Lngth\" = ?, \"Pkg38_Value\" = ?, \"Pkg38_HasHandling\" = ?, \"Pkg38_TrackNum\" = ?, \"Pkg39_CaseNum\" = ?, \"Pkg39_Type\" = ?, \"Pkg39_Wght\" = ?, \"Pkg39_Hght\" = ?, \"Pkg39_Wdth\" = ?, \"Pkg39_Lngth\" = ?, \"Pkg39_Value\" = ?, \"Pkg39_HasHandling\" = ?, \"Pkg39_TrackNum\" = ?, \"Pkg40_CaseNum\" = ?, \"Pkg40_Type\" = ?, \"Pkg40_Wght\" = ?, \"Pkg40_Hght\" = ?, \"Pkg40_Wdth\" = ?, \"Pkg40_Lngth\" = ?, \"Pkg40_Value\" = ?, \"Pkg40_HasHandling\" = ?, \"Pkg40_TrackNum\" = ?, \"Pkg41_CaseNum\" = ?, \"Pkg41_Type\" = ?, \"Pkg41_Wght\" = ?, \"Pkg41_Hght\" = ?, \"Pkg41_Wdth\" = ?, \"Pkg41_Lngth\" = ?, \"Pkg41_Value\" = ?, \"Pkg41_HasHandling\" = ?, \"Pkg41_TrackNum\" = ?, \"Pkg42_CaseNum\" = ?, \"Pkg42_Type\" = ?, \"Pkg42_Wght\" = ?, \"Pkg42_Hght\" = ?, \"Pkg42_Wdth\" = ?, \"Pkg42_Lngth\" = ?, \"Pkg42_Value\" = ?, \"Pkg42_HasHandling\" = ?, \"Pkg42_TrackNum\" = ?, \"Pkg43_CaseNum\" = ?, \"Pkg43_Type\" = ?, \"Pkg43_Wght\" = ?, \"Pkg43_Hght\" = ?, \"Pkg43_Wdth\" = ?, \"Pkg43_Lngth\" = ?, \"Pkg43_Value\" = ?, \"Pkg43_HasHandling\" = ?, \"Pkg43_TrackNum\" = ?, \"Pkg44_CaseNum\" = ?, \"Pkg44_Type\" = ?, \"Pkg44_Wght\" = ?, \"Pkg44_Hght\" = ?, \"Pkg44_Wdth\" = ?, \"Pkg44_Lngth\" = ?, \"Pkg44_Value\" = ?, \"Pkg44_HasHandling\" = ?, \"Pkg44_TrackNum\" = ?, \"Pkg45_CaseNum\" = ?, \"Pkg45_Type\" = ?, \"Pkg45_Wght\" = ?, \"Pkg45_Hght\" = ?, \"Pkg45_Wdth\" = ?, \"Pkg45_Lngth\" = ?, \"Pkg45_Value\" = ?, \"Pkg45_HasHandling\" = ?, \"Pkg45_TrackNum\" = ?, \"Pkg46_CaseNum\" = ?, \"Pkg46_Type\" = ?, \"Pkg46_Wght\" = ?, \"Pkg46_Hght\" = ?, \"Pkg46_Wdth\" = ?, \"Pkg46_Lngth\" = ?, \"Pkg46_Value\" = ?, \"Pkg46_HasHandling\" = ?, \"Pkg46_TrackNum\" = ?, \"Pkg47_CaseNum\" = ?, \"Pkg47_Type\" = ?, \"Pkg47_Wght\" = ?, \"Pkg47_Hght\" = ?, \"Pkg47_Wdth\" = ?, \"Pkg47_Lngth\" = ?, \"Pkg47_Value\" = ?, \"Pkg47_HasHandling\" = ?, \"Pkg47_TrackNum\" = ?, \"Pkg48_CaseNum\" = ?, \"Pkg48_Type\" = ?, \"Pkg48_Wght\" = ?, \"Pkg48_Hght\" = ?, \"Pkg48_Wdth\" = ?, \"Pkg48_Lngth\" = ?, \"Pkg48_Value\" = ?, \"Pkg48_HasHandling\" = ?, \"Pkg48_TrackNum\" = ?, \"Pkg49_CaseNum\" = ?, \"Pkg49_Type\" = ?, \"Pkg49_Wght\" = ?, \"Pkg49_Hght\" = ?, \"Pkg49_Wdth\" = ?, \"Pkg49_Lngth\" = ?, \"Pkg49_Value\" = ?, \"Pkg49_HasHandling\" = ?, \"Pkg49_TrackNum\" = ?, \"Pkg50_CaseNum\" = ?, \"Pkg50_Type\" = ?, \"Pkg50_Wght\" = ?, \"Pkg50_Hght\" = ?, \"Pkg50_Wdth\" = ?, \"Pkg50_Lngth\" = ?, \"Pkg50_Value\" = ?, \"Pkg50_HasHandling\" = ?, \"Pkg50_TrackNum\" = ?";
					break;

				default:
					// An unknown group throws instead of producing a SET list with no values to
					// bind.
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			return columns;
		}

		/// <summary>
		/// The columns that will be used in a WHERE sub-clause.
		/// This looks at its own key and extended ones.
		/// </summary>
		protected override string GetWhereClause()
		{
			// The base clause, if any, is kept and combined with this class's condition rather
			// than replaced.
			string clause = base.GetWhereClause();
			// Two positional placeholders: GUID first, then LastUpdateCounter, filled by :WhGUID
			// and :WhLastUpdateCounter in that order. The same text serves every group; the
			// counter value differs per group through the parameters.
			string guidClause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
			// With no base clause, the GUID and counter test is the whole WHERE clause.
			if (clause == null || clause.Length == 0)
			{
				clause = guidClause;
			}
			else
			{
				// Both parts are put in brackets so that an OR inside the base clause cannot
				// weaken the test. For example, base "A = ? OR B = ?" becomes "(A = ? OR B = ?)
				// AND ("GUID" = ? AND "LastUpdateCounter" = ?)".
				clause = string.Format("({0}) AND ({1})", clause, guidClause);
			}

			// The result always contains the GUID and counter test, whatever the base class
			// returns.
			return clause;
		}

		/// <summary>
		/// Stays null until Instance first runs, and is never reset afterwards. Volatile makes sure
		/// the unlocked read in Instance sees a fully published object.
		/// </summary>
		private static volatile UPSShipmentDLO s_DLO;
        /// <summary>
        /// A private object used only as the lock in Instance. Because it is never exposed, outside
        /// code cannot lock on it and hold up creation of the singleton.
        /// </summary>
        private static object s_syncRoot = new Object();
	}
}
