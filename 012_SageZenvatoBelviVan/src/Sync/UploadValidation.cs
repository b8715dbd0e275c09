/*
 * Extension methods that check a customer, its contacts and their addresses before upload. Each
 * missing required field raises an ArgumentException with a dotted path, such as
 * "Customer.Billing.Contact.Address must have a Zip". The customer-level method turns any of these
 * into a BelviVanException of type CustomerMissingInfoError.
 */
using System;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.Sync;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.BelviVan.BusinessLogic;

namespace Sage.Zenvato.BelviVan.Sync
{
    public static class UploadValidation
    {
        public static void ValidateForUpload(this Customer entity)
        {
            try
            {
                ValidateRequiredStringField("Customer", "Name", entity.Name);
                // The two phone fields are joined and stripped to digits, so the check passes if
                // either holds at least one digit. The message names the customer itself rather
                // than "Customer".
                ValidateRequiredStringField(entity.Name, "Phone Number", 
                    SyncCustomer.GetNumbers(entity.PhoneNumber1 + entity.PhoneNumber2));

                entity.BillToContact.ValidateForUpload("Customer.Billing");

                // The shipping contact is checked only when it is a separate object from the
                // billing contact.
                if (!ReferenceEquals(entity.BillToContact, entity.ShipToContact))
                {
                    entity.ShipToContact.ValidateForUpload("Customer.Shipping");
                }
            }
            catch (ArgumentException argEx)
            {
                throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.CustomerMissingInfoError), entity.Name, argEx);
            }
        }

        public static void ValidateForUpload(this Contact entity, string parentName = null)
        {
            string entityName = BuildName("Contact", parentName);

            // Only a primary contact needs a name, but every contact's address is checked.
            if (entity.IsPrimaryContact)
            {
                ValidateRequiredStringField(entityName, "Name", entity.Name);
            }

            entity.Address.ValidateForUpload(entityName);
        }

        public static void ValidateForUpload(this Address entity, string parentName = null)
        {
            string entityName = BuildName("Address", parentName);

            ValidateRequiredStringField(entityName, "Address1", entity.Address1);
            ValidateRequiredStringField(entityName, "Zip", entity.Zip);
        }

        static string BuildName(string entityName, string parentName)
        {
            if (string.IsNullOrEmpty(parentName)) return entityName;
            return string.Format("{0}.{1}", parentName, entityName);
        }

        static void ValidateRequiredStringField(string entityName, string fieldName, string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException(string.Format("{0} must have a {1}", entityName, fieldName));
            }
        }
    }
}
