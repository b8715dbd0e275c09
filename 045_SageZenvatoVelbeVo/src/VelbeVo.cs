/*
 * Implements the screen automation service contract. OpenScreen reads the command mode, entity
 * type and entity guid from the caller's dictionary, checks that a company is open, and routes to
 * a launcher for that entity. Customer and vendor launchers translate the guid into a string key
 * and open the interop window, or open a managed list view for ViewAll. Sales invoice, sales
 * order, receipt, credit memo and quote launchers translate the guid into a five-part journal key,
 * flatten it into a positional string array, and pass it to LaunchARTaskScreen with the matching
 * interop launch method and list view dialog. Failures are reported by throwing typed
 * FaultExceptions whose detail classes are the data contracts declared first.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Runtime.Serialization;
using System.ServiceModel;
using UIAutomation = Sage.Zenvato.InterOp.Managed.LaunchUnmanagedWindow;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using BusinessLogicCustomerCreditMemo = Sage.Zenvato.BusinessLogic.CustomerCreditMemo;
using ZenvatoDataTypes = Sage.Zenvato.DataTypes;
using UI = Sage.Zenvato.UI;


namespace Sage.Zenvato.VelbeVo
{
   /// <summary>
   /// Detail payload for the fault raised when a guid cannot be resolved to an existing record.
   /// DataContract and DataMember put both properties into the serialized fault detail that a
   /// client reads through FaultException&lt;RecordNotFoundFault&gt;.
   /// </summary>
   [DataContract]
   public class RecordNotFoundFault
   {
      /// <summary>
      /// Holds the text passed by the launcher, such as "Sales Invoice", which is not always
      /// spelled like the EntityType value that chose the launcher.
      /// </summary>
      [DataMember]
      public string RecordType { get; set; }
      [DataMember]
      public string Message { get; set; }
   }

   /// <summary>
   /// Detail for the fault thrown when OpenScreen finds no company open; only
   /// ReportCompanyNotOpenSystemFault fills it.
   /// </summary>
   [DataContract]
   public class CompanyNotOpenFault
   {
      [DataMember]
      public string Reason { get; set; }
      [DataMember]
      public string Message { get; set; }
   }

   /// <summary>
   /// Detail for the fault thrown when the running flavor lacks a feature;
   /// ReportFeatureUnsupportedSystemFault fills it for sales orders and quotes.
   /// </summary>
   [DataContract]
   public class SystemFault
   {
      [DataMember]
      public string SystemFaultReason { get; set; }
      [DataMember]
      public string SystemFaultMessage { get; set; }
   }



   // ********************************************************
   //  VelbeVo.VelbeVo
   // --------------------------------------------------------
   /// <summary>
   /// Implementation of VelbeVo.VelbeVo interface. This service
   /// defines all methods of the velbevo
   /// </summary>
   public class VelbeVo : IVelbeVo
   {
      #region private Strings

      /// <summary>
      /// Key and value spellings that OpenScreen matches against. Clients read them through the
      /// IVelbeVo properties so both sides agree. Matching in the switch statements and ==
      /// comparisons is ordinal and case-sensitive, so "viewthis" matches no mode.
      /// </summary>
      private const string COMMAND_MODE_KEY = "CommandMode";

      private const string COMMAND_MODE_VIEW_THIS_VALUE = "ViewThis";

      private const string COMMAND_MODE_VIEW_ALL_VALUE = "ViewAll";

      private const string COMMAND_MODE_CREATE_NEW_VALUE = "CreateNew";

      private const string ENTITY_TYPE_KEY = "EntityType";

      /// <summary>
      /// The value under this key must be text the Guid(string) constructor accepts. OpenScreen
      /// parses it in every mode, including ViewAll, which does not otherwise use the guid.
      /// </summary>
      private const string ENTITY_GUID_KEY = "EntityGuid";

      /// <summary>
      /// Optional key, read only by LaunchARTaskScreen in CreateNew mode to preselect a customer on
      /// a new transaction.
      /// </summary>
      private const string CUSTOMER_REFERENCE_KEY = "CustomerReference";

      #endregion


      #region public IVelbeVo implementation


      #region properties

      /// <summary>
      /// Each property returns its constant, so the values are the same for every service instance.
      /// </summary>
      public string CommandModeKeyName
      {
         get
         {
            return COMMAND_MODE_KEY;
         }
      }

      public string CommandModeViewThisValue
      {
         get
         {
            return COMMAND_MODE_VIEW_THIS_VALUE;
         }
      }

      public string CommandModeViewAllValue
      {
         get
         {
            return COMMAND_MODE_VIEW_ALL_VALUE;
         }
      }

      public string CommandModeCreateNewValue
      {
         get
         {
            return COMMAND_MODE_CREATE_NEW_VALUE;
         }
      }

      public string EntityTypeKeyName
      {
         get
         {
            return ENTITY_TYPE_KEY;
         }
      }

      public string EntityGuidKeyName
      {
         get
         {
            return ENTITY_GUID_KEY;
         }
      }

      public string CustomerReferenceKeyName
      {
         get
         {
            return CUSTOMER_REFERENCE_KEY;
         }
      }

      #endregion
      /// <summary>
      /// Opens a screen using PIA communication to the Privolia application. This method checks for all required values
      /// and then calls appropriate set of methods to launch the screen
      /// </summary>
      /// <param name="parameters"></param>
      public void OpenScreen(Dictionary<string, string> parameters)
      {
         // The indexer throws KeyNotFoundException when a key is absent, so all three keys are
         // required in every mode. A malformed guid string makes the Guid constructor throw
         // FormatException. Neither is a declared fault contract, so the client sees an untyped
         // fault.
         string commandMode = parameters[this.CommandModeKeyName];
         string entityType = parameters[this.EntityTypeKeyName];
         Guid entityGuid = new Guid(parameters[this.EntityGuidKeyName]);
         
         // If entity is new, don't pass in a guid or person will be trying to view a blank record
         if ((entityGuid == Guid.Empty) && (commandMode == COMMAND_MODE_VIEW_THIS_VALUE))
         {
            // After this rewrite, every launcher below gets ViewThis only with a non-empty guid.
            // For example, {CommandMode=ViewThis, EntityGuid=all zeros} opens a blank entry screen
            // instead of trying to translate an empty guid.
            commandMode = COMMAND_MODE_CREATE_NEW_VALUE;
         }

         // check if a company is open
         if (CompanyContext.Instance.CompanyIsOpen)
         {
            // we will switch on entity type here for now.
            switch (entityType)
            {
               // Entity types are matched ordinally. "Account" and any unlisted value raise
               // NotImplementedException, which also reaches the client as an untyped fault.
               case "Customer":
                  this.LaunchCustomerScreen(entityGuid, commandMode);
                  break;
               case "Vendor":
                  this.LaunchVendorScreen(entityGuid, commandMode);
                  break;
               case "Account":
                  throw new NotImplementedException("View account not implemented");
               case "SalesInvoice":
                  // Transaction launchers also receive the whole dictionary so LaunchARTaskScreen
                  // can look up the optional customer reference.
                  this.LaunchSalesInvoiceScreen(entityGuid, commandMode, parameters);
                  break;
               case "SalesOrder":
                  this.LaunchSalesOrderScreen(entityGuid, commandMode, parameters);
                  break;
               case "Receipt":
                  this.LaunchReceiptScreen(entityGuid, commandMode, parameters);
                  break;
               case "CustomerCreditMemo":
                  this.LaunchCustomerCreditMemoScreen(entityGuid, commandMode, parameters);
                  break;
               case "Quote":
                  this.LaunchQuoteScreen(entityGuid, commandMode, parameters);
                  break;
               default:
                  throw new NotImplementedException(string.Format("{0} entry screen has not been implemented", entityType));
            }
         }
         else
         {
            // This call always throws, so no screen opens while no company is open.
            this.ReportCompanyNotOpenSystemFault();
         }
      }
      #endregion


      #region UI launch methods

      /// <summary>
      /// Launches customer screen with the given customer selected, or with a new customer when the guid is empty.
      /// </summary>
      private void LaunchCustomerScreen(Guid guid)
      {
         // An empty guid means a new customer, so the window is launched with a single
         // empty-string key.
         if (!guid.Equals(Guid.Empty))
         {
            try
            {
               // TranslateKeyTo maps the guid to the customer's string key. A missing record shows
               // up either as a null result or as RecordNotFoundException, and both end in the
               // same RecordNotFoundFault.
               KeyInfo<string> convertedKey = Customer.TranslateKeyTo<KeyInfo<string>>(new KeyInfo<Guid>(guid));
               if(convertedKey == null)
               {
                  // This call always throws, so convertedKey is never dereferenced as null on the
                  // next line. A FaultException is not a RecordNotFoundException, so the catch
                  // below lets it propagate unchanged.
                  this.ReportRecordNotFoundFault("Customer");
               }
               string key = convertedKey.Key;

               UIAutomation.LaunchCustomerWindow(new string[] { key }, false);
            }
            catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
            {
               this.ReportRecordNotFoundFault("Customer");
            }
         }
         else
         {
            UIAutomation.LaunchCustomerWindow(new string[] { string.Empty }, false);
         }
      }

      /// <summary>
      /// Modes other than ViewAll, ViewThis and CreateNew match no case, so the call returns
      /// without opening anything or raising a fault.
      /// </summary>
      private void LaunchCustomerScreen(Guid guid, string commandMode)
      {
         switch (commandMode)
         {
            case COMMAND_MODE_VIEW_ALL_VALUE:
               this.LaunchCustomerListview();
               break;
            case COMMAND_MODE_VIEW_THIS_VALUE:
            case COMMAND_MODE_CREATE_NEW_VALUE:
               this.LaunchCustomerScreen(guid);
               break;
         }
      }

      /// <summary>
      /// Builds a list view controller for the customer dialog and passes it as the only launch
      /// argument. The window manager then opens the managed list view, not the interop entry
      /// window.
      /// </summary>
      private void LaunchCustomerListview()
      {
         var launchListView = new object[]
         {
            UI.ListView.ListViewControllerBase.CreateListViewController(ZenvatoDataTypes.DialogID.dlgCustomer)
         };
         UI.ZenvatoWindowManager.LaunchWindow(ZenvatoDataTypes.DialogID.dlgCustomer, launchListView);
      }

      /// <summary>
      /// Launches vendor screen with the given vendor selected, or with a new vendor when the guid is empty.
      /// </summary>
      /// <param name="guid"></param>
      private void LaunchVendorScreen(Guid guid)
      {
         // Mirrors LaunchCustomerScreen(Guid), using vendor key translation and the vendor window,
         // with the same null and not-found handling.
         if (!guid.Equals(Guid.Empty))
         {
            try
            {
               KeyInfo<string> convertedKey = Vendor.TranslateKeyTo<KeyInfo<string>>(new KeyInfo<Guid>(guid));
               if(convertedKey == null)
               {
                  this.ReportRecordNotFoundFault("Vendor");
               }
               string key = convertedKey.Key;

               UIAutomation.LaunchVendorWindow(new string[] { key }, false);
            }
            catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
            {
               this.ReportRecordNotFoundFault("Vendor");
            }
         }
         else
         {
            UIAutomation.LaunchVendorWindow(new string[] { string.Empty }, false);
         }
      }

      /// <summary>
      /// As with customers, unrecognized modes are ignored without any fault.
      /// </summary>
      private void LaunchVendorScreen(Guid guid, string commandMode)
      {
         switch (commandMode)
         {
            case COMMAND_MODE_VIEW_ALL_VALUE:
               this.LaunchVendorListview();
               break;
            case COMMAND_MODE_VIEW_THIS_VALUE:
            case COMMAND_MODE_CREATE_NEW_VALUE:
               this.LaunchVendorScreen(guid);
               break;
         }
      }

      private void LaunchVendorListview()
      {
         var launchListView = new object[]
         {
            UI.ListView.ListViewControllerBase.CreateListViewController(ZenvatoDataTypes.DialogID.dlgVendor)
         };
         UI.ZenvatoWindowManager.LaunchWindow(ZenvatoDataTypes.DialogID.dlgVendor, launchListView);
      }

      /// <summary>
      /// Shared signature of the interop journal window launchers. Method group conversion lets
      /// LaunchARTaskScreen open any of the five transaction screens through one code path.
      /// </summary>
      protected delegate void LaunchUnmanagedDelegate(string[] IDs);

      /// <summary>
      /// Shared dispatcher for the transaction screens. CreateNew ignores journalKeys and opens
      /// either a blank screen or one preselected on a customer. ViewThis passes journalKeys
      /// straight to the launcher. ViewAll opens the list view named by listViewID, and any other
      /// mode does nothing.
      /// </summary>
      private void LaunchARTaskScreen(LaunchUnmanagedDelegate screenLaunchDelegate, ZenvatoDataTypes.DialogID listViewID, string[] journalKeys, string commandMode, Dictionary<string, string> parameters)
      {
         if (COMMAND_MODE_CREATE_NEW_VALUE == commandMode)
         {
            // Check to see if we pass in a customer to the screen
            Guid guid = Guid.Empty;
            // If the key is absent, guid stays empty and a blank screen opens. If the key is
            // present but malformed, the Guid constructor throws FormatException.
            if (parameters.ContainsKey(CustomerReferenceKeyName))
            {
               guid = new Guid(parameters[CustomerReferenceKeyName]);
            }
            // See if we're going to launch a blank screen or selected on a customer
            if (guid.Equals(Guid.Empty))
            {
               screenLaunchDelegate(new string[] { string.Empty });
            }
            else
            {
               try
               {
                  // Translates the customer guid to the customer's string key, the same conversion
                  // LaunchCustomerScreen uses.
                  KeyInfo<string> convertedKey = Customer.TranslateKeyTo<KeyInfo<string>>(new KeyInfo<Guid>(guid));
                  if(convertedKey == null)
                  {
                     // Always throws, so convertedKey is non-null by the time it is dereferenced
                     // below.
                     this.ReportRecordNotFoundFault("Customer");
                  }
                  
                  // The launcher receives two elements, the JOURNALKEYID marker followed by the
                  // customer key, rather than the six-slot positional layout built by
                  // CreateJournalKey.
                  screenLaunchDelegate(new string[] { LaunchUnmanagedWindowKeys.JOURNALKEYID, convertedKey.Key });
               }
               catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
               {
                  this.ReportRecordNotFoundFault("Customer");
               }
            }
         }
         else
         {
            // Launch view 
            if (COMMAND_MODE_VIEW_THIS_VALUE == commandMode)
            {
               // Here journalKeys is the six-slot array from CreateJournalKey, because every
               // caller builds it when the mode is ViewThis.
               screenLaunchDelegate(journalKeys);
            }
            else if (COMMAND_MODE_VIEW_ALL_VALUE == commandMode)
            {
               // Launch List view
               var launchListView = new object[]
               {
                  UI.ListView.ListViewControllerBase.CreateListViewController(listViewID)
               };
               UI.ZenvatoWindowManager.LaunchWindow(listViewID, launchListView);
            }
         }
      }

      /// <summary>
      /// Launches Sales invoice screen called from Automation Service
      /// </summary>
      /// <param name="guid"></param>
      /// <param name="commandMode"></param>
      /// <param name="parameters"></param>
      private void LaunchSalesInvoiceScreen(Guid guid, string commandMode, Dictionary<string, string> parameters)
      {
         // Only ViewThis needs a translated journal key; LaunchARTaskScreen reads journalKey only
         // in that mode.
         string[] journalKey = null;
         if (commandMode == COMMAND_MODE_VIEW_THIS_VALUE)
         {
            try
            {
               // Translates the guid into a five-part journal key (ushort, JournalType, uint,
               // uint, ushort), which CreateJournalKey flattens into the positional strings the
               // interop window takes.
               KeyInfo<ushort, ZenvatoDataTypes.JournalType, uint, uint, ushort> convertedKey = SalesInvoice.TranslateKeyTo<KeyInfo<ushort, ZenvatoDataTypes.JournalType, uint, uint, ushort>>(new KeyInfo<Guid>(guid));
               journalKey = this.CreateJournalKey(convertedKey);
            }
            catch(Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
            {
               // This call throws, so a missing invoice never reaches LaunchARTaskScreen with a
               // null journalKey.
               this.ReportRecordNotFoundFault("Sales Invoice");
            }
         }
         else
         {
            journalKey = new string[] { string.Empty };
         }

         // Call AR screen
         this.LaunchARTaskScreen(UIAutomation.LaunchSalesInvoicesWindow, ZenvatoDataTypes.DialogID.dlgSalesInvoiceListview, journalKey, 
                                 commandMode, parameters);
      }

      /// <summary>
      /// Launches Sales order screen using the LaunchUnmanagedWindow
      /// </summary>
      /// <param name="guid"></param>
      /// <param name="commandMode"></param>
      /// <param name="parameters"></param>
      private void LaunchSalesOrderScreen(Guid guid, string commandMode, Dictionary<string, string> parameters)
      {
         // Check feature is enabled
         if (!FlavorManager.FeatureEnabled("Sales Orders")) 
         {
            // Throws before any translation or launch, so an unsupported flavor gets a SystemFault
            // in every command mode, ViewAll included.
            this.ReportFeatureUnsupportedSystemFault();
         }

         // Follows the same steps as LaunchSalesInvoiceScreen. Only the translating business
         // class, interop launcher, list view dialog and fault record type differ.
         string[] journalKey = null;
         if (commandMode == COMMAND_MODE_VIEW_THIS_VALUE)
         {
            try
            {
               KeyInfo<ushort, ZenvatoDataTypes.JournalType, uint, uint, ushort> convertedKey = SalesOrder.TranslateKeyTo<KeyInfo<ushort, ZenvatoDataTypes.JournalType, uint, uint, ushort>>(new KeyInfo<Guid>(guid));
               journalKey = this.CreateJournalKey(convertedKey);
            }
            catch(Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
            {
               this.ReportRecordNotFoundFault("Sales Order");
            }
         }
         else
         {
            journalKey = new string[] { string.Empty };
         }

         // Call AR screen
         this.LaunchARTaskScreen(UIAutomation.LaunchSalesOrdersWindow, ZenvatoDataTypes.DialogID.dlgSalesOrderListView, 
                                 journalKey, commandMode, parameters);
         
      }

      /// <summary>
      /// Launches Receipt screen using the LaunchUnmanagedWindow method
      /// </summary>
      /// <param name="guid"></param>
      /// <param name="commandMode"></param>
      /// <param name="parameters"></param>
      private void LaunchReceiptScreen(Guid guid, string commandMode, Dictionary<string, string> parameters)
      {
         // Receipt guids are translated through CashReceipt; the remaining steps match the sales
         // invoice launcher.
         string[] journalKey = null;
         if (commandMode == COMMAND_MODE_VIEW_THIS_VALUE)
         {
            try
            {
               KeyInfo<ushort, ZenvatoDataTypes.JournalType, uint, uint, ushort> convertedKey = CashReceipt.TranslateKeyTo<KeyInfo<ushort, ZenvatoDataTypes.JournalType, uint, uint, ushort>>(new KeyInfo<Guid>(guid));
               journalKey = this.CreateJournalKey(convertedKey);
            }
            catch(Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
            {
               this.ReportRecordNotFoundFault("Receipt");
            }
         }
         else
         {
            journalKey = new string[] { string.Empty };
         }

         // Call AR screen
         this.LaunchARTaskScreen(UIAutomation.LaunchReceiptsWindow, ZenvatoDataTypes.DialogID.dlgReceiptsListview, 
                                 journalKey, commandMode, parameters);
      }

      /// <summary>
      /// Launches Credit Memo screen using the LaunchUnmanagedWindow method
      /// </summary>
      /// <param name="guid"></param>
      /// <param name="commandMode"></param>
      /// <param name="parameters"></param>
      private void LaunchCustomerCreditMemoScreen(Guid guid, string commandMode, Dictionary<string, string> parameters)
      {
         string[] journalKey = null;
         if (commandMode == COMMAND_MODE_VIEW_THIS_VALUE)
         {
            try
            {
               // BusinessLogicCustomerCreditMemo is the alias from the using directives for the
               // business logic class, used for the guid-to-journal-key translation.
               KeyInfo<ushort, ZenvatoDataTypes.JournalType, uint, uint, ushort> convertedKey = BusinessLogicCustomerCreditMemo.TranslateKeyTo<KeyInfo<ushort, ZenvatoDataTypes.JournalType, uint, uint, ushort>>(new KeyInfo<Guid>(guid));
               journalKey = this.CreateJournalKey(convertedKey);
            }
            catch(Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
            {
               // Reports the record type as "CustomerCreditMemo", the entity spelling, unlike the
               // spaced names the invoice and order launchers use.
               this.ReportRecordNotFoundFault("CustomerCreditMemo");
            }
         }
         else
         {
            journalKey = new string[] { string.Empty };
         }

         // Call AR screen
         this.LaunchARTaskScreen(UIAutomation.LaunchCustomerCreditMemosWindow, ZenvatoDataTypes.DialogID.dlgCustomerCreditMemoListview, 
                                 journalKey, commandMode, parameters);
      }

      /// <summary>
      /// Launches Quote screen using the LaunchUnmanagedWindow method
      /// </summary>
      /// <param name="guid"></param>
      /// <param name="commandMode"></param>
      /// <param name="parameters"></param>
      private void LaunchQuoteScreen(Guid guid, string commandMode, Dictionary<string, string> parameters)
      {
         // As with sales orders, quotes are gated by a flavor check that throws a SystemFault
         // before anything else runs.
         if (!FlavorManager.FeatureEnabled("Sales Quotes"))
         {
            this.ReportFeatureUnsupportedSystemFault();
         }
         
         string[] journalKey = null;
         if (commandMode == COMMAND_MODE_VIEW_THIS_VALUE)
         {
            try
            {
               KeyInfo<ushort, ZenvatoDataTypes.JournalType, uint, uint, ushort> convertedKey = Quote.TranslateKeyTo<KeyInfo<ushort, ZenvatoDataTypes.JournalType, uint, uint, ushort>>(new KeyInfo<Guid>(guid));
               journalKey = this.CreateJournalKey(convertedKey);
            }
            catch(Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
            {
               this.ReportRecordNotFoundFault("Quote");
            }
         }
         else
         {
            journalKey = new string[] { string.Empty };
         }

         // Call AR screen
         this.LaunchARTaskScreen(UIAutomation.LaunchQuotesWindow, ZenvatoDataTypes.DialogID.dlgQuoteListview, 
                                 journalKey, commandMode, parameters);
      }

      /// <summary>
      /// Translates the JournalKeys into a string array so it may be used
      /// with the LaunchUnmanagedWindow.
      /// </summary>
      /// <param name="keyInfo"></param>
      /// <returns></returns>
      private string[] CreateJournalKey(KeyInfo<ushort, ZenvatoDataTypes.JournalType, uint, uint, ushort> keyInfo)
      {
         // Has six slots, indexed by position constants from LaunchUnmanagedWindowKeys and
         // CopyTransactionCommandPostion, so those constants must lie between 0 and 5.
         string[] journalKey = new string[6];

         // Key2 is the JournalType enum. Convert.ToInt32 turns it into its numeric value, so the
         // slot holds digits such as "3" rather than the member name that ToString alone would
         // give.
         journalKey[LaunchUnmanagedWindowKeys.PARAMETER_POSITION_JOURNAL_ID_OR_CMD] = Convert.ToInt32(keyInfo.Key2).ToString();
         // The remaining parts use plain ToString. Their order in KeyInfo is not the slot order:
         // Key5 goes to partner, Key3 to period, Key to shadow and Key4 to transaction number.
         journalKey[LaunchUnmanagedWindowKeys.PARAMETER_POSITION_PARTNER] = keyInfo.Key5.ToString();
         journalKey[LaunchUnmanagedWindowKeys.PARAMETER_POSITION_PERIOD] = keyInfo.Key3.ToString();
         journalKey[LaunchUnmanagedWindowKeys.PARAMETER_POSITION_SHADOW] = keyInfo.Key.ToString();
         journalKey[LaunchUnmanagedWindowKeys.PARAMETER_POSITION_TRNX_NUMBER] = keyInfo.Key4.ToString();
         // For last parameter for copy transaction, we need to pass in an empty string, since any parameters takes up that
         // location.
         journalKey[CopyTransactionCommandPostion.PARAMETER_POSITION_COPY_TRANSACTION] = string.Empty;

         // Callers build this array only in ViewThis mode, and there LaunchARTaskScreen passes it
         // unchanged to the interop launcher.
         return journalKey;
      }

      /// <summary>
      /// Report to end user, record doesn't exist as feedback loop
      /// </summary>
      private void ReportRecordNotFoundFault(string recordType)
      {
         // Always throws, and callers depend on that to stop. The message is built from
         // recordType, so "Sales Order" gives "Sales Order doesn't exist in the current company".
         // The detail type matches a FaultContract on IVelbeVo.OpenScreen, so the client receives
         // a typed fault.
         throw new FaultException<RecordNotFoundFault>(new RecordNotFoundFault()
                                                       {
                                                          RecordType = recordType,
                                                          Message = string.Format("{0} doesn't exist in the current company", recordType)
                                                       });
      }

      /// <summary>
      /// Report to the user that the company is not open
      /// </summary>
      private void ReportCompanyNotOpenSystemFault()
      {
         // Thrown only from the company check in OpenScreen, before any launcher runs.
         throw new FaultException<CompanyNotOpenFault>(new CompanyNotOpenFault()
                                                       {
                                                          Message = "One needs to have company open in the primary instance of Ledgerline " +
                                                                    "before using screen automation",
                                                          Reason = "Company not open"
                                                       });
      }

      /// <summary>
      /// Report the flavor does not support this request
      /// </summary>
      private void ReportFeatureUnsupportedSystemFault()
      {
         // Thrown by the sales order and quote launchers when FlavorManager reports the feature
         // disabled.
         throw new FaultException<SystemFault>(new SystemFault()
                                               {
                                                  SystemFaultMessage = "This functionality is not available in the currently running version of Ledgerline.",
                                                  SystemFaultReason = "Feature Unsupported"
                                               });
      }
      #endregion
   }
}
