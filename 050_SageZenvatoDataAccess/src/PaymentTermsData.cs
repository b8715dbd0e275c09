using System;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Container class for Payment terms
	/// </summary>
	[Serializable]
	public sealed class PaymentTermsData : ICloneable
	{
		#region Constructor

		/// <summary>
		/// Constructor for the class.
		/// </summary>
		public PaymentTermsData() { }


		/// <summary>
		/// Constructor for the class.
		/// <param name="dueDays">Number of days payment is due</param>
		/// <param name="discDays">Number of discount days</param>
		/// <param name="discPercent">percentage of discount</param>
		/// <param name="creditLimit">The maximum credit for this vendor</param>
		/// <param name="chargeInterest">Interest is charged</param>
		/// <param name="isCOD">The invoice can only be paid by COD</param>
		/// <param name="prepayTerms">Are payment terms prepay only?</param>
		/// <param name="dayIsActual">Day Is Actual</param>
		/// <param name="dueMonthEnd">Due Month End</param>
		/// </summary>
		public PaymentTermsData(ushort dueDays, ushort discDays, decimal discPercent,
								 decimal creditLimit, bool chargeInterest, bool isCOD,
								 bool prepayTerms, bool dayIsActual, bool dueMonthEnd)
		{
			// No range checks are made; for example, the discount days may exceed the due days.
			m_dueDays = dueDays;
			m_discountDays = discDays;
			m_discountPercent = discPercent;
			m_creditLimit = creditLimit;
			m_chargeInterest = chargeInterest;
			m_isCOD = isCOD;
			m_isPrepay = prepayTerms;
			m_dayIsActual = dayIsActual;
			m_isDueMonthEnd = dueMonthEnd;
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Gets/Sets the value for Due Days
		/// </summary>
		public ushort DueDays
		{
			get { return m_dueDays; }
			set { m_dueDays = value; }
		}


		/// <summary>
		/// Gets/Sets the value for Discount Days
		/// </summary>
		public ushort DiscountDays
		{
			get { return m_discountDays; }
			set { m_discountDays = value; }
		}


		/// <summary>
		/// Gets/Sets the value for Discount Percent
		/// </summary>
		public decimal DiscountPercent
		{
			get { return m_discountPercent; }
			set { m_discountPercent = value; }
		}


		/// <summary>
		/// Gets/Sets the value for CreditLimit
		/// </summary>
		public decimal CreditLimit
		{
			get { return m_creditLimit; }
			set { m_creditLimit = value; }
		}


		/// <summary>
		/// Gets/Sets the value for ChargeInterest
		/// </summary>
		public bool ChargeInterest
		{
			get { return m_chargeInterest; }
			set { m_chargeInterest = value; }
		}


		/// <summary>
		/// Gets/Sets the value for IsCOD
		/// </summary>
		public bool IsCOD
		{
			get { return m_isCOD; }
			set { m_isCOD = value; }
		}


		/// <summary>
		/// Gets/Sets the value for IsPrepay
		/// </summary>
		public bool IsPrepay
		{
			get { return m_isPrepay; }
			set { m_isPrepay = value; }
		}


		/// <summary>
		/// Gets/Sets day is actual flag
		/// </summary>
		public bool DayIsActual
		{
			get { return m_dayIsActual; }
			set { m_dayIsActual = value; }
		}


		/// <summary>
		/// Gets/Sets Due Month End
		/// </summary>
		public bool IsDueMonthEnd
		{
			get { return m_isDueMonthEnd; }
			set { m_isDueMonthEnd = value; }
		}


		#endregion Public Properties

		#region ICloneable Members

		/// <returns>A clone of the specified instance of the DHO in that all fields, references, LOBs and dependents are correctly duplicated.</returns>
		/// <summary>
		/// The terms as the program shows them: "C.O.D.", "Prepaid", or the discount (if any) and
		/// when payment is due, e.g. "2% 10, Net 30 Days".
		/// </summary>
		public string ToZenvatoString()
		{
			if (IsCOD)
			{
				return "C.O.D.";
			}
			if (IsPrepay)
			{
				return "Prepaid";
			}
			string due;
			if (IsDueMonthEnd)
			{
				due = "Net Due at Month End";
			}
			else if (DayIsActual)
			{
				due = string.Format("Net Due on Day {0}", DueDays);
			}
			else
			{
				due = string.Format("Net {0} Days", DueDays);
			}
			if (DiscountPercent != 0m)
			{
				return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}% {1}, {2}", DiscountPercent, DiscountDays, due);
			}
			return due;
		}

		public object Clone()
		{
			// This is a shallow copy; every field is a value type, so the copy is fully
			// independent.
			return this.MemberwiseClone();
		}

		#endregion

		#region Object Overrides

		/// <summary>
		/// Determines whether the specified Object is equal to the current instance of the PaymentTermsData
		/// </summary>
		/// <param name="obj">The Object to compare with the current instance</param>
		/// <returns>True if the specified Object is equal to the current instance</returns>
		public override bool Equals(Object obj)
		{
			if (this == obj)
				return true;

			if (!(obj is PaymentTermsData))
				return false;

			PaymentTermsData temp = (PaymentTermsData) obj;

			// Decimal equality compares numeric value, so 2.0 and 2.00 are equal; their hash codes
			// also match.
			return (m_dueDays == temp.m_dueDays &&
					m_discountDays == temp.m_discountDays &&
					m_discountPercent == temp.m_discountPercent &&
					m_creditLimit == temp.m_creditLimit &&
					m_chargeInterest == temp.m_chargeInterest &&
					m_isCOD == temp.m_isCOD &&
					m_isPrepay == temp.m_isPrepay &&
					m_dayIsActual == temp.m_dayIsActual &&
					m_isDueMonthEnd == temp.m_isDueMonthEnd);
		}


		/// <summary>
		/// Hash function
		/// </summary>
		/// <returns>Hashed value for this instance</returns>
		public override int GetHashCode()
		{
            // The ushort values are widened to int, so adding them cannot overflow;
            // decimal.GetHashCode returns an int, and adding those can wrap around without
            // throwing outside a checked context. Each flag adds 1, so which flags are set does
            // not affect the hash, only how many.
            return m_dueDays + m_discountDays + m_discountPercent.GetHashCode() + m_creditLimit.GetHashCode()
                   + (m_chargeInterest ? 1 : 0) + (m_isCOD ? 1 : 0) + (m_isPrepay ? 1 : 0)
                   + (m_dayIsActual ? 1 : 0) + (m_isDueMonthEnd ? 1 : 0); 
		}

		#endregion Object Overrides

		#region Private Members

		/// <summary>
		/// With the parameterless constructor, every field keeps its default of zero or false.
		/// </summary>
		private ushort m_dueDays;
		private ushort m_discountDays;
		private decimal m_discountPercent;
		private decimal m_creditLimit;
		private bool m_chargeInterest;
		private bool m_isCOD;
		private bool m_isPrepay;
		private bool m_dayIsActual;
		private bool m_isDueMonthEnd;
		#endregion
	}
}
