/*
 * Builds the Zenvato entity adapters used during a QuickBooks conversion, and opens a new Zenvato
 * company. GetEntityAdapter works as a factory: each call maps one ZenvatoEntities value to a
 * fresh ZenvatoEntityAdapter subclass instance, so no adapter state is shared between calls
 * through this class. Estimates are the one case decided at run time, by a product feature check.
 * CreateZenvatoCompany only forwards its arguments to the interop layer. QBAccountInfo is a plain
 * holder for three account strings.
 */
using System;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.BusinessLogic;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{    
    public class ZenvatoAdapter
    {
        #region Private constants
        private DateTime m_transactionStartDate = DateTime.MinValue;
        private DateTime m_transactionEndDate = DateTime.MinValue;
        #endregion


        public ZenvatoAdapter()
        {
            
        }

        #region Data Methods
        /// <summary>
        /// Returns a new adapter on every call, so two calls for the same entity give two
        /// independent objects. The switch has no default branch, so any value without a case
        /// leaves adapter null and null is returned; callers must check for that before use.
        /// </summary>
        public ZenvatoEntityAdapter GetEntityAdapter(ZenvatoEntities entity)
        {

            ZenvatoEntityAdapter adapter = null;

            switch (entity)
            {
                case ZenvatoEntities.ChartOfAccount:
                    adapter = new ChartofAccountsAdapter();
                    break;
                case ZenvatoEntities.CustomerJob:
                    adapter = new CustomerJobAdapter();
                    break;
                case ZenvatoEntities.Company:
                    adapter = new CompanyAdapter();
                    break;
                case ZenvatoEntities.Employee:
                    adapter = new EmployeeAdapter();
                    break;
                case ZenvatoEntities.Vendor:
                    adapter = new VendorAdapter();
                    break;
                case ZenvatoEntities.Settings:
                    adapter = new CustomFieldLabelsAdapter();
                    break;

                case ZenvatoEntities.InventoryItem:
                    adapter = new InventoryItemAdapter();
                    break;
                case ZenvatoEntities.InventoryReceipts:
                    adapter = new InventoryReceiptsAdapter();
                    break;
                case ZenvatoEntities.ItemReceipts:
                    adapter = new ItemReceiptsAdapter();
                    break;
                case ZenvatoEntities.PayrollItem:
                    adapter = new PayrollItemAdapter();
                    break;
                // PurchaseOrderAdpater reads the ShipVia, PaymentTerms and SalesTax tables as
                // associatedData[0], [1] and [2] in MapDoc. Its caller must therefore pass at
                // least three associated tables, or MapDoc fails with an index error.
                case ZenvatoEntities.PurchaseOrder:
                    adapter = new PurchaseOrderAdpater();
                    break;
                case ZenvatoEntities.VendorCredit:
                    adapter = new VendorCreditAdapter();
                    break;

                case ZenvatoEntities.Estimates:
                    // The flag is read each time Estimates is requested, so the choice follows the
                    // current feature state. For example, with "Proposals" enabled you get a
                    // ProposalAdapter, otherwise a QuoteAdapter.
                    if (Sage.Zenvato.Common.FlavorManager.FeatureEnabled("Proposals"))
                    {
                        adapter = new ProposalAdapter();
                    }
                    else
                    {
                        adapter = new QuoteAdapter();
                    }
                    break;
                case ZenvatoEntities.Invoices:
                    adapter = new InvoicesAdapter();
                    break;
                case ZenvatoEntities.SalesOrder:
                    adapter = new SalesOrderAdapter();
                    break;
                case ZenvatoEntities.ReceiptsAgainstInvoices:
                    adapter = new ReceiptsInvoicesAdapter();
                    break;
                case ZenvatoEntities.ReceiptsAgainstRevenues:
                    adapter = new ReceiptsRevenuesAdapter();
                    break;
                case ZenvatoEntities.CreditMemos:
                    adapter = new CreditMemoAdapter();
                    break;

                case ZenvatoEntities.Journal:
                    adapter = new JournalAdapter();
                    break;
                case ZenvatoEntities.InventoryAdjustment:
                    adapter = new InventoryAdjustmentAdapter();
                    break;
                case ZenvatoEntities.InventoryAssembly:
                    adapter = new InventoryAssembliesAdapter();
                    break;
                case ZenvatoEntities.VendorPayment:
                    adapter = new VendorPaymentsAdapter();
                    break;
                case ZenvatoEntities.OtherPayment:
                    adapter = new OtherPaymentsAdapter();
                    break;
                case ZenvatoEntities.Deposits:
                    adapter = new DepositsAdapter();
                    break;
                case ZenvatoEntities.TransferFunds:
                    adapter = new TransferFundsAdapter();
                    break;

            }

            return adapter;
        }


    	/// <summary>
    	/// Passes the window handle, company GUID and both names straight to
    	/// GeneralInterop.AddCompanyAndOpenSilently, with no checks or logging of its own. Any
    	/// failure comes from the interop call itself.
    	/// </summary>
    	internal void CreateZenvatoCompany(IntPtr handle, Guid theCompanyGuid, string shortName, string longName)
    	{
            GeneralInterop.AddCompanyAndOpenSilently(handle, theCompanyGuid, shortName, longName);
    	}

        #endregion
    }

  

    /// <summary>
    /// A simple container to briefly store QuickBooks account info
    /// </summary>
    public class QBAccountInfo
    {
        
        #region Account fields
        /// <summary>
        /// All three fields start as null, since the constructor sets nothing. They stay null until
        /// the matching property is assigned, so readers should expect null for any value that was
        /// never filled in.
        /// </summary>
        string m_accountNumber;
        string m_description;
        string m_accountType;
        #endregion

        #region Constructors
        public QBAccountInfo()
        {
        }
        #endregion

        #region Properties
        public string AccountNumber
        {
            get { return m_accountNumber; }
            set { m_accountNumber = value; }
        }
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public string AccountType
        {
            get { return m_accountType; }
            set { m_accountType = value; }
        }
        #endregion        
    }
}
