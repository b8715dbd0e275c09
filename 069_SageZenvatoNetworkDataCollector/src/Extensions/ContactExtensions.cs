/*
 * Turns a Contact into one CSV row in the 14-column Columns layout, linked to its parent through
 * the key the caller passes. The row is returned with the contact's revision and Guid.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Helpers;
using System;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    static class ContactExtensions
    {
        public static readonly string[] Columns =
        {
            "erpKey",
            "companyErpKey",
            "isActive",
            "contactName",
            "emailAddress",
            "phone",
            "fax",
            "address1",
            "address2",
            "city",
            "stateRegion",
            "postalCode",
            "countryCode",
            "onMatchAction"
        };

        /// <summary>
        /// A contact's ERP key is its Guid as a string, the same value written to the erpKey field.
        /// </summary>
        public static string GetErpKey(this Contact contact)
        {
            return contact.Guid.ToString();
        }

        /// <summary>
        /// Fields are appended by position and must follow Columns. parentErpKey fills
        /// companyErpKey, the country is written to a two-character countryCode column, and
        /// isActive is always true.
        /// </summary>
        public static ExtractedRecord ExtractData(this Contact contact, string parentErpKey)
        {
            var line = new CsvLineBuilder(Columns.Length);
            line.AppendField(contact.Guid);                            // erpKey
            line.AppendField(parentErpKey, 100);                       // companyErpKey
            line.AppendField(true);                                    // isActive
            line.AppendField(contact.FullName, 100);                   // contactName
            line.AppendField(contact.Email, 200);                      // emailAddress
            line.AppendField(contact.Telephone1, 20);                  // phone
            line.AppendField(contact.Fax, 20);                         // fax
            line.AppendField(contact.ContactAddress.Address1, 80);     // address1
            line.AppendField(contact.ContactAddress.Address2, 80);     // address2
            line.AppendField(contact.ContactAddress.City, 100);        // city
            line.AppendField(contact.ContactAddress.State, 50);        // stateRegion
            line.AppendField(contact.ContactAddress.Zip, 10);          // postalCode
            line.AppendField(contact.ContactAddress.Country, 2);       // countryCode
            line.AppendField("Update");                                // onMatchAction

            return new ExtractedRecord
            {
                CsvLine = line.ToString(),
                ErpKey = contact.GetErpKey(),
                Revision = contact.Revision.ToInt(),
                Key = contact.Guid
            };
        }
    }
}
