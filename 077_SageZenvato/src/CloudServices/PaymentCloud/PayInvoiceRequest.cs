using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Sage.CloudServices.Client.PaymentCloud.Models;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.EmailPreferences;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.CloudServices.PaymentCloud
{
	/// <summary>
	/// Pay-now request for one sales invoice. Only Load creates it, because the private constructor
	/// needs the invoice's customer and contact.
	/// </summary>
	public sealed class PayInvoiceRequest : PaymentTransaction
	{
		/// <summary>
		/// Convenience constructor that creates a PayInvoiceRequest object, gets all properties from the invoice
		/// and the customer
		/// </summary>
		/// <param name="invoiceGuid">Guid of the invoice</param>
		/// <returns>An initialised PayInvoiceRequest object</returns>

		public static PayInvoiceRequest Load(Guid invoiceGuid)
		{
			var invoice = new SalesInvoice();
			invoice.Load(invoiceGuid);

			var invCustomer = new Customer();
			invCustomer.Load(invoice.LedgerKey.RecordNumber);
			Contact customerContact = invCustomer.Contacts.GetPrimaryContact();

			// ensure the customer has a primary contact which has an email address
			// this is required by PayNow
			if (customerContact == null)
			{
				// Validation runs only when there is no primary contact. If it reports no error,
				// the request is still built with a null contact.
				var list = new ValidationProblemList();
				invCustomer.ValidatePrimaryContact(list);
				if (list.HadAnError)
				{
					throw new ValidationException(list);
				}
			}
			// The Customer* properties read CustomerContact directly, so a null contact here makes
			// CustomerName and CustomerEmail throw.
			var result = new PayInvoiceRequest(invCustomer, customerContact);
			result.endToEndIdentifier = invoice.JournalGUID.ToString(); // the ID of the request, used to track status later
			// An invoice with no due date is sent as DateTime.MaxValue rather than null.
			result.dueDateAsDT = invoice.DateDue.HasValue ? invoice.DateDue.Value.ToUniversalTime() : DateTime.MaxValue;
			result.initiatedDateAsDT = invoice.LedgerKeyDate;
			result.debtorPaymentMethods = PAYMENT_METHODS;
			// The amount is sent in whole cents, for example 12.34 becomes 1234. Convert.ToInt32
			// rounds to even and throws OverflowException past Int32.MaxValue cents.
			result.instructedAmount = new Amount()
										{
											amount = Convert.ToInt32(invoice.AmountDue * 100),
											currency = new RegionInfo(DEFAULT_COUNTRY).ISOCurrencySymbol
										};
			result.remittanceInformation = new RemitInfo { reference = String.IsNullOrEmpty(invoice.Reference) ? UNASSIGNED_VALUE : invoice.Reference, description = String.IsNullOrEmpty(invoice.PurchOrder) ? UNASSIGNED_VALUE : invoice.PurchOrder }; //default to unassigned as these are expected not to be null values.
			result.debtorAccount = new AccountContact()
			{
				accountId = invCustomer.Guid.ToString(),
				name = result.CustomerName,
				emailAddress = String.IsNullOrEmpty(result.CustomerEmail) ? string.Format("{0}@{1}.com", UNASSIGNED_VALUE, UNASSIGNED_VALUE) : result.CustomerEmail,
			};
			result.creditorAccount = new AccountContact() { name = Company.Instance.CompanyName };

			return result;
		}

		private static readonly string[] PAYMENT_METHODS = new[] { "ACH", "Card", "Paypal" };
		private static readonly string DEFAULT_COUNTRY = "US";
		private static readonly string UNASSIGNED_VALUE = "unassigned";

		[JsonIgnore]
		public string PayNowUrlAndMetaData
		{
			get
			{
				var decodedMetaOutlook = string.Empty;
				try
				{
					// metadata.outlook must be Base64 UTF-8. If decoding fails, the error is
					// logged and the link is built with empty metadata instead of throwing.
					var decodedMetaBase64EncodedData = Convert.FromBase64String(metadata.outlook);
					decodedMetaOutlook = System.Text.Encoding.UTF8.GetString(decodedMetaBase64EncodedData);

					// escape the quotation marks in the string
					decodedMetaOutlook = decodedMetaOutlook.Replace("\"", "\\\"");
				}
				catch (Exception ex)
				{
					ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CloudServices,
						$@"PayNowUrlAndMetaData ERROR: Exception decoding metatdata {ex.ToString()}");
				}

				return InvoiceEmailFormMessage.BuildJsonPayNow(payNowUrl, decodedMetaOutlook);
			}
		}

		/// <summary>
		/// instance of the customer that the invoice is for
		/// </summary>
		private Customer InvoiceCustomer { get; set; }

		/// <summary>
		/// the contact to use as the main contact for this invoice/customer
		/// </summary>
		private Contact CustomerContact { get; set; }

		/// <summary>
		/// the email address of the customer
		/// </summary>
		private string CustomerEmail
		{
			get
			{
				// The contact's e-mail comes first. The customer record's e-mail is used only when
				// the contact's is blank or whitespace.
				string customerEmail = CustomerContact.Email;
				if (string.IsNullOrWhiteSpace(customerEmail))
				{
					customerEmail = InvoiceCustomer.Email;
				}

				return customerEmail;
			}
		}

		/// <summary>
		/// the name of the customer
		/// </summary>
		private string CustomerName
		{
			get
			{
				// FullName returns the Contacts FirstLast if present
				string customerName = CustomerContact.FullName;
				if (string.IsNullOrWhiteSpace(customerName))
				{
					// override with Customer else need to set if empty
					customerName = InvoiceCustomer.Description;
					if (string.IsNullOrWhiteSpace(customerName))
					{
						customerName = InvoiceCustomer.ID;
					}
				}
				return customerName;
			}
		}

		/// <summary>
		/// Constructor is private as only loaded from an existing sales invoice
		/// </summary>
		/// <param name="invCustomer"></param>
		/// <param name="custContact"></param>
		private PayInvoiceRequest(Customer invCustomer, Contact custContact)
		{
			InvoiceCustomer = invCustomer;
			CustomerContact = custContact;
		}
	}
}
