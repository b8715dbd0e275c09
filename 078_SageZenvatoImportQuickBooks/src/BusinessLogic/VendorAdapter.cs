/*
 * Imports QuickBooks vendor rows as vendor entities, gives each a unique ID, maps its fields, and
 * saves all of them in one list. GenerateUniqueIDs first builds a static, case-insensitive sorted
 * list of IDs, keeping each row's original name. ImportRecords then writes those IDs back into the
 * rows and maps each vendor in ID order. It uses associatedData[0] for vendor types and
 * associatedData[1] for payment terms, and SetTerms converts terms and credit limit. The resulting
 * key and ID lookups and the list are registered in shared tables before the list is saved. A
 * failing vendor is logged and skipped; a failure outside the loop ends the import after logging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Handles the mapping and data import to Zenvato for Vendors.
    /// </summary>
    public class VendorAdapter : ZenvatoEntityAdapter
    {
        #region Member Variables

        /// <summary>
        /// Static, so the IDs built by GenerateUniqueIDs persist across instances until
        /// InitializeStaticValues replaces the list.
        /// </summary>
        private static SortedList ms_vendorIDSortedList;
        /// <summary>
        /// Original QuickBooks name per vendor key, kept so ImportRecords can warn when an ID
        /// differs from it.
        /// </summary>
        private static Dictionary<int, string> s_vendorKeyToOldIDHash;
        /// <summary>
        /// The two lookups hold the same vendor objects, one by QuickBooks key and one by new ID;
        /// both are registered after the loop.
        /// </summary>
        private Dictionary<int, Vendor> m_vendorObjectHash;
        private Dictionary<string, Vendor> m_vendorIDToVendorObjectHash;

        private const uint FORM_DELIVERY_DEFAULT = 0u;

        /// <summary>
        /// A single counter for all collisions, not one per name, so suffix numbers keep rising
        /// across different clashing IDs.
        /// </summary>
        private int m_vendorIDCount = 1;

        #endregion

        #region Construction

        /// <summary>
        /// Instantiates a VendorAdapter instance
        /// </summary>
        public VendorAdapter()
        {
            m_vendorObjectHash = new Dictionary<int, Vendor>();
            m_vendorIDToVendorObjectHash = new Dictionary<string, Vendor>();
        }

        /// <summary>
        /// Initializes the static values.
        /// </summary>
        static VendorAdapter()
        {
            // Runs once, before any instance exists, so both static collections are never null
            // when GenerateUniqueIDs runs.
            InitializeStaticValues();
        }

        #endregion

        #region Base Class Overrides

        public override string ProgressName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.Vendor.ProgressText"); }
        }

        public override List<QuickBooksEntities> Dependencies
        {
            get
            {
                // Built on first read and cached in the base class field.
                if (m_dependencies == null)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.Vendor);
                    m_dependencies.Add(QuickBooksEntities.VendorType);
                    m_dependencies.Add(QuickBooksEntities.PaymentTerms);
                }

                return m_dependencies;
            }
        }

        /// <summary>
        /// Vendor types are looked up in associatedData[0] and payment terms in associatedData[1],
        /// so callers must pass them in that order.
        /// </summary>
        public override void ImportRecords(DataSet vendorDataSet, params DataTable[] associatedData)
        {
            Vendor pegasusPurchasesVendor;
            VendorList pegasusPurchasesVendorList = new VendorList();
            VendorDataSet.VendorDataTable vendorTable = ((VendorDataSet)vendorDataSet)._Vendor;

            StartProgress(vendorTable.Rows.Count);
            try
            {
                // Rows are renamed to their unique IDs before mapping, so from here on
                // drVendor.Name holds the new ID, not the QuickBooks name.
                SortedList vendorSortedList = GenerateUniqueIDs(vendorTable);

                foreach (string vendorID in vendorSortedList.Keys)
                {
                    ((VendorDataSet.VendorRow)vendorSortedList[vendorID]).Name = vendorID;
                }

                string vendorIDModified = ResourceManager.Instance.GetString("Conversion.QuickBooks.QuickBooksToZenvato.VendorIDModified.LogInfoText");

                // Values come out in the sorted list's case-insensitive ID order, not in table
                // order.
                foreach (VendorDataSet.VendorRow drVendor in vendorSortedList.Values)
                {
                    try
                    {
                        pegasusPurchasesVendor = new Vendor
                        {
                            SkipPropertyLevelValidation = true
                        };

                        pegasusPurchasesVendor.LoadDefaults();

                        pegasusPurchasesVendor.FlagsformDelivery = FORM_DELIVERY_DEFAULT;

                        pegasusPurchasesVendor.ID = drVendor.Name;

                        string vendorName = drVendor.CompanyName.Trim();

                        // Falls back to the generated ID when the company name is blank.
                        if (vendorName == string.Empty)
                        {
                            vendorName = drVendor.Name.Trim();
                        }

                        pegasusPurchasesVendor.Addresses.GetByTypeCode(VendorAddressType.Default).Name = StringUtilities.Head(vendorName, 39).Trim();
                        pegasusPurchasesVendor.Description = StringUtilities.Head(vendorName, 39).Trim();

                        SetAddresses(pegasusPurchasesVendor.Addresses.GetByTypeCode(VendorAddressType.Default).AddressData, drVendor.Address1, drVendor.Address2, drVendor.Address3, drVendor.Address4, drVendor.Address5, drVendor.City, drVendor.State, drVendor.PostalCode);

                        string phone1 = drVendor.Phone.Trim();

                        // Dashes are removed only when the number is over 20 characters. For
                        // example, "555-123-4567 ext 12345" (22 characters) becomes "5551234567
                        // ext 12345" (20 characters) and is then kept whole by Head.
                        if (phone1.Length > 20)
                        {
                            phone1 = StringUtilities.Head(phone1.Replace("-", string.Empty), 20).Trim();
                        }

                        pegasusPurchasesVendor.PhoneNumber = phone1;

                        string phone2 = drVendor.Phone2.Trim();

                        if (phone2.Length > 20)
                        {
                            phone2 = StringUtilities.Head(phone2.Replace("-", string.Empty), 20).Trim();
                        }

                        pegasusPurchasesVendor.PhoneNumber2 = phone2;

                        string faxNumber = drVendor.PhoneFax.Trim();

                        if (faxNumber.Length > 20)
                        {
                            faxNumber = StringUtilities.Head(faxNumber.Replace("-", string.Empty), 20).Trim();
                        }

                        pegasusPurchasesVendor.FAXNumber = faxNumber;

                        string email = drVendor.Email.Trim();

                        // Email is only shortened, never edited, since removing characters would
                        // change the address.
                        if (email.Length > 64)
                        {
                            email = StringUtilities.Head(email, 64).Trim();
                        }

                        pegasusPurchasesVendor.Email = email;
                        pegasusPurchasesVendor.Contact = StringUtilities.Head(drVendor.Contact.Trim(), 20).Trim();

                        // If no vendor type row matches, VendorType keeps the value set by
                        // LoadDefaults.
                        DataRow[] typeRow = associatedData[0].Select("Key = " + drVendor.VendorType);
                        if (typeRow.Length > 0)
                        {
                            VendorTypeDataSet.VendorTypeRow vendorTypeDataRow = (VendorTypeDataSet.VendorTypeRow)typeRow[0];
                            pegasusPurchasesVendor.VendorType = StringUtilities.Head(vendorTypeDataRow.Name.Trim(), 8).Trim();
                        }

                        pegasusPurchasesVendor.FederalEIN = StringUtilities.Head(drVendor.TaxNumber.Trim(), 20).Trim();
                        // Only the exact string "T" marks a vendor inactive; any other value
                        // leaves it active.
                        pegasusPurchasesVendor.IsInactive = drVendor.Inactive == "T";

                        if (drVendor._1099 == "T")    //In QuickBooks if this field is set to true, it means the vendor is being tracked as 1099 Eligable 
                        {
                            pegasusPurchasesVendor.Typeof1099 = TypeOf1099.MISC;
                        }
                        else
                        {
                            pegasusPurchasesVendor.Typeof1099 = TypeOf1099.None;
                        }

                        // This is overwritten by SetTerms on the next line.
                        pegasusPurchasesVendor.UseStandardTerms = false;
                        SetTerms(associatedData[1], pegasusPurchasesVendor, drVendor.Terms, drVendor.CreditLimit);

                        pegasusPurchasesVendor.OurAccountWithThem = StringUtilities.Head(drVendor.Account.Trim(), 25).Trim();

                        pegasusPurchasesVendor.CustomField1 = StringUtilities.Head(drVendor.CustomField1.Trim(), 40).Trim();
                        pegasusPurchasesVendor.CustomField2 = StringUtilities.Head(drVendor.CustomField2.Trim(), 40).Trim();
                        pegasusPurchasesVendor.CustomField3 = StringUtilities.Head(drVendor.CustomField3.Trim(), 40).Trim();
                        pegasusPurchasesVendor.CustomField4 = StringUtilities.Head(drVendor.CustomField4.Trim(), 40).Trim();
                        pegasusPurchasesVendor.CustomField5 = StringUtilities.Head(drVendor.CustomField5.Trim(), 40).Trim();

                        pegasusPurchasesVendor.ReplaceItemIDFormOpt = ItemIDReplacement.DoNotPrompt;

                        // A default expense account number of 0 means none was found, so
                        // GLAccountNumber keeps its default.
                        if (DefaultQBAccountNumbers.Instance.ExpenseAccountNumber != 0)
                        {
                            var drAccount = GetAccountForKey(DefaultQBAccountNumbers.Instance.ExpenseAccountNumber);

                            if (drAccount != null)
                            {
                                pegasusPurchasesVendor.GLAccountNumber = drAccount.GLAccountNumber;
                            }
                        }

                        // Every vendor gets the conversion date, not a date taken from QuickBooks.
                        pegasusPurchasesVendor.VendorSince = QuickBooksConversionParameters.Instance.ConversionDate;

                        // Dictionary.Add throws on a duplicate key or ID. The inner catch then
                        // skips this vendor, but lookup entries already added stay in place.
                        m_vendorObjectHash.Add(drVendor.Key, pegasusPurchasesVendor);
                        m_vendorIDToVendorObjectHash.Add(pegasusPurchasesVendor.ID, pegasusPurchasesVendor);
                        VendorBalancesDictionary.Add(drVendor.Key, 0);

                        pegasusPurchasesVendorList.Add(pegasusPurchasesVendor);

                        var originalName = string.Empty;
                        // Vendors with no recorded original name are not compared.
                        if (s_vendorKeyToOldIDHash.TryGetValue(drVendor.Key, out originalName))
                        {
                            if (originalName != pegasusPurchasesVendor.ID)
                            {
                                QuickBooksConversionLogFile.Instance.WarnFormat(LogCategory.Entity, string.Format(vendorIDModified, originalName, pegasusPurchasesVendor.ID));
                            }
                        }
                    }
                    catch (Exception exe)
                    {
                        // Failures are logged at debug level and the loop continues with the next
                        // vendor.
                        QuickBooksConversionLogFile.Instance.DebugFormat(LogCategory.Entity, ResourceManager.Instance.GetString("Conversion.QuickBooks.Vendor.SingleVendor.LogErrorText"), drVendor.Name, exe.Message);
                    }
                    // Progress advances for failed vendors too, so it reaches the row count.
                    InProgress();
                }

                // The shared tables are filled before Save, so they point to these objects even if
                // saving then fails.
                EntityKeyMappings.Add("Vendor", m_vendorObjectHash);
                EntityListHash.Add("Vendor", pegasusPurchasesVendorList);
                EntityKeyBalances.Add("Vendor", m_vendorIDToVendorObjectHash);

                foreach (Vendor entity in pegasusPurchasesVendorList)
                {
                    // Each vendor is shortened to fit before the list is saved.
                    TruncateStringProperties(entity);
                }

                pegasusPurchasesVendorList.Save();
            }
            catch (Exception e)
            {
                // An exception here, for example from GenerateUniqueIDs or Save, ends the import,
                // and CompleteProgress still runs afterwards.
                QuickBooksConversionLogFile.Instance.ExceptionFormat(LogCategory.Entity, ResourceManager.Instance.GetString("Conversion.QuickBooks.Vendor.AllVendors.LogErrorText"), e.Message);
            }

            CompleteProgress();
        }

        #endregion

        #region Private Static Functions

        /// <summary>
        /// Initializes all the static values used in the class.
        /// </summary>
        public static void InitializeStaticValues()
        {
            // Calling this again replaces both collections with empty ones, so the next
            // GenerateUniqueIDs rebuilds IDs from its table.
            ms_vendorIDSortedList = new SortedList(StringComparer.OrdinalIgnoreCase);
            s_vendorKeyToOldIDHash = new Dictionary<int, string>();
        }

        /// <summary>
        /// Returns a case-insensitive sorted list of unique IDs, each mapped to its vendor row.
        /// </summary>
        public SortedList GenerateUniqueIDs(DataTable vendorData)
        {
            // The list is built only while empty; later calls return the cached list and ignore
            // vendorData.
            if (ms_vendorIDSortedList.Keys.Count <= 0)
            {
                foreach (VendorDataSet.VendorRow drVendor in vendorData.Rows)
                {
                    s_vendorKeyToOldIDHash.Add(drVendor.Key, drVendor.Name);
                    // Invalid characters are removed first, then the name is limited to 20
                    // characters so it fits the vendor ID.
                    string modVendID = StringUtilities.Head(ZenvatoEntityAdapter.RemoveInvalidCharacter(drVendor.Name).Trim(), 20).Trim();
                    if (modVendID.Equals(string.Empty))
                    {
                        // A name with nothing left after cleaning gets this placeholder, which the
                        // loop below always suffixes.
                        modVendID = "QBConverted";
                    }

                    String vendorIDToSwitch = modVendID;

                    // Example: for "Acme" then "ACME" with the counter at 1, "ACME" clashes
                    // case-insensitively, so AddSuffix is called with 1 and the counter moves to
                    // 2. A later clash on any name uses 2.
                    while (ms_vendorIDSortedList.ContainsKey(vendorIDToSwitch) || vendorIDToSwitch.Equals("QBConverted"))
                    {
                        vendorIDToSwitch = StringUtilities.AddSuffix(modVendID, "-", m_vendorIDCount, 20);
                        ++m_vendorIDCount;
                    }

                    ms_vendorIDSortedList.Add(vendorIDToSwitch, drVendor);
                }
            }

            return ms_vendorIDSortedList;
        }

        private void SetTerms(DataTable paymentTermsTable, Vendor pegasusPurchasesVendor, int terms, decimal creditLimit)
        {
            // With no convertible terms, standard terms are used only when the credit limit is
            // exactly zero.
            bool useStandardTerms = (creditLimit == decimal.Zero);

            DataRow[] termsRow = paymentTermsTable.Select("Key = " + terms);
            if (termsRow.Length > 0)
            {
                PaymentTermsDataSet.PaymentTermsRow drTerms = (PaymentTermsDataSet.PaymentTermsRow)termsRow[0];

                //Mark true if terms is DueDate
                bool isDateDriven = drTerms.DateDriven == "T";

                bool isTermsConvertable = true;

                // Date-driven terms that also have a discount-before day are left unconverted.
                if ((drTerms.DateDriven == "T") && (drTerms.DiscountBefore > 0))
                {
                    //Different semantics between QuickBooks and Zenvato
                    isTermsConvertable = false;
                }

                if (isTermsConvertable)
                {
                    useStandardTerms = false;

                    // For example, "2%" becomes "2" and a blank value becomes "0". Text that is
                    // still not numeric throws in Convert.ToDecimal, and ImportRecords then skips
                    // the vendor.
                    string discountPercent = drTerms.DiscountPercent.Trim();

                    //"%" symbol will cause an exception to be thrown in the Convert.ToDecimal() method below.
                    if (discountPercent.Length > 0)
                    {
                        discountPercent = discountPercent.Replace("%", string.Empty);
                    }
                    else
                    {
                        discountPercent = "0";
                    }

                    // Date-driven terms also set the due-on-day-of-next-month flag.
                    if (drTerms.DateDriven == "T")
                    {
                        pegasusPurchasesVendor.IsDueOnDayOfNextMonth = true;
                    }

                    // The due value is DueBefore for date-driven terms and DueDays otherwise,
                    // followed by DiscountDays and the parsed percent; the remaining arguments are
                    // fixed values.
                    Sage.Zenvato.DataAccess.PaymentTermsData pegasusPaymentTerms = new Sage.Zenvato.DataAccess.PaymentTermsData(isDateDriven ? (ushort)drTerms.DueBefore : (ushort)drTerms.DueDays,
                                                                          (ushort)drTerms.DiscountDays,
                                                                          Convert.ToDecimal(discountPercent),
                                                                          decimal.Zero,
                                                                          false,
                                                                          false,
                                                                          false,
                                                                          isDateDriven,
                                                                          false);

                    pegasusPurchasesVendor.Terms = pegasusPaymentTerms;
                }
            }

            pegasusPurchasesVendor.UseStandardTerms = useStandardTerms;
            // The credit limit is written to whichever Terms the vendor now holds, either the new
            // terms or the ones set by LoadDefaults. It is stored as a positive number, so -500
            // becomes 500.
            pegasusPurchasesVendor.Terms.CreditLimit = System.Math.Abs(creditLimit);
        }

        #endregion
    }
}
