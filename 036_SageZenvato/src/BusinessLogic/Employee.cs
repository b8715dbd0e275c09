using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
	/// <summary>
	/// The Employee object.
	/// </summary>
	public partial class Employee : MaintenanceBusinessObject, IRecordNumberSupport, IIDCreatable, IKeyedData<KeyInfo<Guid>>
	{
		#region Interface Implementations

		#region IIDCreatable

		/// <summary>
		/// Check for a valid ID field.
		/// </summary>
		/// <param name="problemList">The validation problem list.</param>
		/// <returns>True if there were NO errors; False if there were errors.</returns>
		public virtual bool ValidateID(ValidationProblemList problemList)
		{
			Helpers.CheckForNullReference(problemList, "problemList");

			// check for a zero-length field
			if (ID == null || ID.Length == 0)
			{
				var problem = new ValidationProblemInvalidID(this);
				problem.Priority = 0;
				problemList.Add(problem);
			}
			else
			{
				Match match = Regex.Match(ID, ID_VALIDATE_PATTERN);
				// A failed Regex.Match returns Match.Empty, so any hit of the pattern is treated
				// as an invalid character in the ID.
				if (match != Match.Empty)
				{
					// The problem carries the first character of the matched text.
					ValidationProblemInvalidID problem = new ValidationProblemInvalidID(match.Value[0], this);
					problem.Priority = 0;
					problemList.Add(problem);
				}
			}

			return problemList.HadNoErrors;
		}

		#endregion

		#endregion

		#region Extensibility Methods

		/// <summary>
		/// Copies the contents of the entity identified by <paramref name="entity"/>
		/// to this entity, including its payroll fields, pay information and special fields.
		/// </summary>
		/// <param name="entity">The entity whose values are to be copied.</param>
		public override void SaveAsCopy(MaintenanceBusinessObject entity)
		{
			Employee fromEmployee = entity as Employee;
			if (fromEmployee != null)
			{
				Address1 = fromEmployee.Address1;
				Address2 = fromEmployee.Address2;
				City = fromEmployee.City;
				Country = fromEmployee.Country;
				Email = fromEmployee.Email;
				FirstName = fromEmployee.FirstName;
				LastName = fromEmployee.LastName;
				MI = fromEmployee.MI;
				Inactive = fromEmployee.Inactive;
				SSN = fromEmployee.SSN;
				State = fromEmployee.State;
				ZIP = fromEmployee.ZIP;
				PhoneNumber = fromEmployee.PhoneNumber;
				PayFrequency = fromEmployee.PayFrequency;
				PayStatus = fromEmployee.PayStatus;
				EmployeeOnly = fromEmployee.EmployeeOnly;
				SalesRepOnly = fromEmployee.SalesRepOnly;
				EmployeeAndSalesRep = fromEmployee.EmployeeAndSalesRep;
				HourlyEmpType = fromEmployee.HourlyEmpType;
				DefaultHour = fromEmployee.DefaultHour;
				BillingRate = fromEmployee.BillingRate;
				TaxState = fromEmployee.TaxState;
				TaxLocality = fromEmployee.TaxLocality;
				StateFilingstatus = fromEmployee.StateFilingstatus;
				LocalFilingStatus = fromEmployee.LocalFilingStatus;
				ExtraFIT = fromEmployee.ExtraFIT;
				ExtraSIT = fromEmployee.ExtraSIT;
				ExtraLIT = fromEmployee.ExtraLIT;
				Extra401k = fromEmployee.Extra401k;
				StateDependents = fromEmployee.StateDependents;
				LocalDependents = fromEmployee.LocalDependents;
				BasedOnTaxDate = fromEmployee.BasedOnTaxDate;
				FedUseHigherWH = fromEmployee.FedUseHigherWH;
				FedDependentAmt = fromEmployee.FedDependentAmt;
				FedDeductionAmt = fromEmployee.FedDeductionAmt;
				FedOtherIncomeAmt = fromEmployee.FedOtherIncomeAmt;

				// copy the PayrollFields
				for (int counter = 0; counter <= PRDefaults.NumberOfEmployeeFields + PRDefaults.NumberOfCompanyFields; counter++)
				{
					EmployeePayrollField field = PayrollFields[counter];
					EmployeePayrollField fromField = fromEmployee.PayrollFields[counter];

					if (field != null && fromField != null)
					{
						field.UseCustom = fromField.UseCustom;
						field.Calculateable = fromField.Calculateable;
						field.AccountRecordNumber = fromField.AccountRecordNumber;
						field.ContraAccountRecordNumber = fromField.ContraAccountRecordNumber;
						field.CalculationName = fromField.CalculationName;
						field.DefaultAmount = fromField.DefaultAmount;
						// The bit set is cloned so the two employees do not share one mutable
						// instance.
						field.FieldsForGross = (BitSet<PRFieldSetData>)fromField.FieldsForGross.Clone();
					}
				}

				CustomFields = fromEmployee.CustomFields;

				// Direct deposit settings are copied only when the source employee is newly added.
				// Otherwise this employee keeps its own settings.
				if (fromEmployee.IsAdded)
				{
					DirectdepositActive = fromEmployee.DirectdepositActive;
					CDirectDepositAccount = (EmployeeDirectDepositAccountArray)fromEmployee.CDirectDepositAccount.Clone();
				}
				ETimeBadgeNum = fromEmployee.ETimeBadgeNum;
				ETimeDept = fromEmployee.ETimeDept;
				ETimeEmpID = fromEmployee.ETimeEmpID;
				ETimeHomeTimeClock = fromEmployee.ETimeHomeTimeClock;
				ETimePayClass = fromEmployee.ETimePayClass;
				ETimeProfile = fromEmployee.ETimeProfile;
				FedAllowances = fromEmployee.FedAllowances;
				FedfilingStatus = fromEmployee.FedfilingStatus;
				HireDate = fromEmployee.HireDate;

				LocalAllowances = fromEmployee.LocalAllowances;
				// The loop runs over the source's count and indexes this list at the same
				// positions, so this list must have at least as many rows.
				for (int index = 0; index < fromEmployee.PayInfos.Count; index++)
				{
					EmployeePayInfo payInfo = PayInfos[index];
					EmployeePayInfo fromPayInfo = fromEmployee.PayInfos[index];

					if (payInfo != null && fromPayInfo != null)
					{
						payInfo.UseDefault = fromPayInfo.UseDefault;
						payInfo.AccountRecordNumber = fromPayInfo.AccountRecordNumber;
						payInfo.PayRate = fromPayInfo.PayRate;
					}
				}
				Retirement = fromEmployee.Retirement;
				StateAllowances = fromEmployee.StateAllowances;
				Statutory = fromEmployee.Statutory;
				TerminationDate = fromEmployee.TerminationDate;
				Type = fromEmployee.Type;
				BirthDate = fromEmployee.BirthDate;
				DEPFSAStatus = fromEmployee.DEPFSAStatus;
				Extra403b = fromEmployee.Extra403b;
				Extra408k = fromEmployee.Extra408k;
				Extra457b = fromEmployee.Extra457b;
				ExtraADOPTFSA = fromEmployee.ExtraADOPTFSA;
				ExtraDEPJOINTFSA = fromEmployee.ExtraDEPJOINTFSA;
				ExtraDEPFSA = fromEmployee.ExtraDEPFSA;
				ExtraIRA = fromEmployee.ExtraIRA;
				ExtraMEDFSA = fromEmployee.ExtraMEDFSA;
				ExtraR401k = fromEmployee.ExtraR401k;
				ExtraR403b = fromEmployee.ExtraR403b;
				ExtraRIRA = fromEmployee.ExtraRIRA;
				ExtraSickTimeAccrualMethod = fromEmployee.ExtraSickTimeAccrualMethod;
				ExtraSimple = fromEmployee.ExtraSimple;
				ExtraVacationAccrualMethod = fromEmployee.ExtraVacationAccrualMethod;
				Gender = fromEmployee.Gender;
				IsMedInsAvail = fromEmployee.IsMedInsAvail;
				IsW2viaEmail = fromEmployee.IsW2viaEmail;
				LastSickAccrualDate = fromEmployee.LastSickAccrualDate;
				LastVacationAccrualDate = fromEmployee.LastVacationAccrualDate;
				RehireDate = fromEmployee.RehireDate;
				SickAmount = fromEmployee.SickAmount;
				SickTimeAccrualCap = fromEmployee.SickTimeAccrualCap;
				Uses401k = fromEmployee.Uses401k;
				Uses403b = fromEmployee.Uses403b;
				Uses408k = fromEmployee.Uses408k;
				Uses457b = fromEmployee.Uses457b;
				UsesIRA = fromEmployee.UsesIRA;
				UsesR401k = fromEmployee.UsesR401k;
				UsesR403b = fromEmployee.UsesR403b;
				UsesRIRA = fromEmployee.UsesRIRA;
				UsesSimple = fromEmployee.UsesSimple;
				VacationAccrualCap = fromEmployee.VacationAccrualCap;
				VacationAmount = fromEmployee.VacationAmount;
				Suffix = fromEmployee.Suffix;
				NickName = fromEmployee.NickName;
				PhoneWork = fromEmployee.PhoneWork;
				PhoneMobile = fromEmployee.PhoneMobile;
				EmailHome = fromEmployee.EmailHome;
				EthnicOrigin = fromEmployee.EthnicOrigin;
				MaritalStatus = fromEmployee.MaritalStatus;
				EmergencyContactName = fromEmployee.EmergencyContactName;
				EmergencyContactRelationship = fromEmployee.EmergencyContactRelationship;
				EmergencyContactPhone1 = fromEmployee.EmergencyContactPhone1;
				EmergencyContactPhone2 = fromEmployee.EmergencyContactPhone2;
				EmploymentStatus = fromEmployee.EmploymentStatus;
				JobTitle = fromEmployee.JobTitle;
				JobCode = fromEmployee.JobCode;
				SupervisorGuid = fromEmployee.SupervisorGuid;
				Division = fromEmployee.Division;
				Location = fromEmployee.Location;
				Department = fromEmployee.Department;
				I9VerificationStatus = fromEmployee.I9VerificationStatus;
				I9ReverificationDate = fromEmployee.I9ReverificationDate;
				FedUseHigherWH = fromEmployee.FedUseHigherWH;
				UnusedBuffer1 = fromEmployee.UnusedBuffer1;
				UnusedBuffer2 = fromEmployee.UnusedBuffer2;
				ExpansionBuffer = fromEmployee.ExpansionBuffer;
				BasedOnTaxDate = fromEmployee.BasedOnTaxDate;
				HiredPriorTo2020 = fromEmployee.HiredPriorTo2020;
				FedDeductionAmt = fromEmployee.FedDeductionAmt;
				FedOtherIncomeAmt = fromEmployee.FedOtherIncomeAmt;
				SyncPriteBex = fromEmployee.SyncPriteBex;

				// Copy the list of PRSpecialFields from one to the other using a shallow copy, just copying the
				// field numbers instead of creating new objects that match them all.
				CopySpecialFields(fromEmployee.SpecialFields, this.SpecialFields);
			}
		}
		#endregion

		#region Helpers

		/// <summary>
		/// Initializes the <see cref="PayInfos"/> list with EmployeePayInfo items, where
		/// each item corresponds to the PayTypes associated with the specified <see cref="Employee.PayStatus"/>.
		/// Existing pay info rows replace the corresponding default rows.
		/// </summary>
		private void InitializePayInfos()
		{
			// This may be called as the business object is being loaded. Because this is not user-initiated,
			// we must protect the data.
			MyDHO.PushCurrentState();

			// Change tracking is off during the rebuild so that filling in defaults does not mark
			// the record as edited by the user. It is restored before the state is popped.
			TrackChanges = false;

			WageTypes payStatus = PayStatus;
			// For an existing record whose PayStatus has been edited, the stored status is used so
			// the default rows line up with the rate numbers already saved, not with the new
			// status.
			if (!IsAdded && ChangeList.ContainsKey("PayStatus"))
				payStatus = OriginalPayStatus;

			// matching PayTypes is there...
			PayTypesList matchingRows = PayTypes.GetPayTypeByWageType(payStatus);
			List<EmployeePayInfo> newList = new List<EmployeePayInfo>(matchingRows.Count);

			// populate a list with blank PayInfo objects
			for (int index = 0; index < matchingRows.Count; index++)
			{
				// Each new row is created against the PayInfos collection as a fresh entry and
				// starts with UseDefault set, taking the pay type's account.
				EmployeePayInfo newInfo = new EmployeePayInfo(PayInfos, "Data", true);
				newInfo.EmployeeRecordNumber = this.RecordNumber;
				newInfo.RateNumber = matchingRows[index].RateNumber;
				newInfo.UseDefault = true;
				newInfo.AccountRecordNumber = matchingRows[index].AccountRecordNumber;
				newList.Add(newInfo);
			}

			// loop thru the existing PayInfos and replace
			// the corresponding "new" row
			foreach (EmployeePayInfo entity in this.PayInfos)
			{
				// RateNumber is used as a zero-based position in the default list, so every
				// existing row must have 0 <= RateNumber < matchingRows.Count or the indexer
				// throws. If two rows share a RateNumber, the later one wins.
				newList[entity.RateNumber] = (EmployeePayInfo)entity.Clone();
			}

			// clear the old list items and replace them with the new list
			PayInfos.Clear();

			foreach (EmployeePayInfo entity in newList)
			{
				PayInfos.Add(entity);
			}

			TrackChanges = true;

			// Pop the current state off the stack, restoring state as necessary.
			MyDHO.PopSavedState();
		}

		// Initializes the PayrollFields collection with PRDefaults.NumberOfEmployeeFields + PRDefaults.NumberOfCompanyFields + 1
		// new items (0 to N) where each has its UseCustom property set to false. For each PayrollField that has a PayrollDefaults
		// description, the PayrollDefaults values will be copied in.
		private void InitializePayrollFields()
		{
			MyDHO.PushCurrentState();

			TrackChanges = false;

			// populate the new list
			int numberOfFields = PRDefaults.NumberOfEmployeeFields + PRDefaults.NumberOfCompanyFields;
			List<EmployeePayrollField> newList = new List<EmployeePayrollField>(numberOfFields);

			for (int counter = 0; counter <= numberOfFields; counter++)
			{
				EmployeePayrollField newItem = new EmployeePayrollField(PayrollFields, "Data", true);
				newItem.UseCustom = false;
				newItem.EmployeeRecordNumber = this.RecordNumber;
				newItem.FieldNumber = counter;

				// Only fields with a description in the payroll defaults receive default values.
				// Other slots stay blank apart from their number and the employee link.
				if (PRDefaults.Instance.Fields[counter].Description != string.Empty)
				{
					newItem.Calculateable = PRDefaults.Instance.Fields[counter].Calculateable;
					newItem.AccountRecordNumber = PRDefaults.Instance.Fields[counter].AccountRecordNumber;
					newItem.ContraAccountRecordNumber = PRDefaults.Instance.Fields[counter].ContraAccountRecordNumber;
					// A calculation name is taken only for calculable fields, leaving it empty
					// otherwise.
					if (newItem.Calculateable)
						newItem.CalculationName = PRDefaults.Instance.Fields[counter].CalculationName;
					newItem.DefaultAmount = PRDefaults.Instance.Fields[counter].DefaultAmount;

					// The defaults' bit set is cloned so that editing this employee cannot alter
					// the shared defaults.
					newItem.FieldsForGross = (BitSet<PRFieldSetData>)PRDefaults.Instance.Fields[counter].FieldsForGross.Clone();
				}

				newList.Add(newItem);
			}

			// loop thru the existing PayrollFields and replace
			// the corresponding "new" row
			foreach (EmployeePayrollField entity in this.PayrollFields)
			{
				// The default list holds fields 0 through N inclusive, so FieldNumber must fall in
				// 0..N or the indexer throws. If two rows share a FieldNumber, the later clone
				// wins.
				newList[entity.FieldNumber] = (EmployeePayrollField)entity.Clone();
			}

			// clear the old list items and replace them with the new list
			PayrollFields.Clear();

			foreach (EmployeePayrollField entity in newList)
			{
				PayrollFields.Add(entity);
			}

			TrackChanges = true;

			// Pop the current state off the stack, restoring state as necessary.
			MyDHO.PopSavedState();
		}

		/// <summary>
		/// Prunes default rows from <see cref="PayInfos"/>, removing added ones and deleting existing ones.
		/// </summary>
		private void TrimPayInfos()
		{
			List<EmployeePayInfo> toBeRemoved = new List<EmployeePayInfo>();
			List<EmployeePayInfo> toBeDeleted = new List<EmployeePayInfo>();

			foreach (EmployeePayInfo entity in this.PayInfos)
			{
				if (IsDefaultPayInfoRow(entity))
				{
					// Rows that exist only in memory (sparse or newly added) are removed from the
					// collection. Stored rows are deleted so that the removal reaches storage.
					if (entity.IsSparseRecord || entity.IsAdded)
					{
						toBeRemoved.Add(entity);
					}
					else
					{
						toBeDeleted.Add(entity);
					}
				}
				else if (entity.IsSparseRecord)
				{
					// This is a row that previously fit the profile for being removed since it is a defaults line, but
					// now, since the use default has been changed, we need to add it for real. If we don't do this
					// as we go through the set of rows below, this item won't be set again and its data will be lost.
					entity.ResetAsAdded();
				}
			}

			// Removal and deletion happen after the scan because the collection cannot be changed
			// while it is being enumerated.
			foreach (EmployeePayInfo entity in toBeRemoved)
			{
				PayInfos.Remove(entity);
			}

			foreach (EmployeePayInfo entity in toBeDeleted)
			{
				PayInfos.Delete(entity);
			}
		}


		/// <summary>
		/// Determines if the <see cref="EmployeePayInfo"/> item is the default type
		/// </summary>
		/// <param name="payInfo">The pay info item being checked</param>
		/// <returns>True if this is a default row, False otherwise</returns>
		private bool IsDefaultPayInfoRow(EmployeePayInfo payInfo)
		{
			// A row counts as default only when it uses the default and its rate is exactly zero.
			// A custom zero rate, or a default flag with a nonzero rate, is kept.
			return (payInfo.UseDefault
					&& payInfo.PayRate == Decimal.Zero
			);
		}

		/// <summary>
		/// Prunes rows that don't use custom values from <see cref="PayrollFields"/>, removing added ones and deleting existing ones.
		/// </summary>
		private void TrimPayrollFields()
		{
			List<EmployeePayrollField> toBeRemoved = new List<EmployeePayrollField>();
			List<EmployeePayrollField> toBeDeleted = new List<EmployeePayrollField>();

			foreach (EmployeePayrollField entity in this.PayrollFields)
			{
				// Any row not marked UseCustom is pruned, whatever values it holds.
				if (!entity.UseCustom)
				{
					if (entity.IsSparseRecord || entity.IsAdded)
					{
						toBeRemoved.Add(entity);
					}
					else
					{
						toBeDeleted.Add(entity);
					}
				}
				else if (entity.IsSparseRecord)
				{
					// This is a row that previously fit the profile for being removed since it is a defaults line, but
					// now, since the use default has been changed, we need to add it for real. If we don't do this
					// as we go through the set of rows below, this item won't be set again and its data will be lost.
					entity.ResetAsAdded();
				}
			}

			foreach (EmployeePayrollField entity in toBeRemoved)
			{
				PayrollFields.Remove(entity);
			}

			foreach (EmployeePayrollField entity in toBeDeleted)
			{
				PayrollFields.Delete(entity);
			}
		}

		/// <summary>
		/// This rebuilds the list with exactly SpecialFieldsMaxRangeLimit placeholders, numbered
		/// 1..limit. Each has zero allowances and zero additional withholding and is tied to
		/// parentGuid. Anything already in the list is discarded.
		/// </summary>
		private static void LoadDefaultSpecialFields(Guid parentGuid, EntityDHOList specialFields)
		{
			specialFields.Clear();
			int tempRecordNumberInitializer = TaxInfoDefaults.SpecialFieldsMaxRangeLimit;
			// Placeholder record numbers sit in a high band just under Int32.MaxValue. For
			// example, with a limit of 10 the start is 2147483597 and the records are
			// 2147483598..2147483607. The highest one is start + limit, which is 4 * limit below
			// Int32.MaxValue, so it cannot overflow for a positive limit.
			int startingRange = Int32.MaxValue - (5 * TaxInfoDefaults.SpecialFieldsMaxRangeLimit);

			for (int index = 0; index < tempRecordNumberInitializer; index++)
			{
				PRSpecialFieldsDHO specialField = new PRSpecialFieldsDHO();
				specialField.RecordNumber = index + 1 + startingRange;
				specialField.PRSpecialFieldNum = index + 1;
				specialField.EmployeeGUID = parentGuid;
				specialField.AddlWithholding = 0;
				specialField.Allowances = 0;
				specialFields.Add(specialField);
			}
		}

		/// <summary>
		/// Initializes the <see cref="SpecialFields"/> list of PRSpecialFields items,
		/// where each item corresponds to a PRSpecialField state value. Between one and TaxInfoDefaults.SpecialFieldsMaxRangeLimit of
		/// these PRSpecialFields objects would be copied into the class's underlying list. Any missing items would be created,
		/// and every item will end up being TaxInfoDefaults.SpecialFieldsMaxRangeLimit in count.
		/// </summary>
		private void InitializeSpecialFields()
		{
			// This may be called as the business object is being loaded. Because this is not user-initiated,
			// we must protect the data.
			MyDHO.PushCurrentState();

			TrackChanges = false;

			int maxRange = TaxInfoDefaults.SpecialFieldsMaxRangeLimit;
			// Slot i holds special field number i + 1. Empty slots are filled below, so the result
			// always has exactly maxRange items in field-number order.
			PRSpecialFields[] tempFieldsList = new PRSpecialFields[maxRange];
			int minAllowable = maxRange + 1;

			// Copy the actual contents of the list (will be from user input or API programmer) into the tempFieldsList.
			int count = SpecialFields.Count;
			for (int i = 0; i < maxRange && i < count; i++)
			{
				PRSpecialFields field = SpecialFields[i];
				// Only field numbers 1..maxRange are kept, each in slot number - 1. Other numbers
				// are dropped. If two items share a number, the later one wins. Items past the
				// first maxRange positions are never examined.
				if (field.PRSpecialFieldNum > 0 && field.PRSpecialFieldNum < minAllowable)
				{
					tempFieldsList[field.PRSpecialFieldNum - 1] = field;
				}
			}

			// Create and insert into tempFieldsList any items missing that should be there.
			int startingValue = Int32.MaxValue - (5 * TaxInfoDefaults.SpecialFieldsMaxRangeLimit);
			for (int i = 0; i < maxRange; i++)
			{
				if (tempFieldsList[i] == null)
				{
					tempFieldsList[i] = new PRSpecialFields();
					// Make the record numbers all be in an out-of-range high value.
					tempFieldsList[i].RecordNumber = i + 1 + startingValue;
					tempFieldsList[i].PRSpecialFieldNum = i + 1;
					tempFieldsList[i].EmployeeGUID = this.Guid;
					tempFieldsList[i].AddlWithholding = 0;
					tempFieldsList[i].Allowances = 0;
				}
			}

			// Clear the user-supplied items from the actual destination list.
			SpecialFields.Clear();

			// Copy the max number of allowable items of tempFieldsList into SpecialFields.
			foreach (PRSpecialFields entity in tempFieldsList)
			{
				SpecialFields.Add(entity);
			}

			TrackChanges = true;

			// Pop the current state off the stack, restoring state as necessary.
			MyDHO.PopSavedState();
		}

		/// <summary>
		/// Clone the fromSpecFlts into the toSpecFlts which initializes the toSpecFlts to no prior contents.
		/// </summary>
		/// <param name="fromSpecFlts">Source list of PRSpecialFields entities.</param>
		/// <param name="toSpecFlts">Destination list of PRSpecialFields entities.</param>
		private static void CloneSpecialFields(PRSpecialFieldsList fromSpecFlts, PRSpecialFieldsList toSpecFlts)
		{
			// The destination is emptied first, and each source item is cloned so the two lists
			// never share entities.
			toSpecFlts.Clear();
			foreach (PRSpecialFields fromEntity in fromSpecFlts)
			{
				PRSpecialFields toEntity = (PRSpecialFields)fromEntity.Clone();
				toSpecFlts.Add(toEntity);
			}
		}

		/// <summary>
		/// Copy the field number, allowances and additional withholding of each item in fromSpecFlts into the item at the same position in toSpecFlts.
		/// </summary>
		/// <param name="fromSpecFlts">Source list of PRSpecialFields entities.</param>
		/// <param name="toSpecFlts">Destination list of PRSpecialFields entities.</param>
		private static void CopySpecialFields(PRSpecialFieldsList fromSpecFlts, PRSpecialFieldsList toSpecFlts)
		{
			for (int index = 0; index < fromSpecFlts.Count; index++)
			{
				PRSpecialFields fromEntity = fromSpecFlts[index];
				PRSpecialFields toEntity = toSpecFlts[index];
				toEntity.PRSpecialFieldNum = fromEntity.PRSpecialFieldNum;
				toEntity.Allowances = fromEntity.Allowances;
				toEntity.AddlWithholding = fromEntity.AddlWithholding;
			}
		}

		/// <summary>
		/// Prunes rows from <see cref="SpecialFields"/> .
		/// </summary>
		private void TrimSpecialFields()
		{
			foreach (PRSpecialFields entity in this.SpecialFields)
			{
				// Only newly added special fields are touched. Existing ones are left as they are,
				// and no special field row is ever removed here.
				if (entity.IsAdded)
				{
					entity.ResetAsAdded();
				}
			}
		}
		#endregion

		#region Validation Routines
		/// <summary>
		/// An employee needs a valid ID.
		/// </summary>
		protected override bool ValidateBusinessRules(ValidationProblemList problemList)
		{
			bool valid = base.ValidateBusinessRules(problemList);
			if (valid)
			{
				valid = ValidateID(problemList);
			}
			return valid;
		}

		/// <summary>
		/// Validates the Employee for valid pay information fields.
		/// </summary>
		/// <param name="problemList">List of problem objects.</param>
		/// <returns>True if validated successfully. False on first failure.</returns>
		public bool ValidatePayInfo(ValidationProblemList problemList)
		{
			Helpers.CheckForNullReference(problemList, "problemList");

			// This value is 999999 with a scale of 2, that is 9999.99. Default hours must lie in
			// 0..9999.99 inclusive.
			decimal MAX_DEFAULT_HOUR = new decimal(999999, 0, 0, false, 2);

			// validate the default hour
			if (DefaultHour > MAX_DEFAULT_HOUR /* per tech doc */
				|| DefaultHour < Decimal.Zero)
			{
				ValidationProblemEmployee problem = new ValidationProblemEmployee(-1, this, ValidationProblemEmployee.EmployeeValidationType.PayInfo_InvalidDefaultHour);
				problem.MinMaxValue = new MinMaxValueProblemData<decimal>(0m, MAX_DEFAULT_HOUR, DefaultHour);
				problemList.Add(problem);
			}
			else
			{
				try
				{
					// Up to 20 non-default rows pass. The 21st and every later one each add an
					// over-limit problem.
					int counter = 1; // this is a one-based counter of how many PayInfo Rows we have encountered
					for (int index = 0; index < PayInfos.Count; index++)
					{
						if (!IsDefaultPayInfoRow(PayInfos[index]))
						{
							if (PayInfos[index].AccountRecordNumber == 0)
							{
								problemList.Add(new ValidationProblemEmployee(index, this, ValidationProblemEmployee.EmployeeValidationType.PayInfo_NoAccount));
								// The scan stops at the first non-default row without an account,
								// so later rows go unchecked.
								break;
							}

							// test for max allowed items
							if (counter > 20)
							{
								problemList.Add(new ValidationProblemEmployee(index, this, ValidationProblemEmployee.EmployeeValidationType.PayInfo_OverLimit));
							}
							else
							{
								// bump the counter up for the next check
								counter++;
							}
						}

						// This check runs on every row, default rows included. The first row whose
						// account is -1 stops the scan.
						if (PayInfos[index].AccountRecordNumber == -1)
						{
							problemList.Add(new ValidationProblemEmployee(index, this, ValidationProblemEmployee.EmployeeValidationType.PayInfo_NonexistantAccount));
							break;
						}
					}
				}
				catch (Exception e)
				{
					Log.Error(LogFile.LogCategory.BusinessLogic, "Pay Info validation problem: " + e.ToString());
					// Any exception during the scan is logged and reported as an over-limit
					// problem on the whole employee (index -1).
					problemList.Add(new ValidationProblemEmployee(-1, this, ValidationProblemEmployee.EmployeeValidationType.PayInfo_OverLimit));
				}
			}


			return problemList.HadNoErrors;
		}

		/// <summary>
		/// Validates the Employee for valid withholding information fields.
		/// </summary>
		/// <param name="problemList">List of problem objects.</param>
		/// <returns>True if validated successfully. False on first failure.</returns>
		public bool ValidateWithholdingInfo(ValidationProblemList problemList)
		{
			// validate the state filing status
			if (StateFilingstatus == 9999)
			{
				// Because of the else-if, at most one filing-status problem is reported. State is
				// checked before local.
				problemList.Add(new ValidationProblemEmployee(1, this, ValidationProblemEmployee.EmployeeValidationType.WithholdingInfoInvalidStatus));
			}
			else if (LocalFilingStatus == 9999)
			{
				problemList.Add(new ValidationProblemEmployee(2, this, ValidationProblemEmployee.EmployeeValidationType.WithholdingInfoInvalidStatus));
			}

			ValidationProblemEmployee problem = null;
			// Despite its name, this holds the offending percentage so that it can be reported as
			// the actual value.
			decimal maxAllowedValue = 0.0m;

			// Validate the contribution percentages. The first invalid one is reported together with its value.
			if (!IsPercentageValid(Extra401k))
			{
				problem = new ValidationProblemEmployee(5, this, ValidationProblemEmployee.EmployeeValidationType.WithholdingInfoInvalidPercentage);
				maxAllowedValue = Extra401k;
			}
			else if (!IsPercentageValid(Extra403b))
			{
				problem = new ValidationProblemEmployee(6, this, ValidationProblemEmployee.EmployeeValidationType.WithholdingInfoInvalidPercentage);
				maxAllowedValue = Extra403b;
			}
			else if (!IsPercentageValid(Extra408k))
			{
				problem = new ValidationProblemEmployee(7, this, ValidationProblemEmployee.EmployeeValidationType.WithholdingInfoInvalidPercentage);
				maxAllowedValue = Extra408k;
			}
			else if (!IsPercentageValid(Extra457b))
			{
				problem = new ValidationProblemEmployee(8, this, ValidationProblemEmployee.EmployeeValidationType.WithholdingInfoInvalidPercentage);
				maxAllowedValue = Extra457b;
			}
			else if (!IsPercentageValid(ExtraIRA))
			{
				problem = new ValidationProblemEmployee(9, this, ValidationProblemEmployee.EmployeeValidationType.WithholdingInfoInvalidPercentage);
				maxAllowedValue = ExtraIRA;
			}
			else if (!IsPercentageValid(ExtraR401k))
			{
				problem = new ValidationProblemEmployee(10, this, ValidationProblemEmployee.EmployeeValidationType.WithholdingInfoInvalidPercentage);
				maxAllowedValue = ExtraR401k;
			}
			else if (!IsPercentageValid(ExtraR403b))
			{
				problem = new ValidationProblemEmployee(11, this, ValidationProblemEmployee.EmployeeValidationType.WithholdingInfoInvalidPercentage);
				maxAllowedValue = ExtraR403b;
			}
			else if (!IsPercentageValid(ExtraRIRA))
			{
				problem = new ValidationProblemEmployee(12, this, ValidationProblemEmployee.EmployeeValidationType.WithholdingInfoInvalidPercentage);
				maxAllowedValue = ExtraRIRA;
			}
			else if (!IsPercentageValid(ExtraSimple))
			{
				problem = new ValidationProblemEmployee(13, this, ValidationProblemEmployee.EmployeeValidationType.WithholdingInfoInvalidPercentage);
				maxAllowedValue = ExtraSimple;
			}

			if (problem != null)
			{
				// The allowed range reported for every contribution percentage is 0 to 100.
				problem.MinMaxValue = new MinMaxValueProblemData<decimal>(0m, 100.00m, maxAllowedValue);
				problemList.Add(problem);
			}

			return problemList.HadNoErrors;
		}

		/// <summary>
		/// Validates the Employee for valid employee payroll fields.
		/// </summary>
		/// <param name="problemList">List of problem objects.</param>
		/// <returns>True if validated successfully. False on first failure.</returns>
		public bool ValidateEmployeeFieldsInfo(ValidationProblemList problemList)
		{
			// Fields 0 and 1 are skipped. The reported index is counted from startIndex, so field
			// 2 is reported as 0.
			const int startIndex = 2;

			// validate the items from the employee field list
			for (int counter = startIndex; counter <= PRDefaults.NumberOfEmployeeFields; counter++)
			{
				// Fields without a description in the payroll defaults are not validated.
				if (!String.IsNullOrEmpty(PRDefaults.Instance.Fields[counter].Description))
				{
					// A missing account is an error only for a custom, non-memo field. A -1
					// account is caught for any described field.
					if (PayrollFields[counter].AccountRecordNumber == 0 && PRDefaults.Instance.Fields[counter].Memo == false && PayrollFields[counter].UseCustom == true)
					{
						problemList.Add(new ValidationProblemEmployee(counter - startIndex, this,
																	ValidationProblemEmployee.EmployeeValidationType.EmployeeInfo_NoAccount));
					}
					else if (PayrollFields[counter].AccountRecordNumber == -1)
					{
						problemList.Add(new ValidationProblemEmployee(counter - startIndex, this,
																	ValidationProblemEmployee.EmployeeValidationType.EmployeeInfo_NonexistantAccount));
					}
					else if (PayrollFields[counter].UseCustom && PayrollFields[counter].Calculateable
							&& String.IsNullOrEmpty(PayrollFields[counter].CalculationName))
					{
						problemList.Add(new ValidationProblemEmployee(counter - startIndex, this,
																	ValidationProblemEmployee.EmployeeValidationType.EmployeeInfo_NoTaxName));
					}
				}
			}

			return problemList.HadNoErrors;
		}


		#endregion
	}
}
