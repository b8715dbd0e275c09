/*
 * Holds the four electronic-payment values for a transaction, with value equality, a hash that
 * agrees with it, and shallow cloning.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// A data type holding all EBP Data associated with a <see cref="CashReceiptTransactionDHO"/>.
	/// </summary>
	[Serializable]
	public sealed class EBPData : ICloneable
	{
		private bool m_electronicPayment;
		private DateTime? m_dateSent;
		private string m_electronicId = string.Empty;
		private string m_fundingAccount = string.Empty;

		public EBPData()
		{}

		/// <summary>
		/// Because dateSent is not nullable here, this constructor always sets DateSent, while the
		/// parameterless one leaves it null and both strings empty.
		/// </summary>
		public EBPData(bool electronicPayment, DateTime dateSent, string electronicId, 
						string fundingAccount)
		{
			m_electronicPayment = electronicPayment;
			m_dateSent = dateSent;
			m_electronicId = electronicId;
			m_fundingAccount = fundingAccount;
		}

		public bool IsElectronicPayment
		{
			get { return m_electronicPayment; }
			set { m_electronicPayment = value; }
		}

		public DateTime? DateSent
		{
			get { return m_dateSent; }
			set { m_dateSent = value; }
		}

		public string ElectronicId
		{
			get { return m_electronicId; }
			set { m_electronicId = value; }
		}

		public string FundingAccount
		{
			get { return m_fundingAccount; }
			set { m_fundingAccount = value; }
		}

		#region ICloneable Members

		public object Clone()
		{
			// This is a shallow copy, but every field is a value type or an immutable string, so
			// the clone does not share changeable state with the original.
			return this.MemberwiseClone();
		}

		#endregion

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			EBPData other = obj as EBPData;
			if (other == null)
				return false;
			// DateSent is compared as a nullable, so two null dates count as equal and a null date
			// never equals a set date.
			return ((m_electronicPayment == other.m_electronicPayment) &&
				(m_dateSent == other.m_dateSent) &&
				(m_electronicId == other.m_electronicId) &&
				(m_fundingAccount == other.m_fundingAccount));
		}

		/// <summary>
		/// The hash is built from the same fields that Equals compares, so two instances that
		/// Equals reports as equal hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int hash = m_electronicPayment.GetHashCode();
				hash = (hash * 31) + m_dateSent.GetHashCode();
				// Null strings add 0 to the hash, so the hash works even when a setter has stored
				// null.
				hash = (hash * 31) + (m_electronicId == null ? 0 : m_electronicId.GetHashCode());
				hash = (hash * 31) + (m_fundingAccount == null ? 0 : m_fundingAccount.GetHashCode());
				return hash;
			}
		}
	}
}
