using DATA_TYPES = Sage.Zenvato.DataTypes;
using DOMAIN_TYPES = Sage.Zenvato.Domain.DataTypes;
using BLL_OBJS = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// A factory for PaymentTerms objects.
	/// </summary>
	public sealed class PaymentTermsFactory : DomainFactoryBase
	{
		internal PaymentTermsFactory(CompanyContext owningContext) : base(owningContext) { }

		/// <summary>
		/// Create a new PaymentTerms structure.
		/// </summary>
		/// <param name="timeFrame">A PaymentTimeFrame value that indicates whether <paramref name="dueDays"/>
		/// refers to the number of days <em>after</em> the invoice date, or the number of days <em>after 
		/// the end of the invoice month</em>.</param>
		/// <param name="dueDays">the number of days in which the payment is due, given the
		/// specified timeFrame parameter.</param>
		/// <param name="useDiscounts">true if this PaymentTerms structure should contain discount information.
		/// False if discounts are to be ignored.</param>
		/// <param name="discountDays">the number of days during which discount payment is allowed, given
		/// the specified timeFrame parameter.</param>
		/// <param name="discountPercent">the percentage of whole that is to be available as a prompt payment
		/// discount amount (so eg, 0.05, or 5%, expresses a 5% discount).</param>
		/// <param name="creditLimit">An amount, in division currency, in excess of which a creditLimitMessage 
		/// will be displayed by the business logic (not automatically enforced, just suggested).</param>
		/// <param name="chargeInterest">true if interest is to be charged to late accounts, given this
		/// PaymentTerms structure is associated with a given account.</param>
		public DOMAIN_TYPES.PaymentTerms Create(DOMAIN_TYPES.PaymentTimeFrame timeFrame,
			ushort dueDays, bool useDiscounts, ushort discountDays,
			decimal discountPercent, decimal creditLimit, bool chargeInterest)
		{
			// Values are passed through unchanged. For example, discountPercent 0.05 means a 5%
			// discount, and creditLimit is advisory only.
			return new DOMAIN_TYPES.PaymentTerms(this.MyCompany, timeFrame, dueDays, useDiscounts,
				discountDays, discountPercent, creditLimit, chargeInterest);
		}


		/// <summary>
		/// Returns a StandardPaymentTerms object containing information about the organization's standard
		/// payment terms for Accounts Receivable accounts.
		/// </summary>
		public DOMAIN_TYPES.PaymentTerms CreateStandardReceivablesTerms()
		{
			// Built from the receivables defaults singleton's Terms for the current company.
			return new DOMAIN_TYPES.PaymentTerms(this.MyCompany, BLL_OBJS.ARDefaults.Instance.Terms);
		}


		/// <summary>
		/// Returns a StandardPaymentTerms object containing information about the organization's standard
		/// payment terms for Accounts Payable accounts.
		/// </summary>
		public DOMAIN_TYPES.PaymentTerms CreateStandardPayablesTerms()
		{
			// Built from the payables defaults singleton's Terms, the counterpart of the
			// receivables terms.
			return new DOMAIN_TYPES.PaymentTerms(this.MyCompany, BLL_OBJS.APDefaults.Instance.Terms);
		}
	}
}
