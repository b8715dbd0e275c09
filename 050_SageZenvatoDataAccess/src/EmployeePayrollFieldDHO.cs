using System;
using System.Diagnostics;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// DataHolderObject for storing EmployeePayrollFields.  This class is the data holder object for the
	/// EmployeePayrollField object.  It is responsible for storing data for the object, but the actual
	/// publishing of data to the database, in the form of inserts, updates, and deletes is implemented
	/// in the corresponding EmployeePayrollFieldDLO.  Properties from this class may also be used to
	/// create filters for the EmployeePayrollFieldDLO. This class defines the available data fields to be used for the
	/// corresponding object, including types, and certain related information.
	/// </summary>
	[Serializable]
	public class EmployeePayrollFieldDHO : ZenvatoDHO
	{
		#region Private Data Members

		/// <summary>Contains the value of the property RecordNumber</summary>
		private int m_recordNumber;
		/// <summary>Contains the value of the property Guid</summary>
		private Guid m_guid = Guid.Empty;
		/// <summary>Contains the value of the property EmployeeRecordNumber</summary>
		private int m_employeeRecordNumber;
		/// <summary>Contains the value of the property FieldNumber</summary>
		private int m_fieldNumber;
		/// <summary>Contains the value of the property UseCustom</summary>
		private bool m_useCustom;
		/// <summary>Contains the value of the property AccountRecordNumber</summary>
		private int m_accountRecordNumber;
		/// <summary>Contains the value of the property Calculateable</summary>
		private bool m_calculateable;
		/// <summary>Contains the value of the property CalculationName</summary>
		private string m_calculationName = string.Empty;
		/// <summary>Contains the value of the property DefaultAmount</summary>
		private decimal m_defaultAmount;
		/// <summary>Contains the value of the property FieldsForGross</summary>
		private PRFieldSetData m_fieldsForGross;
		/// <summary>Contains the value of the property ContraAccountRecordNumber</summary>
		private int m_contraAccountRecordNumber;

		#endregion // Private Data Members

		#region Construction

		/// <summary>
		/// Creates a new instance of EmployeePayrollFieldDHO and initializes values
		/// to those found in corresponding designer table.
		/// </summary>
		public EmployeePayrollFieldDHO()
		{
		}

		#endregion // Construction
		/// <summary>
		/// Returns a Key object to be used for Unique Identification
		/// </summary>
		public override KeyInfoBase Key
		{
			// The key is built from Guid, so asking for Key on a new DHO also gives it a permanent
			// Guid.
			get { return new KeyInfo<Guid>(Guid); }
		}

		#region General Properties

		/// <summary>Record Number</summary>
		public int RecordNumber
		{
			[DebuggerStepThrough]
			get { return m_recordNumber; }
			[DebuggerStepThrough]
			set { m_recordNumber = value; }
		}


		/// <summary>Unique Identifier</summary>
		public Guid Guid
		{
			// Reading Guid assigns a new random value when it is empty and keeps it from then on.
			// The first read therefore fixes the identity, and setting Guid.Empty causes a
			// different new value on the next read.
			get { return m_guid = (m_guid == Guid.Empty) ? Guid.NewGuid() : m_guid; }
			[DebuggerStepThrough]
			set { m_guid = value; }
		}


		/// <summary>Employee the PayrollField belongs to</summary>
		public int EmployeeRecordNumber
		{
			[DebuggerStepThrough]
			get { return m_employeeRecordNumber; }
			[DebuggerStepThrough]
			set { m_employeeRecordNumber = value; }
		}

		/// <summary>FieldNumber</summary>
		public int FieldNumber
		{
			[DebuggerStepThrough]
			get { return m_fieldNumber; }
			[DebuggerStepThrough]
			set { m_fieldNumber = value; }
		}


		/// <summary>UseCustom</summary>
		public bool UseCustom
		{
			[DebuggerStepThrough]
			get { return m_useCustom; }
			[DebuggerStepThrough]
			set { m_useCustom = value; }
		}


		/// <summary>Default Account to use for payroll field</summary>
		public int AccountRecordNumber
		{
			[DebuggerStepThrough]
			get { return m_accountRecordNumber; }
			[DebuggerStepThrough]
			set { m_accountRecordNumber = value; }
		}

		/// <summary>Calculateable</summary>
		public bool Calculateable
		{
			[DebuggerStepThrough]
			get { return m_calculateable; }
			[DebuggerStepThrough]
			set { m_calculateable = value; }
		}


		/// <summary>Name of calculation billing days</summary>
		public string CalculationName
		{
			[DebuggerStepThrough]
			get { return m_calculationName; }
			[DebuggerStepThrough]
			set { m_calculationName = value; }
		}


		/// <summary>Default amount for the field</summary>
		public decimal DefaultAmount
		{
			[DebuggerStepThrough]
			get { return m_defaultAmount; }
			[DebuggerStepThrough]
			set { m_defaultAmount = value; }
		}

		/// <summary>ContraAccountRecordNumber</summary>
		public int ContraAccountRecordNumber
		{
			[DebuggerStepThrough]
			get { return m_contraAccountRecordNumber; }
			[DebuggerStepThrough]
			set { m_contraAccountRecordNumber = value; }
		}

		/// <summary>Fields included in the gross calculation if this is a deduction or tax field</summary>
		public PRFieldSetData FieldsForGross
		{
			// This getter never returns null. An unset set is created empty on first read and
			// kept.
			get { return m_fieldsForGross = (m_fieldsForGross == null) ? new PRFieldSetData() : m_fieldsForGross; }
			[DebuggerStepThrough]
			set { m_fieldsForGross = value; }
		}

		#endregion // General Properties

		#region DHO Helper Methods
		/// <summary>
		/// Gets the group number associated with a particular property.
		/// </summary>
		/// <param name="propertyName">The property name to retrieve the group number for.</param>
		/// <returns>Returns the group number associated with the given property.</returns>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "RecordNumber":
				case "Guid":
				case "Revision":
				case "EmployeeRecordNumber":
				case "FieldNumber":
				case "UseCustom":
				case "AccountRecordNumber":
				case "Calculateable":
				case "CalculationName":
				case "DefaultAmount":
				case "FieldsForGross":
				case "ContraAccountRecordNumber":
					return 0;
				default:
					break;
			}
			// The value -1 means the property belongs to no group, so IsPropertyLoaded defers to
			// the base class for it.
			return -1;
		}

		/// <summary>
		/// Returns true if the given property name has been loaded from the database.
		/// </summary>
		/// <param name="propertyName">The property name not the private member variable name.</param>
		/// <returns>True if the property has been loaded.</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			return groupNumber >= 0 ? HasGroupBeenLoaded(groupNumber) : base.IsPropertyLoaded(propertyName);
		}

		#endregion // DHO Helper Methods


		#region Public Methods

		public override object Clone()
		{
			EmployeePayrollFieldDHO newDHO = (EmployeePayrollFieldDHO)base.Clone();

			// The field set is copied, so the clone and the original do not share one mutable set.
			// If it was never created, the clone also starts without one and creates its own on
			// first read.
			if (null != m_fieldsForGross)
			{	// Need to clone the field set. 
				newDHO.m_fieldsForGross = (PRFieldSetData)m_fieldsForGross.Clone();
			}
			return newDHO;
		}

		#endregion // Public Methods
	}
}
