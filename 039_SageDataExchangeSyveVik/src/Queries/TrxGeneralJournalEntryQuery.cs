/*
 * Loads recent general journal entries, per business partner, for a hidden sub-query. It lists
 * active customers and active vendors, then loads each partner's entries by PartnerReference,
 * newest date first, optionally only those saved after the previous sync point. It keeps at most
 * five entries per partner. Customer entries are appended before vendor entries in one list. A
 * GeneralJournalEntryReader then reads that list with the same delta state object the LoadList
 * overloads have adjusted.
 */
using Sage.Data.Exchange.Model;
using Sage.Data.Exchange.SyveVik.Properties;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using System;

namespace Sage.Data.Exchange.SyveVik.Queries
{
    /// <summary>
    /// Because both are overridden here, the EntityListQuery base must declare LoadList overloads
    /// for both Customer and Vendor partners.
    /// </summary>
    public class TrxGeneralJournalEntryQuery : EntityListQuery<GeneralJournalEntryList, Zenvato.Domain.Entities.GeneralJournalEntry>
    {
        #region Construction

        public TrxGeneralJournalEntryQuery(IDataSyncAppService adapter) : base(adapter)
        { }

        #endregion

        protected override GeneralJournalEntryList GetAndLoadList(Company company, QueryDeltaState stateBefore)
        {
            CustomerList customers = company.Factories.CustomerFactory.List();
            LoadModifiers lcustmodifiers = LoadModifiers.Create();
            // Only customers with IsInactive false are visited.
            lcustmodifiers.Filters = FilterExpression.Equal(FilterExpression.Constant(false), FilterExpression.Property("Customer.IsInactive"));
            customers.Load(lcustmodifiers);

            VendorList vendors = company.Factories.VendorFactory.List();
            LoadModifiers lvendmodifiers = LoadModifiers.Create();
            // Vendors are filtered the same way, on Vendor.IsInactive.
            lvendmodifiers.Filters = FilterExpression.Equal(FilterExpression.Constant(false), FilterExpression.Property("Vendor.IsInactive"));
            vendors.Load(lvendmodifiers);

            // This is the combined result; partner lists are appended to it in
            // customer-then-vendor order.
            GeneralJournalEntryList journals = GetList(company);

            foreach (Zenvato.Domain.Entities.Customer customer in customers)
            {
                GeneralJournalEntryList list = GetList(company);
                LoadList(list, stateBefore, customer);
                // Caps each partner at min(count, 5) rows. For example, customers with 7 and 2
                // entries and a vendor with 6 give 5 + 2 + 5 = 12 entries.
                if (list.Count > 5)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        journals.Add(list[i]);
                    }
                }
                else
                {
                    foreach (Zenvato.Domain.Entities.GeneralJournalEntry entity in list)
                    {
                        journals.Add(entity);
                    }
                }
            }

            foreach (Zenvato.Domain.Entities.Vendor vendor in vendors)
            {
                GeneralJournalEntryList list = GetList(company);
                // Overload resolution picks the Vendor LoadList, which filters on the same
                // PartnerReference property using the vendor's key.
                LoadList(list, stateBefore, vendor);
                if (list.Count > 5)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        journals.Add(list[i]);
                    }
                }
                else
                {
                    foreach (Zenvato.Domain.Entities.GeneralJournalEntry entity in list)
                    {
                        journals.Add(entity);
                    }
                }
            }

            return journals;
        }

        protected override GeneralJournalEntryList GetList(Company company)
        {
            return company.Factories.GeneralJournalEntryFactory.List();
        }

        protected override void LoadList(GeneralJournalEntryList list, QueryDeltaState stateBefore, Zenvato.Domain.Entities.Customer customer)
        {
            LoadModifiers lmodifiers = LoadModifiers.Create();
            // Date descending order makes the first five rows of each partner list the newest.
            lmodifiers.Sorts.Add(SortExpression.OrderByDescending("GeneralJournalEntry.Date"));
            lmodifiers.Filters = FilterExpression.Equal(
                FilterExpression.Property("GeneralJournalEntry.PartnerReference"),
                FilterExpression.Constant(customer.Key));
            // With no previous state or an empty Value, all of the partner's entries are loaded.
            if (stateBefore != null && !string.IsNullOrEmpty(stateBefore.Value))
            {
                // Forces the stored value to be read as a DateTime before it is compared with
                // LastSavedAt. The change stays on the shared state object and is repeated for
                // each partner.
                stateBefore.TypeValue = typeof(DateTime).FullName;
                lmodifiers.Filters = FilterExpression.AndAlso(
                        lmodifiers.Filters,
                        FilterExpression.GreaterThan(
                            FilterExpression.Property("GeneralJournalEntry.LastSavedAt"),
                            FilterExpression.Constant(stateBefore.GetValue()))
                        );
            }

            list.Load(lmodifiers);
        }

        /// <summary>
        /// Uses the same filter and order as the customer overload, keyed on the vendor instead.
        /// </summary>
        protected override void LoadList(GeneralJournalEntryList list, QueryDeltaState stateBefore, Zenvato.Domain.Entities.Vendor vendor)
        {
            LoadModifiers lmodifiers = LoadModifiers.Create();
            lmodifiers.Sorts.Add(SortExpression.OrderByDescending("GeneralJournalEntry.Date"));
            lmodifiers.Filters = FilterExpression.Equal(
                FilterExpression.Property("GeneralJournalEntry.PartnerReference"),
                FilterExpression.Constant(vendor.Key));
            if (stateBefore != null && !string.IsNullOrEmpty(stateBefore.Value))
            {
                // Applies the same DateTime typing of the shared state as the customer overload.
                stateBefore.TypeValue = typeof(DateTime).FullName;
                lmodifiers.Filters = FilterExpression.AndAlso(
                        lmodifiers.Filters,
                        FilterExpression.GreaterThan(
                            FilterExpression.Property("GeneralJournalEntry.LastSavedAt"),
                            FilterExpression.Constant(stateBefore.GetValue()))
                        );
            }

            list.Load(lmodifiers);
        }

        /// <summary>
        /// Hands the combined list and the adjusted state to a GeneralJournalEntryReader.
        /// </summary>
        protected override ListReader<GeneralJournalEntryList, Zenvato.Domain.Entities.GeneralJournalEntry> GetReader(GeneralJournalEntryList list, QueryDeltaState stateBefore)
        {
            return new GeneralJournalEntryReader(this, list, stateBefore);
        }

        #region Schema

        protected override string OnGetName()
        {
            return "TrxGeneralJournalEntry";
        }

        protected override string SchemaName
        {
            get { return "generalJournalEntry"; }
        }

        #endregion

        #region Query Traits

        protected override bool OnGetHidden()
        {
            return true;
        }

        protected override bool OnGetIsSubQueryOnly()
        {
            return true;
        }

        #endregion
    }
}
