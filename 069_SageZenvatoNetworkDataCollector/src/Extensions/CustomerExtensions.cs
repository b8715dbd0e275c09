/*
 * Turns a Customer into a CSV row in the company layout. Columns here resolves through the static
 * using to CompanyExtensions.Columns, so customer and company rows share the same 18 columns. The
 * row is returned with the customer's ERP key, revision and Guid.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Helpers;
using System;
using static Sage.Zenvato.Network.DataCollector.Extensions.CompanyExtensions;


namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    static class CustomerExtensions
    {
        /// <summary>
        /// The ERP key is the customer's Guid as a string, matching the erpKey field written first
        /// in the row.
        /// </summary>
        public static string GetErpKey(this Customer customer)
        {
            return customer.Guid.ToString();
        }

        /// <summary>
        /// companyErpKey becomes the row's parent link. Fields follow the company Columns order,
        /// with type Customer, currency USD and taxId always empty.
        /// </summary>
        public static ExtractedRecord ExtractData(this Customer customer, string companyErpKey)
        {
            var line = new CsvLineBuilder(Columns.Length);
            line.AppendField(customer.Guid);                                                        // erpKey
            line.AppendField(companyErpKey, 100);                                                   // companyErpKey
            // The primary contact's Guid links this customer to the contact row that contact
            // extraction produces; a customer without a primary contact leaves it empty.
            line.AppendField(customer.Contacts.GetPrimaryContact()?.Guid);                          // primaryContactErpKey
            // A null or empty description falls back to the customer ID, so companyName is filled
            // whenever an ID exists.
            line.AppendField(string.IsNullOrEmpty(customer.Description) ? customer.ID : customer.Description, 100);     // companyName
            line.AppendField("Customer", 20);                                                       // companyType
            // isActive is the inverse of IsInactive.
            line.AppendField(!customer.IsInactive);                                                 // isActive
            line.AppendField("USD", 3);                                                             // defaultCurrencyCode
            line.AppendField(customer.Address1, 170);                                               // address1
            line.AppendField(customer.Address2, 170);                                               // address2
            line.AppendField(customer.City, 100);                                                   // city
            line.AppendField(customer.State, 50);                                                   // stateRegion
            line.AppendField(customer.Zip, 10);                                                     // postalCode
            line.AppendField(customer.Country, 100);                                                // country
            line.AppendField(customer.PhoneNumber, 20);                                             // phoneNumber
            line.AppendField(customer.FaxNumber, 20);                                               // faxNumber
            line.AppendField(string.Empty);                                                         // taxId
            line.AppendField(customer.Email, 254);                                                  // emailAddress
            line.AppendField("Update");                                                             // onMatchAction

            return new ExtractedRecord
            {
                CsvLine = line.ToString(),
                ErpKey = customer.GetErpKey(),
                Revision = customer.Revision.ToInt(),
                Key = customer.Guid
            };
        }
    }
}
