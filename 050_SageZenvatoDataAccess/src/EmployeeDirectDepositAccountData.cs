/*
 * Holds one employee direct deposit account as a plain value: account and routing numbers, type,
 * pre-note status, date and identifier, distribution amount and allocation method. Clone, Equals
 * and GetHashCode all work over the same eight fields, so a clone compares equal to its source
 * until one of them is changed.
 */
using System;

namespace Sage.Zenvato.DataAccess
{

	#region EDDAccountData

	/// <summary>
	/// A data structure that contains information about an employee direct deposit account
	/// </summary>
	[Serializable()]
	public class EmployeeDirectDepositAccountData : System.ICloneable
	{
		private ushort	m_accountType = 0;
		private string	m_accountNumber = string.Empty;
		private string	m_routingNumber = string.Empty;
		private ushort  m_preNoteStatus = 0;
		private Guid	m_guid = Guid.Empty;
		private DateTime? m_preNoteStatusDate = null;
		private decimal m_amountPercentToDistribute = 0M;
		private uint m_allocationMethod = 0;

		/// <summary>
		/// Chains to the full constructor with zeros, empty strings, Guid.Empty and a null pre-note
		/// date, so a default instance equals any other default instance.
		/// </summary>
		public EmployeeDirectDepositAccountData()
			: this(0, string.Empty, string.Empty, 0, Guid.Empty, null, 0M, 0)
		{
		}

		/// <summary>
		/// Each argument is stored through its property without checks. allocationMethod arrives as
		/// a ushort and widens into the uint field. preNoteGuid becomes the Guid property.
		/// </summary>
		public EmployeeDirectDepositAccountData(ushort accountType, string accountNumber, string routingNumber, ushort preNoteStatus, Guid preNoteGuid, DateTime? preNoteStatusDate, decimal amountPercentToDistribute, ushort allocationMethod)
		{
			AccountType					= accountType;
			AccountNumber				= accountNumber;
			RoutingNumber				= routingNumber;
			PreNoteStatus				= preNoteStatus;
			Guid						= preNoteGuid;
			PreNoteStatusDate			= preNoteStatusDate;
			AmountPercentToDistribute	= amountPercentToDistribute;
			AllocationMethod			= allocationMethod;
			return;
		}

		public ushort AccountType
		{
			get { return this.m_accountType; }
			set { this.m_accountType = value; }
		}
		public string AccountNumber
		{
			get { return this.m_accountNumber; }
			set { this.m_accountNumber = value; }
		}
		public string RoutingNumber
		{
			get { return this.m_routingNumber; }
			set { this.m_routingNumber = value; }
		}
		public ushort PreNoteStatus
		{
			get { return this.m_preNoteStatus; }
			set { this.m_preNoteStatus = value; }
		}
		public Guid Guid
		{
			get { return this.m_guid; }
			set { this.m_guid = value; }
		}
		public DateTime? PreNoteStatusDate
		{
			get { return this.m_preNoteStatusDate; }
			set { this.m_preNoteStatusDate = value; }
		}
		public decimal AmountPercentToDistribute
		{
			get { return this.m_amountPercentToDistribute; }
			set { this.m_amountPercentToDistribute = value; }
		}
		public uint AllocationMethod
		{
			get { return this.m_allocationMethod; }
			set { this.m_allocationMethod = value; }
		}
		/// <summary>
		/// Every field is a value type, a nullable value or an immutable string, so the shallow
		/// copy shares nothing that either instance can change.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
		public override bool Equals(object obj)
		{
			EmployeeDirectDepositAccountData project;
			if (object.ReferenceEquals(this, obj))
			{
				return true;
			}
			project = obj as EmployeeDirectDepositAccountData;
			// A null or a non-matching type makes the as-cast yield null and returns false.
			// Strings compare by content and case. Two null pre-note dates are equal, while a null
			// date and a set date are not. Decimals compare by numeric value, so 1.0M equals
			// 1.00M.
			if ((((((project == null) || (this.m_accountType != project.m_accountType)) || ((this.m_accountNumber != project.m_accountNumber) || (this.m_routingNumber != project.m_routingNumber))) || ((this.m_preNoteStatus != project.m_preNoteStatus) || (this.m_guid != project.m_guid))) ||
				((this.m_preNoteStatusDate != project.m_preNoteStatusDate) || (this.m_amountPercentToDistribute != project.m_amountPercentToDistribute))) || (this.m_allocationMethod != project.m_allocationMethod))
			{
				return false;
			}
			return true;
		}
        /// <summary>
        /// The hash is based on the same fields that Equals compares, so two instances that Equals
        /// calls equal hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = this.m_accountType.GetHashCode();
                // A null account or routing number adds 0 here instead of throwing, matching
                // Equals, which treats two nulls as equal.
                hash = (hash * 31) + (this.m_accountNumber == null ? 0 : this.m_accountNumber.GetHashCode());
                hash = (hash * 31) + (this.m_routingNumber == null ? 0 : this.m_routingNumber.GetHashCode());
                hash = (hash * 31) + this.m_preNoteStatus.GetHashCode();
                hash = (hash * 31) + this.m_guid.GetHashCode();
                hash = (hash * 31) + this.m_preNoteStatusDate.GetHashCode();
                hash = (hash * 31) + this.m_amountPercentToDistribute.GetHashCode();
                hash = (hash * 31) + this.m_allocationMethod.GetHashCode();
                return hash;
            }
        }

    }

	#endregion
}
