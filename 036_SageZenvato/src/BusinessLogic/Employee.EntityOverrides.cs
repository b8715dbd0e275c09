/*
 * Wraps one employee record for the business layer, handing every database action to the shared
 * EmployeeDLO.Instance. Load, delete and exists calls are each offered for four kinds of key: the
 * string ID, the pair of Inactive and ID, the record number, and the Guid. Each Load overload
 * calls base.Load first and then PostPropertySet, in that order. When an employee is saved or
 * deleted, the class sends an AM notification through EventDispatcher. Incoming AM notifications
 * are turned back into the static EmployeeSaved and EmployeeDeleted events. A static flag,
 * s_registeredForLegacyEvents, is shared by both events so that the legacy notification handler is
 * registered no more than once.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// Provides a wrapping of an employee entity.
    /// </summary>
    /// <since>11.0.0.315</since>
    public partial class Employee : MaintenanceBusinessObject, IRecordNumberSupport, IIDCreatable, IKeyedData<KeyInfo<Guid>>
    {
        #region protected overrides of Entity class methods

        /// <summary>
        /// Create a new object of this type based on specific record from the database
        /// </summary>
        protected override Entity NewBasedOnCurrent()
        {
            // Passes this instance's DHO.Key to the Employee constructor, so the new entity is
            // built from the key of the current record and not from the property values held in
            // memory.
            return new Employee(DHO.Key);
        }

        #endregion

        #region keys
        #region public overrides for the Entity class methods
        /// <summary>
        /// Gets the full list of keys for this business object
        /// </summary>
        /// <returns></returns>
        /// <since>11.0.0.315</since>
        public override List<KeyInfoBase> GetKeys()
        {
            // Builds the keys in a fixed order: the composite (Inactive, ID), then RecordNumber,
            // then ID, then Guid, and after those any keys the base class adds. For example, an
            // active employee with ID "E100" and record number 7 gives [(false, "E100"), 7,
            // "E100", its Guid, ...base keys].
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();

            retVal.Add(new KeyInfo<bool, String>(Inactive, ID));
            retVal.Add(new KeyInfo<Int32>(RecordNumber));
            retVal.Add(new KeyInfo<String>(ID));
            retVal.Add(new KeyInfo<Guid>(Guid));

            List<KeyInfoBase> keys = base.GetKeys();

            // The base list is appended only when it is not null, because List.AddRange throws
            // ArgumentNullException on a null collection. An empty base list adds nothing, so the
            // result still holds the four employee keys.
            if (keys != null)
            {
                retVal.AddRange(keys);
            }

            return retVal;
        }
        #endregion

        #region public static methods
        /// <summary>
        /// Returns the enum for property name.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <since>11.0.0.315</since>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            // Maps a property name to its EmployeeProperty enum value by exact, case-sensitive
            // string match. Names must be spelled exactly as in the cases, including uneven casing
            // such as "DirectdepositActive", "FedfilingStatus" and "StateFilingstatus". For
            // example, "StateFilingStatus" does not match and falls to the default branch.
            switch (propertyName)
            {
                case "Address1":
                    return PropertyEnums.EmployeeProperty.Address1;

                case "Address2":
                    return PropertyEnums.EmployeeProperty.Address2;

                case "BillingRate":
                    return PropertyEnums.EmployeeProperty.BillingRate;

                case "BirthDate":
                    return PropertyEnums.EmployeeProperty.BirthDate;

                case "City":
                    return PropertyEnums.EmployeeProperty.City;

                case "Country":
                    return PropertyEnums.EmployeeProperty.Country;

                case "DefaultHour":
                    return PropertyEnums.EmployeeProperty.DefaultHour;

                case "Department":
                    return PropertyEnums.EmployeeProperty.Department;

                case "DEPFSAStatus":
                    return PropertyEnums.EmployeeProperty.DEPFSAStatus;

                case "DirectdepositActive":
                    return PropertyEnums.EmployeeProperty.DirectdepositActive;

                case "Division":
                    return PropertyEnums.EmployeeProperty.Division;

                case "Email":
                    return PropertyEnums.EmployeeProperty.Email;

                case "EmailHome":
                    return PropertyEnums.EmployeeProperty.EmailHome;

                case "EmergencyContactName":
                    return PropertyEnums.EmployeeProperty.EmergencyContactName;

                case "EmergencyContactPhone1":
                    return PropertyEnums.EmployeeProperty.EmergencyContactPhone1;

                case "EmergencyContactPhone2":
                    return PropertyEnums.EmployeeProperty.EmergencyContactPhone2;

                case "EmergencyContactRelationship":
                    return PropertyEnums.EmployeeProperty.EmergencyContactRelationship;

                case "EmployeeName":
                    return PropertyEnums.EmployeeProperty.EmployeeName;

                case "EmploymentStatus":
                    return PropertyEnums.EmployeeProperty.EmploymentStatus;

                case "EthnicOrigin":
                    return PropertyEnums.EmployeeProperty.EthnicOrigin;

                case "ETimeBadgeNum":
                    return PropertyEnums.EmployeeProperty.ETimeBadgeNum;

                case "ETimeDept":
                    return PropertyEnums.EmployeeProperty.ETimeDept;

                case "ETimeEmpID":
                    return PropertyEnums.EmployeeProperty.ETimeEmpID;

                case "ETimeHomeTimeClock":
                    return PropertyEnums.EmployeeProperty.ETimeHomeTimeClock;

                case "ETimePayClass":
                    return PropertyEnums.EmployeeProperty.ETimePayClass;

                case "ETimeProfile":
                    return PropertyEnums.EmployeeProperty.ETimeProfile;

                case "Extra401k":
                    return PropertyEnums.EmployeeProperty.Extra401k;

                case "Extra403b":
                    return PropertyEnums.EmployeeProperty.Extra403b;

                case "Extra408k":
                    return PropertyEnums.EmployeeProperty.Extra408k;

                case "Extra457b":
                    return PropertyEnums.EmployeeProperty.Extra457b;

                case "ExtraADOPTFSA":
                    return PropertyEnums.EmployeeProperty.ExtraADOPTFSA;

                case "ExtraDEPFSA":
                    return PropertyEnums.EmployeeProperty.ExtraDEPFSA;

                case "ExtraDEPJOINTFSA":
                    return PropertyEnums.EmployeeProperty.ExtraDEPJOINTFSA;

                case "ExtraFIT":
                    return PropertyEnums.EmployeeProperty.ExtraFIT;

                case "ExtraIRA":
                    return PropertyEnums.EmployeeProperty.ExtraIRA;

                case "ExtraLIT":
                    return PropertyEnums.EmployeeProperty.ExtraLIT;

                case "ExtraMEDFSA":
                    return PropertyEnums.EmployeeProperty.ExtraMEDFSA;

                case "ExtraR401k":
                    return PropertyEnums.EmployeeProperty.ExtraR401k;

                case "ExtraR403b":
                    return PropertyEnums.EmployeeProperty.ExtraR403b;

                case "ExtraRIRA":
                    return PropertyEnums.EmployeeProperty.ExtraRIRA;

                case "ExtraSickTimeAccrualMethod":
                    return PropertyEnums.EmployeeProperty.ExtraSickTimeAccrualMethod;

                case "ExtraSimple":
                    return PropertyEnums.EmployeeProperty.ExtraSimple;

                case "ExtraSIT":
                    return PropertyEnums.EmployeeProperty.ExtraSIT;

                // The order of the cases has no effect on the result. UnusedBuffer2 sitting among
                // the Extra entries changes nothing, because every case returns straight away on
                // its own match.
                case "UnusedBuffer2":
                    return PropertyEnums.EmployeeProperty.UnusedBuffer2;

                case "ExtraVacationAccrualMethod":
                    return PropertyEnums.EmployeeProperty.ExtraVacationAccrualMethod;

                case "FedAllowances":
                    return PropertyEnums.EmployeeProperty.FedAllowances;

                case "FedfilingStatus":
                    return PropertyEnums.EmployeeProperty.FedfilingStatus;

                case "FirstName":
                    return PropertyEnums.EmployeeProperty.FirstName;

                case "Gender":
                    return PropertyEnums.EmployeeProperty.Gender;

                case "Guid":
                    return PropertyEnums.EmployeeProperty.Guid;

                case "HireDate":
                    return PropertyEnums.EmployeeProperty.HireDate;

                case "HourlyEmpType":
                    return PropertyEnums.EmployeeProperty.HourlyEmpType;

                case "I9ReverificationDate":
                    return PropertyEnums.EmployeeProperty.I9ReverificationDate;

                case "I9VerificationStatus":
                    return PropertyEnums.EmployeeProperty.I9VerificationStatus;

                case "ID":
                    return PropertyEnums.EmployeeProperty.ID;

                case "Inactive":
                    return PropertyEnums.EmployeeProperty.Inactive;

                case "IsEmployee":
                    return PropertyEnums.EmployeeProperty.IsEmployee;

                case "IsMedInsAvail":
                    return PropertyEnums.EmployeeProperty.IsMedInsAvail;

                case "IsSalesRep":
                    return PropertyEnums.EmployeeProperty.IsSalesRep;

                case "IsW2viaEmail":
                    return PropertyEnums.EmployeeProperty.IsW2viaEmail;

                case "JobCode":
                    return PropertyEnums.EmployeeProperty.JobCode;

                case "JobTitle":
                    return PropertyEnums.EmployeeProperty.JobTitle;

                case "LastName":
                    return PropertyEnums.EmployeeProperty.LastName;

                case "LastSickAccrualDate":
                    return PropertyEnums.EmployeeProperty.LastSickAccrualDate;

                case "LastVacationAccrualDate":
                    return PropertyEnums.EmployeeProperty.LastVacationAccrualDate;

                case "LocalAllowances":
                    return PropertyEnums.EmployeeProperty.LocalAllowances;

                case "LocalFilingStatus":
                    return PropertyEnums.EmployeeProperty.LocalFilingStatus;

                case "Location":
                    return PropertyEnums.EmployeeProperty.Location;

                case "MaritalStatus":
                    return PropertyEnums.EmployeeProperty.MaritalStatus;

                case "MI":
                    return PropertyEnums.EmployeeProperty.MI;

                case "NextReviewDate":
                    return PropertyEnums.EmployeeProperty.NextReviewDate;

                case "NickName":
                    return PropertyEnums.EmployeeProperty.NickName;

                case "PayFrequency":
                    return PropertyEnums.EmployeeProperty.PayFrequency;

                case "PayStatus":
                    return PropertyEnums.EmployeeProperty.PayStatus;

                case "PhoneMobile":
                    return PropertyEnums.EmployeeProperty.PhoneMobile;

                case "PhoneNumber":
                    return PropertyEnums.EmployeeProperty.PhoneNumber;

                case "PhoneWork":
                    return PropertyEnums.EmployeeProperty.PhoneWork;

                case "PhotoGuid":
                    return PropertyEnums.EmployeeProperty.PhotoGuid;

                case "RecordNumber":
                    return PropertyEnums.EmployeeProperty.RecordNumber;

                case "RehireDate":
                    return PropertyEnums.EmployeeProperty.RehireDate;

                case "Retirement":
                    return PropertyEnums.EmployeeProperty.Retirement;

                case "Revision":
                    return PropertyEnums.EmployeeProperty.Revision;

                case "SickAmount":
                    return PropertyEnums.EmployeeProperty.SickAmount;

                case "SickTimeAccrualCap":
                    return PropertyEnums.EmployeeProperty.SickTimeAccrualCap;

                case "UnusedBuffer1":
                    return PropertyEnums.EmployeeProperty.UnusedBuffer1;

                case "SSN":
                    return PropertyEnums.EmployeeProperty.SSN;

                case "State":
                    return PropertyEnums.EmployeeProperty.State;

                case "StateAllowances":
                    return PropertyEnums.EmployeeProperty.StateAllowances;

                case "StateFilingstatus":
                    return PropertyEnums.EmployeeProperty.StateFilingstatus;

                case "Statutory":
                    return PropertyEnums.EmployeeProperty.Statutory;

                case "Suffix":
                    return PropertyEnums.EmployeeProperty.Suffix;

                case "SupervisorGuid":
                    return PropertyEnums.EmployeeProperty.SupervisorGuid;

                case "TaxLocality":
                    return PropertyEnums.EmployeeProperty.TaxLocality;

                case "TaxState":
                    return PropertyEnums.EmployeeProperty.TaxState;

                case "TerminationDate":
                    return PropertyEnums.EmployeeProperty.TerminationDate;

                case "Type":
                    return PropertyEnums.EmployeeProperty.Type;

                case "Uses401k":
                    return PropertyEnums.EmployeeProperty.Uses401k;

                case "Uses403b":
                    return PropertyEnums.EmployeeProperty.Uses403b;

                case "Uses408k":
                    return PropertyEnums.EmployeeProperty.Uses408k;

                case "Uses457b":
                    return PropertyEnums.EmployeeProperty.Uses457b;

                case "UsesIRA":
                    return PropertyEnums.EmployeeProperty.UsesIRA;

                case "UsesR401k":
                    return PropertyEnums.EmployeeProperty.UsesR401k;

                case "UsesR403b":
                    return PropertyEnums.EmployeeProperty.UsesR403b;

                case "UsesRIRA":
                    return PropertyEnums.EmployeeProperty.UsesRIRA;

                case "UsesSimple":
                    return PropertyEnums.EmployeeProperty.UsesSimple;

                case "VacationAccrualCap":
                    return PropertyEnums.EmployeeProperty.VacationAccrualCap;

                case "VacationAmount":
                    return PropertyEnums.EmployeeProperty.VacationAmount;

                case "ZIP":
                    return PropertyEnums.EmployeeProperty.ZIP;

                case "StateDependents":
                    return PropertyEnums.EmployeeProperty.StateDependents;

                case "LocalDependents":
                    return PropertyEnums.EmployeeProperty.LocalDependents;

                case "FedUseHigherWH":
                    return PropertyEnums.EmployeeProperty.FedUseHigherWH;

                case "FedDependentAmt":
                    return PropertyEnums.EmployeeProperty.FedDependentAmt;

                case "FedOtherIncomeAmt":
                    return PropertyEnums.EmployeeProperty.FedOtherIncomeAmt;

                case "FedDeductionAmt":
                    return PropertyEnums.EmployeeProperty.FedDeductionAmt;

                case "BasedOnTaxDate":
                    return PropertyEnums.EmployeeProperty.BasedOnTaxDate;

                case "ERMID":
                    return PropertyEnums.EmployeeProperty.ERMID;

                case "SyncPriteBex":
                    return PropertyEnums.EmployeeProperty.SyncPriteBex;

                case "ExpansionBuffer":
                    return PropertyEnums.EmployeeProperty.ExpansionBuffer;

                // Any name not listed throws instead of returning a value. A null name matches no
                // case and also lands here, and string concatenation turns null into empty text,
                // which gives "Property  is unknown.".
                default:
                    throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }
        #endregion

        #region basic key support
        /// <summary>
        /// Deletes a Employee using the Employee ID.
        /// </summary>
        /// <param name="id"></param>
        /// <since>11.0.0.315</since>
        public static void DeleteEmployee(String id)
        {
            // Sends the delete straight to the DLO using a string ID key, without loading an
            // Employee instance first.
            EmployeeDLO.Instance.Delete(new KeyInfo<String>(id));
        }

        /// <summary>
        /// Loads the Employee entity with the passed in values.
        /// </summary>
        /// <param name="id"></param>
        /// <since>11.0.0.315</since>
        public override void Load(String id)
        {
            // After the record for this ID is loaded, PostPropertySet is called with an empty
            // property name and a null value. Every Load overload here takes this same step right
            // after base.Load. Keep that order so the hook runs against the values just loaded.
            base.Load(new KeyInfo<String>(id));
            PostPropertySet(String.Empty, null);
        }

        /// <summary>
        /// Determines if any Employee entities in the database are described
        /// by the passed in keys.
        /// </summary>
        /// <param name="id"></param>
        /// <since>11.0.0.315</since>
        public static Boolean DoesEmployeeExist(String id)
        {
            // Wraps the ID in a KeyInfo<String> and asks the shared DoesEntityExist helper to
            // check it against EmployeeDLO.Instance. No Employee instance is created for the
            // check.
            KeyInfo<String> key = new KeyInfo<String>(id);

            return DoesEntityExist(key, EmployeeDLO.Instance);
        }
        #endregion // End basic key support

        #region multiple keys
        #region key is [bool.String]
        /// <summary>
        /// Deletes a Employee using the Employee Inactive and ID.
        /// </summary>
        /// <param name="inactive"></param>
        /// <param name="id"></param>
        /// <since>11.0.0.315</since>
        public static void DeleteEmployee(Boolean inactive, String id)
        {
            // The (Inactive, ID) pair matches the first key that GetKeys returns. The inactive
            // flag is part of the lookup, so passing the wrong flag for an ID targets a different
            // key.
            EmployeeDLO.Instance.Delete(new KeyInfo<Boolean, String>(inactive, id));
        }

        /// <summary>
        /// Loads the Employee entity with the passed in values.
        /// </summary>
        /// <param name="inactive"></param>
        /// <param name="id"></param>
        /// <since>11.0.0.315</since>
        public void Load(Boolean inactive, String id)
        {
            // Unlike Load(String) and Load(Guid), this overload is not an override. It is reached
            // only through an Employee reference, yet it ends with the same PostPropertySet step.
            base.Load(new KeyInfo<Boolean, String>(inactive, id));
            PostPropertySet(String.Empty, null);
        }

        /// <summary>
        /// Determines if any Employee entities in the database are described
        /// by the passed in keys.
        /// </summary>
        /// <param name="inactive"></param>
        /// <param name="id"></param>
        /// <since>11.0.0.315</since>
        public static Boolean DoesEmployeeExist(Boolean inactive, String id)
        {
            // The key must pair the same Inactive value and ID that the stored record has for this
            // check to find it.
            KeyInfo<Boolean, String> key = new KeyInfo<Boolean, String>(inactive, id);

            return DoesEntityExist(key, EmployeeDLO.Instance);
        }
        #endregion // End key is [bool.String]

        #region key is [RecordNumber]
        /// <summary>
        /// Deletes a Employee using the Employee RecordNumber.
        /// </summary>
        /// <param name="recordNumber"></param>
        /// <since>11.0.0.315</since>
        public static void DeleteEmployee(Int32 recordNumber)
        {
            // Deletes by record number through a KeyInfo<Int32>, the second key in the GetKeys
            // list.
            EmployeeDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
        }

        /// <summary>
        /// Loads the Employee entity with the passed in values.
        /// </summary>
        /// <param name="recordNumber"></param>
        /// <since>11.0.0.315</since>
        public void Load(Int32 recordNumber)
        {
            // Loads by record number and then runs the same PostPropertySet step as the other Load
            // overloads.
            base.Load(new KeyInfo<Int32>(recordNumber));
            PostPropertySet(String.Empty, null);
        }

        /// <summary>
        /// Determines if any Employee entities in the database are described
        /// by the passed in keys.
        /// </summary>
        /// <param name="recordNumber"></param>
        /// <since>11.0.0.315</since>
        public static Boolean DoesEmployeeExist(Int32 recordNumber)
        {
            // Builds an Int32 key so the record number is looked up through the same generic
            // existence check as the other keys.
            KeyInfo<Int32> key = new KeyInfo<Int32>(recordNumber);

            return DoesEntityExist(key, EmployeeDLO.Instance);
        }
        #endregion // End key is [RecordNumber]

        #region key is [Guid]
        /// <summary>
        /// Deletes a Employee using the Employee Guid.
        /// </summary>
        /// <param name="guid"></param>
        /// <since>11.0.0.315</since>
        public static void DeleteEmployee(Guid guid)
        {
            // Deletes by Guid. This is the same Guid key type that OnSaved and OnDeleted send in
            // their notifications.
            EmployeeDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        /// <summary>
        /// Loads the Employee entity with the passed in values.
        /// </summary>
        /// <param name="guid"></param>
        /// <since>11.0.0.315</since>
        public override void Load(Guid guid)
        {
            // Overrides the base Guid load so that PostPropertySet also runs after loading by
            // Guid.
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        /// <summary>
        /// Determines if any Employee entities in the database are described
        /// by the passed in keys.
        /// </summary>
        /// <param name="guid"></param>
        /// <since>11.0.0.315</since>
        public static Boolean DoesEmployeeExist(Guid guid)
        {
            // Checks by Guid through DoesEntityExist with the employee DLO.
            KeyInfo<Guid> key = new KeyInfo<Guid>(guid);

            return DoesEntityExist(key, EmployeeDLO.Instance);
        }
        #endregion // End key is [Guid]
        #endregion
        #endregion

        #region methods that tell if any objects exist
        /// <summary>
        /// Returns an indication of whether or not there are any Employee
        /// objects in the system. This method uses its own database context
        /// object.
        /// </summary>
        /// <returns></returns>
        /// <since>11.0.0.315</since>
        public static Boolean DoesAnyExist()
        {
            // Routes to the private overload, which opens its own operation context and disposes
            // it once the query returns.
            return DoesAnyExist(EmployeeDLO.Instance);
        }

        /// <summary>
        /// Returns an indication of whether or not there are any
        /// Employee objects in the system. This method uses the passed
        /// in database operation context object.
        /// </summary>
        /// <param name="dbOperation">
        /// The database operation context to use to perform the operation.
        /// </param>
        /// <returns></returns>
        /// <since>11.0.0.315</since>
        public static Boolean DoesAnyExist(DbOperationContext dbOperation)
        {
            // Uses the caller's context and does not dispose it. The caller keeps ownership of
            // dbOperation and must dispose it.
            return DoesAnyExist(EmployeeDLO.Instance, dbOperation);
        }

        private static Boolean DoesAnyExist(EmployeeDLO dlo)
        {
            // The using block disposes the context it opened, even when DoesAnyExist throws. The
            // result is returned from inside the block, before disposal happens.
            using (DbOperationContext operation =
                DbManager.Instance.GetOperationContext(true))
            {
                return DoesAnyExist(dlo, operation);
            }
        }

        /// <summary>
        /// Both public DoesAnyExist paths end here, so the actual query is made in one place, on
        /// the DLO.
        /// </summary>
        private static Boolean DoesAnyExist(EmployeeDLO dlo,
            DbOperationContext dbOperation)
        {
            return dlo.DoesAnyExist(dbOperation);
        }
        #endregion // End methods that tell if any objects exist


        #region functions to perform key translations
        /// <summary>
        /// Translates from one key type to another key type.
        /// </summary>
        /// <typeparam name="T">
        /// The specific type of key to convert to.
        /// </typeparam>
        /// <param name="fromKey"></param>
        /// <returns></returns>
        /// <since>11.0.0.315</since>
        public static T TranslateKeyTo<T>(KeyInfoBase fromKey)
            where T : KeyInfoBase, new()
        {
            // Opens a short-lived context for the translation and disposes it when the DLO
            // returns. T must be a KeyInfoBase subtype with a parameterless constructor. For
            // example, TranslateKeyTo<KeyInfo<Guid>>(new KeyInfo<String>("E100")) asks the DLO for
            // the Guid key of the employee whose ID is "E100".
            using (DbOperationContext operation =
                DbManager.Instance.GetOperationContext(true))
            {
                return EmployeeDLO.Instance.TranslateKeyTo<T>(fromKey,
                    operation);
            }
        }
        #endregion // End functions to perform key translations



        #region events for when the db is updated
        /// <summary>
        /// This event fires when an AM has responded to a notification from this
        /// layer about a change being made to the framework. The AM will call back into the
        /// application layer and handle this event.
        /// </summary>
        /// <param name="sender">
        /// The object that is asking for the notification to be fired.
        /// </param>
        /// <param name="e">
        /// The data associated with the event.
        /// </param>
        /// <since>11.0.0.315</since>
        private static void OnLegacyNotificationEvent(object sender,
            LegacyChangeNotificationEventArgs e)
        {
            // Turns an incoming AM notification into the static Employee events. The Guid from
            // e.Data.GuidKey becomes the key. An insert raises the saved event with true and an
            // update raises it with false. A delete raises the deleted event. Any other
            // notification type matches no case and is ignored.
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);

            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(Employee), true,
                        key, e.Data.Status);
                    break;

                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(Employee), false,
                        key, e.Data.Status);
                    break;

                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(Employee), key,
                        e.Data.Status);
                    break;
            }
        }

        /// <summary>
        /// This is the virtual event handler for indicating that the data
        /// for this object was saved.
        /// </summary>
        /// <since>11.0.0.315</since>
        protected override void OnSaved(BatchSequence sequence)
        {
            // The base handler runs first, and IsAdded is read only after it, so the
            // insert-or-update choice depends on the state IsAdded holds at that point.
            base.OnSaved(sequence);

            // The default is update. It changes to insert only when IsAdded is true, so a save of
            // a record that already exists is reported as AMUpdate.
            AMNotificationType type = AMNotificationType.AMUpdate;

            if (IsAdded)
            {
                type = AMNotificationType.AMInsert;
            }

            // Sends the string ID key and the Guid key together. The as cast gives null instead of
            // throwing when KeyAsBaseType is not a KeyInfo<Guid>.
            EventDispatcher.Instance.TransmitAMNotification(typeof(Employee),
                type, new KeyInfo<String>(ID),
                KeyAsBaseType as KeyInfo<Guid>);
        }

        /// <summary>
        /// This is the virtual event handler for indicating that the data
        /// for this object was deleted.
        /// </summary>
        /// <param name="key">
        /// The key of the object to be transmitted.
        /// </param>
        /// <since>11.0.0.315</since>
        protected override void OnDeleted(KeyInfoBase key,
            BatchSequence sequence)
        {
            // The base delete handling runs before the notification goes out, the same order
            // OnSaved uses.
            base.OnDeleted(key, sequence);
            // The notification is built from this instance's ID and KeyAsBaseType, not from the
            // key parameter. It therefore carries the identity of the object whose delete is being
            // handled.
            EventDispatcher.Instance.TransmitAMNotification(typeof(Employee),
                AMNotificationType.AMDelete,
                new KeyInfo<String>(ID),
                KeyAsBaseType as KeyInfo<Guid>);
        }

        /// <summary>
        /// This event is fired when something creates or updates a Employee.
        /// </summary>
        /// <since>11.0.0.315</since>
        public static event SavedEventHandler EmployeeSaved
        {
            add
            {
                // Adds the subscriber to the static saved list first. The legacy notification
                // handler is then registered only if neither this event nor EmployeeDeleted has
                // registered it already, so the shared flag keeps it from being added twice.
                AddStaticSavedEventHandler(value, typeof(Employee));

                if (s_registeredForLegacyEvents == false)
                {
                    EventDispatcher.Instance.AddNotificationHandler(
                        OnLegacyNotificationEvent, typeof(Employee));

                    s_registeredForLegacyEvents = true;
                }
            }

            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(Employee));

                // The legacy handler stays registered while any saved or deleted subscriber
                // remains. It is removed, and the flag cleared, only after the last subscriber of
                // both events has gone.
                if (HasStaticSavedEventHandler(typeof(Employee)) == false &&
                    HasStaticDeletedEventHandler(typeof(Employee)) == false)
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(
                        OnLegacyNotificationEvent, typeof(Employee));

                    s_registeredForLegacyEvents = false;
                }
            }
        }

        /// <summary>
        /// This event is fired when something deletes a Employee.
        /// </summary>
        /// <since>11.0.0.315</since>
        public static event DeletedEventHandler EmployeeDeleted
        {
            add
            {
                // This works the same way as the saved event. Subscribing to either event turns on
                // the single shared legacy handler.
                AddStaticDeletedEventHandler(value, typeof(Employee));

                if (s_registeredForLegacyEvents == false)
                {
                    EventDispatcher.Instance.AddNotificationHandler(
                        OnLegacyNotificationEvent, typeof(Employee));

                    s_registeredForLegacyEvents = true;
                }
            }

            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(Employee));

                // Both lists are checked again, so removing the last deleted subscriber keeps the
                // legacy handler in place while saved subscribers still exist.
                if (HasStaticSavedEventHandler(typeof(Employee)) == false &&
                    HasStaticDeletedEventHandler(typeof(Employee)) == false)
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(
                        OnLegacyNotificationEvent, typeof(Employee));

                    s_registeredForLegacyEvents = false;
                }
            }
        }
        #endregion // End events for when the db is updated

        #region validation
        /// <summary>
        /// Gives each group of validation problems a fixed integer rank, from 0 for ID to 6 for
        /// Earnings. Any code that orders problems by this value places lower numbers ahead of
        /// higher ones.
        /// </summary>
        private enum ValidationProblemListPriority : int
        {
            ID = 0,
            PayInfo = 1,
            WithholdingInfo = 2,
            EmployeeFieldsInfo = 3,
            EmployerFieldsInfo = 4,
            DirectDepositInfo = 5,
            Earnings = 6,
        }
        #endregion // End validation
    }
}
