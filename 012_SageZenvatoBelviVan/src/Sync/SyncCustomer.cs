/*
 * Synchronizes customers both ways between the local company data and the remote "contacts"
 * resource, limited to the CUSTOMER contact type. A downloaded record is matched to a local
 * customer by its remote Guid used as a local key, then by its source_guid, then by FindEntity;
 * BuildSearchFilter and PostFindListFilter supply a name-and-phone filter and a phone-number
 * narrowing for searches. Unmatched records become new customers, matches found only by search are
 * uploaded instead, and the rest are populated from the JSON and saved. Uploads validate the
 * customer, serialize it and add fixed type fields. A static shared instance backs Find and
 * carries a per-JObject phone cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.UI;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;

using Newtonsoft.Json;
using JProp = Newtonsoft.Json.Linq.JProperty;
using Customer = Sage.Zenvato.Domain.Entities.Customer;
using Sage.Zenvato.BusinessLogic.Query;

namespace Sage.Zenvato.BelviVan.Sync
{
    public class SyncCustomer : SyncBase
    {
        public SyncCustomer(BelviVanOAuth oauth)
        {
            OAuth = oauth;
        }

        /// <summary>
        /// Runs the base population first, then appends the nested timestamps of the delivery
        /// address, main address and main contact person, so changes to those sub-objects are
        /// walked too.
        /// </summary>
        protected override void PopulateUpdatedAtTokenNames(List<string> updatedAtTokenNames)
        {
            base.PopulateUpdatedAtTokenNames(updatedAtTokenNames);

            // Additional updated_at tokens that Customers need to walk
            UpdatedAtTokenNames.Add("delivery_address.updated_at");
            UpdatedAtTokenNames.Add("main_address.updated_at");
            UpdatedAtTokenNames.Add("main_contact_person.updated_at");
        }

        protected override string ResourceName
        {
            get { return "contacts"; }
        }

        protected override string EntityName
        {
            get { return "contact"; }
        }

        protected override string EntityDisplayName
        {
            get { return ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.CustomerDisplayName"); }
        }

        /// <summary>
        /// Keeps the base filters and adds contact_type_id=CUSTOMER so that the list is narrowed to
        /// customer contacts.
        /// </summary>
        protected override void AddListFilters(BelviVanRequest belviVanRequest, bool allAttributesIncluded)
        {
            base.AddListFilters(belviVanRequest, allAttributesIncluded);

            belviVanRequest.AddUrlParam("contact_type_id", "CUSTOMER");
        }

        /// <summary>
        /// Yields "updated_at,delivery_address,main_address,main_contact_person", which requests
        /// the timestamp and the three nested objects whose updated_at values are walked.
        /// </summary>
        protected override string AdditionalListAttributes
        {
            get
            {
                // The format string uses every index, so all four attributes appear in the
                // result.
                return string.Format("{0},{1},{2},{3}", 
                    "updated_at",
                    "delivery_address",
                    "main_address",
                    "main_contact_person"
                );
            }
        }

        /// <summary>
        /// Left empty, so customer list requests carry no date filter; incremental downloads are
        /// narrowed afterwards in DownloadAllListPostFilter by DownloadAsOfDate.
        /// </summary>
        protected override void AddListDateFilters(BelviVanRequest belviVanRequest)
        {
        }

        /// <summary>
        /// The phone check comes first, so a JObject with no usable telephone or mobile throws
        /// CustomerMissingInfoError even when the name is empty. With a name, the filter requires
        /// Description to equal it and at least one of PhoneNumber or PhoneNumber2 to be non-empty.
        /// The phone values themselves are compared later in PostFindListFilter. Returns null when
        /// filterData is not a JObject or the name is missing or empty.
        /// </summary>
        protected override FilterExpression BuildSearchFilter<ENTITY_TYPE>(object filterData)
        {
            FilterExpression exp = null;

            if (filterData is JObject)
            {
                JObject parsedJson = (JObject)filterData;
                JToken parsedName = parsedJson.SelectToken("name");
                string name = parsedName != null ? parsedName.ToString() : string.Empty;
                List<string> phones = GetPhoneNumbers(parsedJson);
                if (phones.Count == 0)
                {
                    throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.CustomerMissingInfoError), name);
                }

                if (!string.IsNullOrEmpty(name))
                {
                    exp = FilterExpression.AndAlso(FilterExpression.Equal(
                        FilterExpression.Property("Description"),
                                FilterExpression.Constant(name)),
                                    FilterExpression.OrElse(
                                        FilterExpression.NotEqual(FilterExpression.Property("PhoneNumber"), FilterExpression.Constant(String.Empty)),
                                        FilterExpression.NotEqual(FilterExpression.Property("PhoneNumber2"), FilterExpression.Constant(String.Empty))
                                    )
                                );
                        
                }

            }

            return exp;
        }

        /// <summary>
        /// Narrows search results to the customers that share a phone number with the JSON. Both
        /// sides are compared as digits only: a JSON value of "(555) 010-2000" becomes "5550102000"
        /// and matches a local PhoneNumber2 of "555.010.2000". If no customer matches,
        /// CustomerNotFoundError is thrown with the first customer's description; otherwise the
        /// customers that do not match are removed by key. Nothing happens when the list is not a
        /// Customer list or is empty.
        /// </summary>
        protected override void PostFindListFilter<ENTITY_TYPE>(PersistentList<KeyInfo<Guid>, ENTITY_TYPE> list, object filterData)
        {
            PersistentList<KeyInfo<Guid>, Sage.Zenvato.BusinessLogic.Customer> customerList = list as PersistentList<KeyInfo<Guid>, Sage.Zenvato.BusinessLogic.Customer>;
            JObject parsedJson = filterData as JObject;
            if (filterData != null && customerList != null && customerList.Count > 0)
            {
                // ToList materializes the non-matches before any removal, so customerList is not
                // changed while it is being enumerated. Repeated GetPhoneNumbers calls reuse the
                // cached list for the same JObject.
                IEnumerable<Sage.Zenvato.BusinessLogic.Customer> noMatchCustomers = customerList.Where<Sage.Zenvato.BusinessLogic.Customer>(p =>
                    { return !GetPhoneNumbers(parsedJson).Contains(GetNumbers(p.PhoneNumber))
                        && !GetPhoneNumbers(parsedJson).Contains(GetNumbers(p.PhoneNumber2)); }
                ).ToList();

                // If every candidate failed the phone match, the name-only match is rejected
                // instead of leaving an empty list.
                if (noMatchCustomers.Count() == customerList.Count)
                {
                    throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.CustomerNotFoundError), customerList.First().Description);
                }

                foreach (Sage.Zenvato.BusinessLogic.Customer customer in noMatchCustomers)
                {
                    customerList.RemoveByKey(customer.Key);
                }

            }
        }

        protected override bool DomainContextRequired { get { return true; } }

        /// <summary>
        /// Keeps only characters that char.IsDigit accepts; for example, "+1 (555) 010-2000" gives
        /// "15550102000". It is used for both JSON phones and local phone fields, so formatting
        /// never affects a match.
        /// </summary>
        public static string GetNumbers(string input)
        {
            return new string(input.Where(c => char.IsDigit(c)).ToArray());
        }

        /// <summary>
        /// This domain-entity variant first resolves the business-logic customer, then loads the
        /// domain Customer with the same Guid through the company factory. It returns true only
        /// when both loads succeed, and isMapped still reflects the inner lookup even if the
        /// factory load fails.
        /// </summary>
        protected bool TryLoadExistingCustomer(Guid belviVanGuid, JObject parsedCustomer, out Customer customer, out bool isMapped)
        {
            customer = null;
            Sage.Zenvato.BusinessLogic.Customer customerBl;
            if (TryLoadExistingCustomer(belviVanGuid, parsedCustomer, out customerBl, out isMapped))
            {
                Customer existingCustomer = null;
                EntityReference customerRef = EntityReference.Create<Customer>(customerBl.Guid);
                if (CurrCompanyContext.Factories.CustomerFactory.TryLoad(customerRef, out existingCustomer))
                {
                    customer = existingCustomer;
                }
            }
            return customer != null;
        }

        /// <summary>
        /// Resolves a remote customer in three steps. First it loads by the remote Guid as a local
        /// key (mapped), then by the JSON source_guid as a local key (mapped), then by FindEntity
        /// on the JSON (found but not mapped). When parsedCustomer is null, the record is
        /// downloaded by key before the last two steps.
        /// </summary>
        protected bool TryLoadExistingCustomer(Guid belviVanGuid, JObject parsedCustomer, out Sage.Zenvato.BusinessLogic.Customer customer, out bool isMapped)
        {
            customer = null;
            isMapped = false;
            Sage.Zenvato.BusinessLogic.Customer companyCustomer = new Sage.Zenvato.BusinessLogic.Customer();
            if (companyCustomer.TryLoad(new KeyInfo<Guid>(belviVanGuid))) 
            {
                customer = companyCustomer;
                isMapped = true;
            }
            else
            {
                if (parsedCustomer == null) 
                {
                    parsedCustomer = JObject.Parse(DownloadRawByKey(belviVanGuid));
                }

                Guid sourceCustomerGuid;
                JToken parsedSourceCustomerGuid = parsedCustomer["source_guid"];
                if (parsedSourceCustomerGuid != null && Guid.TryParse(parsedSourceCustomerGuid.ToString(), out sourceCustomerGuid)
                    && companyCustomer.TryLoad(new KeyInfo<Guid>(sourceCustomerGuid)))
                {
                    customer = companyCustomer;
                    isMapped = true;
                }
                else if (FindEntity(parsedCustomer, out companyCustomer))
                {
                    customer = companyCustomer;
                    isMapped = false;
                }
            }
            return customer != null;
        }

        /// <summary>
        /// A record with no local match becomes a new customer whose Guid is the JSON id. A local
        /// customer found only by search is not overwritten: it is uploaded and linked to the
        /// remote Guid. Otherwise, a new customer, or an existing one that AllowRecordUpdate
        /// accepts, is populated from the JSON and saved.
        /// </summary>
        protected override void ProcessDownloadedEntity(Guid belviVanGuid, string entityJson)
        {
            JObject parsedJson = JObject.Parse(entityJson);
        	
            Customer customer = null;
            bool isMapped = false;
            if (!TryLoadExistingCustomer(belviVanGuid, parsedJson, out customer, out isMapped))
            {
                customer = CurrCompanyContext.Factories.CustomerFactory.Create();
                customer.ForceIdGeneration = true;
                customer.Guid = Guid.Parse(((JValue)parsedJson.SelectToken("id")).ToString());
            }
            if (!isMapped && !customer.IsAdded)
            {
                // Treat it the same as if we created a local entity with the same description as a remote customer
                UploadEntity(customer, customer.Guid.ToString(), customer.Name, new BelviVanKeyInfo { GUID = belviVanGuid }, false);
            }
            else if (customer.IsAdded || AllowRecordUpdate(parsedJson))
            {
                JToken deliveryAddressToken = parsedJson.SelectToken("delivery_address");
                bool newDeliveryAddressExists = deliveryAddressToken != null && deliveryAddressToken.HasValues;
                // Billing and shipping share one contact until a separate ship-to contact is
                // added, so a difference here means a separate shipping contact already exists.
                bool shippingExists = customer.BillToContact != customer.ShipToContact;

                // Adds a separate ship-to contact before PopulateObject runs, but only when the
                // JSON carries a non-empty delivery_address and none exists yet.
                if (!shippingExists && newDeliveryAddressExists)
                {
                    //Create a new Shipping Contact
                    customer.ShipToContact = customer.AddContact();
                }

                // Copies the JSON onto the existing customer in place, with the download contract
                // resolver deciding which properties are read.
                JsonConvert.PopulateObject(entityJson, customer, new JsonSerializerSettings { ContractResolver = CustomerContractResolver.DownloadInstance });

                customer.Save();
            }

        }

        /// <summary>
        /// Returns the digit-only telephone and mobile of main_contact_person, in that order,
        /// skipping missing values and values with no digits; duplicates are kept. The list is
        /// cached and rebuilt only when a different JObject instance is passed, so callers share
        /// the same list object and must not change it.
        /// </summary>
        protected List<String> GetPhoneNumbers(JObject parsedJson)
        {
            if (_lastPhoneNumbersSource == null || _lastPhoneNumbers == null || (parsedJson != _lastPhoneNumbersSource))
            {
                _lastPhoneNumbers = new List<string>();
                _lastPhoneNumbersSource = parsedJson;
                foreach (string tokenName in new string[] { "main_contact_person.telephone", "main_contact_person.mobile" })
                {
                    JToken customerPhoneNo = _lastPhoneNumbersSource.SelectToken(tokenName);

                    if (customerPhoneNo != null)
                    {
                        string customerPhoneNoString = GetNumbers(customerPhoneNo.ToString());
                        if (customerPhoneNoString.Length > 0)
                        {
                            _lastPhoneNumbers.Add(customerPhoneNoString);
                        }
                    }
                }
            }

            return _lastPhoneNumbers;
        }

        /// <summary>
        /// Serializes the customer with the upload contract resolver, then inserts fixed fields.
        /// Every insert is AddAfterSelf on the current first property, so the four address fields
        /// end up in reverse order: the first property, then country_group_id, address_type_id,
        /// is_main_address and name. Each object used must have at least one property, because
        /// First is used directly.
        /// </summary>
        private string CreateJsonForUpload(Customer customer)
        {
            var jsonCustomer = JObject.Parse(JsonConvert.SerializeObject(customer, new JsonSerializerSettings { ContractResolver = CustomerContractResolver.UploadInstance }));
            JToken first = jsonCustomer.First;
            // contact_type_ids ["CUSTOMER"] marks the uploaded contact as a customer, which
            // matches the contact_type_id filter used for downloads.
            first.AddAfterSelf(new JProp("contact_type_ids", new string[] {"CUSTOMER"}));

            JToken mainAddress = jsonCustomer["main_address"];
            if (mainAddress != null)
            {
                mainAddress.First.AddAfterSelf(new JProp("name", "Main Address"));
                mainAddress.First.AddAfterSelf(new JProp("is_main_address", true));
                mainAddress.First.AddAfterSelf(new JProp("address_type_id", "DELIVERY"));
                mainAddress.First.AddAfterSelf(new JProp("country_group_id", "US"));
            }

            // delivery_address is sent only when shipping is a separate contact; otherwise it is
            // removed, so only the main address goes up.
            if (customer.BillToContact != customer.ShipToContact)
            {
                JToken deliveryAddress = jsonCustomer["delivery_address"];
                if (deliveryAddress != null)
                {
                    deliveryAddress.First.AddAfterSelf(new JProp("name", "Delivery Address"));
                    deliveryAddress.First.AddAfterSelf(new JProp("is_main_address", false));
                    deliveryAddress.First.AddAfterSelf(new JProp("address_type_id", "DELIVERY"));
                    deliveryAddress.First.AddAfterSelf(new JProp("country_group_id", "US"));
                }
            }
            else
            {
                jsonCustomer.Remove("delivery_address");
            }
            
            JToken mainContactPerson = jsonCustomer["main_contact_person"];
            if (mainContactPerson != null)
            {
                mainContactPerson.First.AddAfterSelf(new JProp("contact_person_type_ids", new string[] { "ACCOUNTS" }));
            }

            return jsonCustomer.ToString();
        }

        protected override string UnknownEntityResource
        {
            get { return "BelviVan.SyncCustomer.Error.UnknownCustomer"; }
        }

        /// <summary>
        /// Missing-info errors get their text from the resource
        /// "BelviVan.DownloadSummary.Status.CustomerMissingInfoError", with activity as {0} and
        /// displayName as {1}, and are posted with the exception's own status and error type. Every
        /// other exception goes to the generic PostStatus overload.
        /// </summary>
        protected override void PostException(Exception ex, string displayName, string activity)
        {
            BelviVanException belviVanEx = ex as BelviVanException;
            if (belviVanEx != null && belviVanEx.Status.ErrorType == BelviVanDownloadErrorType.CustomerMissingInfoError)
            {
                string errorStrResource = string.Format("BelviVan.DownloadSummary.Status.{0}", belviVanEx.Status.ErrorType.ToString());
                string displayMessage = string.Format(ResourceManager.Instance.GetString(errorStrResource), activity, displayName);
                DownloadSummaryModel.PostStatus(this, belviVanEx.Status.StatusType, belviVanEx.Status.ErrorType, displayMessage);
            }
            else
            {
                DownloadSummaryModel.PostStatus(this, ex, displayName);
            }
        }

        protected override int NumberOfMostRecentEntities
        {
            get { return BelviVanConfigFile.Instance.NumRecentUploadCustomers; }
        }

        protected override MostRecentQueryManager.QueryTypes MostRecentQueryType
        {
            get { return MostRecentQueryManager.QueryTypes.Customer; }
        }

        /// <summary>
        /// Uses Load rather than TryLoad, so the Guid is expected to exist; returns the customer,
        /// with its ID and with LastSavedAt as the update time.
        /// </summary>
        protected override object LoadEntityInfo(Guid entityGuid, out string entityID, out DateTime entityUpdated)
        {
            var customer = CurrCompanyContext.Factories.CustomerFactory.Load(EntityReference.Create<Customer>(entityGuid));
            entityID = customer.ID;
            entityUpdated = customer.LastSavedAt;
            return customer;
        }

        /// <summary>
        /// Tries the source Guid first, then the remote GUID. The ref values are overwritten only
        /// when a customer is found; otherwise the caller's values are kept.
        /// </summary>
        protected override bool TryLoadMappedEntityInfo(BelviVanKeyInfo keyInfo, out object entity, 
            ref string entityUploadID, ref string entityID, ref DateTime entityUpdated)
        {
            bool entityFound = false;
            Customer customer = null;
            if (keyInfo.SourceGuid.HasValue) // First, try loading the Customer with the corresponding source ID
            {
                entityFound = CurrCompanyContext.Factories.CustomerFactory.TryLoad(
                    EntityReference.Create<Customer>(keyInfo.SourceGuid.Value), out customer);
            }
            if (!entityFound) // If that fails, try loading the Customer with the ID that already exists on the server
            {
                entityFound = CurrCompanyContext.Factories.CustomerFactory.TryLoad(
                    EntityReference.Create<Customer>(keyInfo.GUID), out customer);
            }

            entity = customer;
            if (customer != null)
            {
                entityUploadID = customer.Guid.ToString();
                entityID = customer.ID;
                entityUpdated = customer.LastSavedAt;
            }
            return entityFound;
        }

        /// <summary>
        /// Validation runs before serialization, so a customer missing a name, phone or address
        /// data raises BelviVanException before any JSON is built.
        /// </summary>
        protected override string PrepareForUpload(object entity)
        {
            Customer customer = entity as Customer;
            UploadValidation.ValidateForUpload(customer);
            return CreateJsonForUpload(customer);
        }

        protected override bool UsesSourceGuid { get { return true; } }

        /// <summary>
        /// In an incremental download, a customer is kept if it has no LastUpdated, was updated
        /// after DownloadAsOfDate, or points at a contact person or address found in the
        /// dictionaries downloaded by the contact person and address syncs. This costs two extra
        /// downloads per call, while a full download returns the base list unchanged.
        /// </summary>
        protected override List<BelviVanKeyInfo> DownloadAllListPostFilter()
        {
            List<BelviVanKeyInfo> customerList = base.DownloadAllListPostFilter();
            if (DownloadAsOfDate == null) // Not doing an incremental download - don't filter anything
            {
                return customerList; 
            }

            // For an incremental download, customers with modified contact persons and/or addresses should be included as well,
            // so that the contact person referred to by the Customer is downloaded properly
            Dictionary<Guid, BelviVanKeyInfo> modifiedPersons = new SyncContactPerson(OAuth).DownloadAllDictionary();
            Dictionary<Guid, BelviVanKeyInfo> modifiedAddresses = new SyncAddress(OAuth).DownloadAllDictionary();

            return 
                customerList.Where(c => 
                    { return !c.LastUpdated.HasValue || c.LastUpdated > DownloadAsOfDate || // Also include Customers that have been updated since the download start date,
                        (c.ContactPersonId != null && modifiedPersons.ContainsKey(c.ContactPersonId.Value)) || // Customers with modified contact persons, or 
                        (c.MainAddressId != null && modifiedAddresses.ContainsKey(c.MainAddressId.Value)) ||
                        (c.DeliveryAddressId != null && modifiedAddresses.ContainsKey(c.DeliveryAddressId.Value));
                    }
                ).ToList();
        }

        /// <summary>
        /// This public wrapper never throws: any exception, such as a failed download or JSON
        /// parse, yields false with a null customer.
        /// </summary>
        public bool TryLoadExistingCustomer(Guid belviVanId, out Sage.Zenvato.BusinessLogic.Customer customer)
        {
            bool result = false;
            try
            {
                bool isMapped;
                result = TryLoadExistingCustomer(belviVanId, null, out customer, out isMapped);
            }
            catch
            {
                customer = null;
                result = false;
            }

            return result;
        }

        public override bool DownloadAndProcessAll()
        {
            return DownloadAndProcessNonUploaded();
        }

        /// <summary>
        /// Looks up a customer by remote Guid on the shared instance and throws
        /// CustomerNotFoundError instead of returning false.
        /// </summary>
        static public Sage.Zenvato.BusinessLogic.Customer Find(BelviVanOAuth oauth, Guid guid)
        {
            Sage.Zenvato.BusinessLogic.Customer emuCustomer = null;
            if (!GetInstance(oauth).TryLoadExistingCustomer(guid, out emuCustomer))
            {
                throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.CustomerNotFoundError));
            }
            return emuCustomer;
        }

        /// <summary>
        /// Lazily creates one static instance; later calls keep it and only swap in the given
        /// OAuth, so all callers share its state, including the phone-number cache.
        /// </summary>
        static protected SyncCustomer GetInstance(BelviVanOAuth oauth)
        {
            if (_instance == null)
            {
                _instance = new SyncCustomer(oauth);
            }
            else
            {
                _instance.OAuth = oauth;
            }
            return _instance;
        }

        static SyncCustomer _instance = null;
        /// <summary>
        /// Cache for GetPhoneNumbers, valid only for the JObject instance held in
        /// _lastPhoneNumbersSource.
        /// </summary>
        List<string> _lastPhoneNumbers = null;
        JObject _lastPhoneNumbersSource = null;
    }
}
