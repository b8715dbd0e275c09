/*
 * Holds a transaction's debit, credit and net amounts as decimals, compared by value and copied
 * through Clone. All three are stored as given, and Net is never computed from the other two.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
	// Data used to handle debit and credit amounts for transactions.
	[Serializable]
	public class TransactionAmountData : ICloneable
	{
		/// <summary>
		/// Defaults all three amounts to zero through the full constructor.
		/// </summary>
		public TransactionAmountData() : this(0.0M, 0.0M, 0.0M)
		{
		}

		public TransactionAmountData(decimal debit, decimal credit, decimal net)
		{
			m_debit = debit;
			m_credit = credit;
			m_net = net;
		}

		public decimal Debit
		{
			set {m_debit = value;}
			get {return m_debit;}
		}

		public decimal Credit
		{
			set {m_credit = value;}
			get {return m_credit;}
		}

		public decimal Net
		{
			set {m_net = value;}
			get {return m_net;}
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
				return true;

			TransactionAmountData o = obj as TransactionAmountData;
			// Null or another type gives false. Decimal == compares numeric value, so 1.0 and 1.00
			// count as equal.
			if (o == null) 
				return false;
			else
				return (m_debit == o.m_debit)
					&& (m_credit == o.m_credit)
					&& (m_net == o.m_net);
		}

		/// <summary>
		/// Combines the hash codes of the debit, credit and net amounts.
		/// </summary>
		public override int GetHashCode()
		{
			return m_debit.GetHashCode() ^ m_credit.GetHashCode() ^ m_net.GetHashCode();
		}

		public object Clone()
		{
			// A new instance is safe to hand out, since decimals are value types and share nothing
			// with the original.
			return new TransactionAmountData(m_debit, m_credit, m_net);
		}

		private decimal m_debit;
		private decimal m_credit;
		private decimal m_net;
	}
}
