/*
 * Maps between the abstract TransactionDetail type and its thirteen concrete line kinds, choosing
 * the kind in each dispatching method from a type name string. Wrapping a business-logic detail
 * dispatches on its runtime class name to the matching specialized domain factory, and creating a
 * blank line dispatches on a Type's name the same way. Loading picks a business-logic factory from
 * the reference's specialized type, fills that object by key and then wraps it through
 * Create(object). The ISupportsFilters members read the detail type from the leading element of a
 * property path, and also accept the base name TransactionDetail. They forward the property
 * element to that class's static helpers. The base class itself can be neither created blank nor
 * loaded from a KeyInfoBase.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Factory for creating entity objects from the BusinessLogic TransactionDetail class
    /// </summary>
    /// <remarks/>
    public class TransactionDetailFactory : EntityFactoryBase<TransactionDetail>, ISupportsFilters
    {
        #region Constructors and Initialization 

        internal TransactionDetailFactory(CompanyContext owningContext) : base(owningContext)
        {
        }

        #endregion

        #region Create 

        /// <summary>
        /// Base class does not allow creation of TransactionDetail, just specialized type.
        /// </summary>
        public override TransactionDetail Create()
        {
            // There is no concrete kind to pick here, so a blank line has to come from
            // Create(Type) with a concrete detail type.
            throw new NotImplementedException("Create not allowed for base TransactionDetail class");
        }

        /// <summary>
        /// Creates a new TransactionDetail object object based on the passed base entity class.
        /// </summary>
        public override TransactionDetail Create(object initializingData)
        {
            // This stays null when initializingData is null or is not a business-logic
            // TransactionDetail, so such input returns null rather than throwing. The Quote and
            // unit-of-measure factories instead fall back to a blank entity.
            TransactionDetail result = null;

            // The is test is false for null, so the cast below only ever sees a real
            // business-logic detail.
            if (initializingData is Sage.Zenvato.BusinessLogic.TransactionDetail)
            {
                BusinessLogic.TransactionDetail wrapSrcData = (BusinessLogic.TransactionDetail)initializingData;
                // The branch is chosen by the runtime class name, not the declared type, and the
                // name has no namespace. A subclass whose simple name is not listed lands in the
                // default case and throws.
                string dtlType = wrapSrcData.GetType().Name;

                switch (dtlType)
                {
                    case "AdvanceCashDisbursementDetail":
                        // Each branch hands the same business-logic object to a specialized domain
                        // factory on MyCompany.Factories. That factory's result is returned typed
                        // as the base TransactionDetail.
                        result = this.MyCompany.Factories.AdvanceCashDisbursementDetailFactory.Create(wrapSrcData);
                        break;
                        
                    case "AdvanceCashReceiptDetail":
                        result = this.MyCompany.Factories.AdvanceCashReceiptDetailFactory.Create(wrapSrcData);
                        break;

                    case "CashDisbursementDetail":
                        result = this.MyCompany.Factories.CashDisbursementDetailFactory.Create(wrapSrcData);
                        break;
                        
                    case "CashReceiptDetail":
                        result = this.MyCompany.Factories.CashReceiptDetailFactory.Create(wrapSrcData);
                        break;
                        
                    case "CustomerCreditMemoDetail":
                        result = this.MyCompany.Factories.CustomerCreditMemoDetailFactory.Create(wrapSrcData);
                        break;
                        
                    case "GeneralJournalEntryDetail":
                        result = this.MyCompany.Factories.GeneralJournalEntryDetailFactory.Create(wrapSrcData);
                        break;
                        
                    case "ProposalDetail":
                        result = this.MyCompany.Factories.ProposalDetailFactory.Create(wrapSrcData);
                        break;
                        
                    case "PurchaseInvoiceDetail":
                        result = this.MyCompany.Factories.PurchaseInvoiceDetailFactory.Create(wrapSrcData);
                        break;
                        
                    case "PurchaseOrderDetail":
                        result = this.MyCompany.Factories.PurchaseOrderDetailFactory.Create(wrapSrcData);
                        break;
                        
                    case "QuoteDetail":
                        result = this.MyCompany.Factories.QuoteDetailFactory.Create(wrapSrcData);
                        break;
                        
                    case "SalesInvoiceDetail":
                        result = this.MyCompany.Factories.SalesInvoiceDetailFactory.Create(wrapSrcData);
                        break;
                        
                    case "SalesOrderDetail":
                        result = this.MyCompany.Factories.SalesOrderDetailFactory.Create(wrapSrcData);
                        break;

                    case "VendorCreditMemoDetail":
                        result = this.MyCompany.Factories.VendorCreditMemoDetailFactory.Create(wrapSrcData);
                        break;

                    default:
                        // A business-logic detail whose class name is unlisted throws here. Input
                        // that is not a detail at all yields null instead.
                        throw new InvalidOperationException("Invalid attempt to create an unrecognized TransactionDetail type");
                }
            }

            // Reached only through a listed case or the non-detail path, so the result is either a
            // wrapped line or null.
            return result;
        }

        /// <summary>
        /// Creates a new and specialized empty TransactionDetail.
        /// </summary>
        public TransactionDetail Create(Type lineType)
        {
            // Only Type.Name is used, so the namespace of the Type plays no part. For example,
            // typeof(SalesOrderDetail) gives "SalesOrderDetail" and a blank sales order line. A
            // null Type throws NullReferenceException before any lookup.
            return CreateNewByName(lineType.Name);
        }

        /// <summary>
        /// Creates a new TransactionDetail entity, based off of the detail type as a name
        /// </summary>
        TransactionDetail CreateNewByName(string detailTypeName)
        {
            // This list matches the wrapping switch in Create(object): a name that is not
            // listed here throws.
            TransactionDetail result = null;

            // The set of thirteen names matches the wrapping switch, though in a different order.
            // The base name TransactionDetail is not listed, so it also throws here.
            switch (detailTypeName)
            {
                case "ProposalDetail":
                    // Each branch calls the specialized factory's parameterless Create, so any
                    // defaults for a blank line come from that factory, not from this one.
                    result = this.MyCompany.Factories.ProposalDetailFactory.Create();
                    break;

                case "QuoteDetail":
                    result = this.MyCompany.Factories.QuoteDetailFactory.Create();
                    break;

                case "SalesOrderDetail":
                    result = this.MyCompany.Factories.SalesOrderDetailFactory.Create();
                    break;

                case "GeneralJournalEntryDetail":
                    result = this.MyCompany.Factories.GeneralJournalEntryDetailFactory.Create();
                    break;

                case "SalesInvoiceDetail":
                    result = this.MyCompany.Factories.SalesInvoiceDetailFactory.Create();
                    break;

                case "CustomerCreditMemoDetail":
                    result = this.MyCompany.Factories.CustomerCreditMemoDetailFactory.Create();
                    break;

                // Cash Receipt
                case "CashReceiptDetail":
                    result = this.MyCompany.Factories.CashReceiptDetailFactory.Create();
                    break;

                // A/P TX TYPES
                case "PurchaseInvoiceDetail":
                    result = this.MyCompany.Factories.PurchaseInvoiceDetailFactory.Create();
                    break;

                // Disbursements
                case "CashDisbursementDetail":
                    result = this.MyCompany.Factories.CashDisbursementDetailFactory.Create();
                    break;

                case "PurchaseOrderDetail":
                    result = this.MyCompany.Factories.PurchaseOrderDetailFactory.Create();
                    break;

                case "AdvanceCashReceiptDetail":
                    result = this.MyCompany.Factories.AdvanceCashReceiptDetailFactory.Create();
                    break;

                case "AdvanceCashDisbursementDetail":
                    result = this.MyCompany.Factories.AdvanceCashDisbursementDetailFactory.Create();
                    break;

                case "VendorCreditMemoDetail":
                    result = this.MyCompany.Factories.VendorCreditMemoDetailFactory.Create();
                    break;

                default:
                    // The rejected name is put in the message, unlike the wrapping switch, whose
                    // message names no type.
                    throw new InvalidOperationException(String.Format("Invalid attempt to create an unrecognized Transaction Detail type {0}", detailTypeName));
            }

            return result;
        }
        #endregion

        #region Methods (ISupportsFilters methods) 

        /// <summary>
        /// This is an explicit interface implementation, callable only through an ISupportsFilters
        /// reference, which is why TranslateSorter casts this to reach it.
        /// </summary>
        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // Transaction Detail Properties can come from derived classes as well, so the first
            // part of the property path is the "type" to query

            string specializedPathMapping = string.Empty;
            // The true flag gives the leading type element and the false flag the property
            // element. For a path whose type element is SalesOrderDetail and property element is
            // Quantity, dtlTypeName is "SalesOrderDetail" and propName is "Quantity".
            string dtlTypeName = GetElementFromPropertyPath(propertyPath, true);
            string propName = GetElementFromPropertyPath(propertyPath, false);
            // The type name plus a dot is kept as a prefix on the result, so mapped paths stay
            // qualified by detail class. In the example above the result is "SalesOrderDetail."
            // followed by whatever SalesOrderDetail maps "Quantity" to.
            string propType = dtlTypeName + ".";

            // The case set here, and in the three filter members below, is the thirteen concrete
            // kinds plus the base name. All four switches must be kept in step when a kind is
            // added.
            switch (dtlTypeName)
            {
                case "AdvanceCashDisbursementDetail":
                    specializedPathMapping = AdvanceCashDisbursementDetail.MapAdvanceCashDisbursementDetailPropertyPath(propName);
                    break;
                
                case "AdvanceCashReceiptDetail":
                    specializedPathMapping = AdvanceCashReceiptDetail.MapAdvanceCashReceiptDetailPropertyPath(propName);
                    break;
               
                case "CashDisbursementDetail":
                    specializedPathMapping = CashDisbursementDetail.MapCashDisbursementDetailPropertyPath(propName);
                    break;
                
                case "CashReceiptDetail":
                    specializedPathMapping = CashReceiptDetail.MapCashReceiptDetailPropertyPath(propName);
                    break;
                
                case "CustomerCreditMemoDetail":
                    specializedPathMapping = CustomerCreditMemoDetail.MapCustomerCreditMemoDetailPropertyPath(propName);
                    break;

                case "GeneralJournalEntryDetail":
                    specializedPathMapping = GeneralJournalEntryDetail.MapGeneralJournalEntryDetailPropertyPath(propName);
                    break;
                
                case "ProposalDetail":
                    specializedPathMapping = ProposalDetail.MapProposalDetailPropertyPath(propName);
                    break;

                case "PurchaseInvoiceDetail":
                    specializedPathMapping = PurchaseInvoiceDetail.MapPurchaseInvoiceDetailPropertyPath(propName);
                    break;

                case "PurchaseOrderDetail":
                    specializedPathMapping = PurchaseOrderDetail.MapPurchaseOrderDetailPropertyPath(propName);
                    break;
                
                case "QuoteDetail":
                    specializedPathMapping = QuoteDetail.MapQuoteDetailPropertyPath(propName);
                    break;
                
                case "SalesInvoiceDetail":
                    specializedPathMapping = SalesInvoiceDetail.MapSalesInvoiceDetailPropertyPath(propName);
                    break;
                
                case "SalesOrderDetail":
                    specializedPathMapping = SalesOrderDetail.MapSalesOrderDetailPropertyPath(propName);
                    break;

                case "VendorCreditMemoDetail":
                    specializedPathMapping = VendorCreditMemoDetail.MapVendorCreditMemoDetailPropertyPath(propName);
                    break;

                case "TransactionDetail":   // Some queries may just query the base TransactionDetail class
                    specializedPathMapping = TransactionDetail.MapTransactionDetailPropertyPath(propName);
                    break;

                default:
                    // Any other leading element throws, so a path without a recognized detail type
                    // cannot be mapped even if its property name is valid.
                    throw new ArgumentException("Unrecognized TransactionDetail class used in property path");
            }

            return propType + specializedPathMapping;
        }
        
        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            // The value starts unchanged, but every listed case replaces it with a helper result
            // and any other type throws. The returned value therefore always comes from one of the
            // class helpers.
            object result = value;
            string dtlTypeName = GetElementFromPropertyPath(propertyPath, true);
            // Here the type name only selects the helper, which receives the bare property element
            // and the raw value. No type prefix is added to anything.
            string propName = GetElementFromPropertyPath(propertyPath, false);

            switch (dtlTypeName)
            {
                case "AdvanceCashDisbursementDetail":
                    // Each helper takes the bare property name and the value for its own detail
                    // class.
                    result = AdvanceCashDisbursementDetail.TransformAdvanceCashDisbursementDetailPropertyValue(propName, value);
                    break;
                
                case "AdvanceCashReceiptDetail":
                    result = AdvanceCashReceiptDetail.TransformAdvanceCashReceiptDetailPropertyValue(propName, value);
                    break;
               
                case "CashDisbursementDetail":
                    result = CashDisbursementDetail.TransformCashDisbursementDetailPropertyValue(propName, value);
                    break;
                
                case "CashReceiptDetail":
                    result = CashReceiptDetail.TransformCashReceiptDetailPropertyValue(propName, value);
                    break;
                
                case "CustomerCreditMemoDetail":
                    result = CustomerCreditMemoDetail.TransformCustomerCreditMemoDetailPropertyValue(propName, value);
                    break;

                case "GeneralJournalEntryDetail":
                    result = GeneralJournalEntryDetail.TransformGeneralJournalEntryDetailPropertyValue(propName, value);
                    break;
                
                case "ProposalDetail":
                    result = ProposalDetail.TransformProposalDetailPropertyValue(propName, value);
                    break;

                case "PurchaseInvoiceDetail":
                    result = PurchaseInvoiceDetail.TransformPurchaseInvoiceDetailPropertyValue(propName, value);
                    break;

                case "PurchaseOrderDetail":
                    result = PurchaseOrderDetail.TransformPurchaseOrderDetailPropertyValue(propName, value);
                    break;
                
                case "QuoteDetail":
                    result = QuoteDetail.TransformQuoteDetailPropertyValue(propName, value);
                    break;
                
                case "SalesInvoiceDetail":
                    result = SalesInvoiceDetail.TransformSalesInvoiceDetailPropertyValue(propName, value);
                    break;
                
                case "SalesOrderDetail":
                    result = SalesOrderDetail.TransformSalesOrderDetailPropertyValue(propName, value);
                    break;

                case "VendorCreditMemoDetail":
                    result = VendorCreditMemoDetail.TransformVendorCreditMemoDetailPropertyValue(propName, value);
                    break;

                case "TransactionDetail":   // Some queries may just query the base TransactionDetail class
                    result = TransactionDetail.TransformTransactionDetailPropertyValue(propName, value);
                    break;

                default:
                    // The unknown-type failure matches MapPropertyPath, so a bad path fails the
                    // same way whichever filter member sees it first.
                    throw new ArgumentException("Unrecognized TransactionDetail class used in property path");
            }

            return result;
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // This stays null only if the selected helper returns null; unknown types throw before
            // the switch is reached.
            SortExpression result = null;
            
            string dtlTypeName = GetElementFromPropertyPath(domainSort.PropertyPath, true);
            // The sort path is built through the full MapPropertyPath above, so it carries the
            // "Type." prefix. The Quote and unit-of-measure factories map only the bare name. This
            // call also throws for an unknown type.
            string sortPath = ((ISupportsFilters)this).MapPropertyPath(domainSort.PropertyPath);
            // The bare property element is passed alongside the qualified sortPath so the class
            // helper sees both forms.
            string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);

            // An unknown type cannot reach this switch's default, because MapPropertyPath above
            // has already thrown the same ArgumentException for the same set of names.
            switch (dtlTypeName)
            {
                case "AdvanceCashDisbursementDetail":
                    // Each helper receives the bare name, the already-mapped qualified path and
                    // the direction taken from the domain sort.
                    result = AdvanceCashDisbursementDetail.TranslateAdvanceCashDisbursementDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;
                
                case "AdvanceCashReceiptDetail":
                    result = AdvanceCashReceiptDetail.TranslateAdvanceCashReceiptDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;
               
                case "CashDisbursementDetail":
                    result = CashDisbursementDetail.TranslateCashDisbursementDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;
                
                case "CashReceiptDetail":
                    result = CashReceiptDetail.TranslateCashReceiptDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;
                
                case "CustomerCreditMemoDetail":
                    result = CustomerCreditMemoDetail.TranslateCustomerCreditMemoDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;

                case "GeneralJournalEntryDetail":
                    result = GeneralJournalEntryDetail.TranslateGeneralJournalEntryDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;
                
                case "ProposalDetail":
                    result = ProposalDetail.TranslateProposalDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;

                case "PurchaseInvoiceDetail":
                    result = PurchaseInvoiceDetail.TranslatePurchaseInvoiceDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;

                case "PurchaseOrderDetail":
                    result = PurchaseOrderDetail.TranslatePurchaseOrderDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;
                
                case "QuoteDetail":
                    result = QuoteDetail.TranslateQuoteDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;
                
                case "SalesInvoiceDetail":
                    result = SalesInvoiceDetail.TranslateSalesInvoiceDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;
                
                case "SalesOrderDetail":
                    result = SalesOrderDetail.TranslateSalesOrderDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;

                case "VendorCreditMemoDetail":
                    result = VendorCreditMemoDetail.TranslateVendorCreditMemoDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;

                case "TransactionDetail":   // Some queries may just query the base TransactionDetail class
                    result = TransactionDetail.TranslateTransactionDetailSorter(propName, sortPath, domainSort.IsAscending);
                    break;

                default:
                    // Kept for completeness; MapPropertyPath above rejects every name this default
                    // would.
                    throw new ArgumentException("Unrecognized TransactionDetail class used in property path");
            }

            return result;
        }
        
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            // This stays null only if the chosen helper returns null.
            FilterExpression result = null;
            
            string dtlTypeName = GetElementFromPropertyPath(propExpr.PropertyPath, true);
            string propName = GetElementFromPropertyPath(propertyPath, false);

            // This is the same fourteen-way dispatch as the other filter members. The helper
            // receives the whole property expression and the bare property name.
            switch (dtlTypeName)
            {
                case "AdvanceCashDisbursementDetail":
                    // Each class helper builds the business-logic filter for its own detail kind
                    // from the expression and the name.
                    result = AdvanceCashDisbursementDetail.TranslateAdvanceCashDisbursementDetailPropertyFilterExpression(propExpr, propName);
                    break;
                
                case "AdvanceCashReceiptDetail":
                    result = AdvanceCashReceiptDetail.TranslateAdvanceCashReceiptDetailPropertyFilterExpression(propExpr, propName);
                    break;
               
                case "CashDisbursementDetail":
                    result = CashDisbursementDetail.TranslateCashDisbursementDetailPropertyFilterExpression(propExpr, propName);
                    break;
                
                case "CashReceiptDetail":
                    result = CashReceiptDetail.TranslateCashReceiptDetailPropertyFilterExpression(propExpr, propName);
                    break;
                
                case "CustomerCreditMemoDetail":
                    result = CustomerCreditMemoDetail.TranslateCustomerCreditMemoDetailPropertyFilterExpression(propExpr, propName);
                    break;

                case "GeneralJournalEntryDetail":
                    result = GeneralJournalEntryDetail.TranslateGeneralJournalEntryDetailPropertyFilterExpression(propExpr, propName);
                    break;
                
                case "ProposalDetail":
                    result = ProposalDetail.TranslateProposalDetailPropertyFilterExpression(propExpr, propName);
                    break;

                case "PurchaseInvoiceDetail":
                    result = PurchaseInvoiceDetail.TranslatePurchaseInvoiceDetailPropertyFilterExpression(propExpr, propName);
                    break;

                case "PurchaseOrderDetail":
                    result = PurchaseOrderDetail.TranslatePurchaseOrderDetailPropertyFilterExpression(propExpr, propName);
                    break;
                
                case "QuoteDetail":
                    result = QuoteDetail.TranslateQuoteDetailPropertyFilterExpression(propExpr, propName);
                    break;
                
                case "SalesInvoiceDetail":
                    result = SalesInvoiceDetail.TranslateSalesInvoiceDetailPropertyFilterExpression(propExpr, propName);
                    break;
                
                case "SalesOrderDetail":
                    result = SalesOrderDetail.TranslateSalesOrderDetailPropertyFilterExpression(propExpr, propName);
                    break;

                case "VendorCreditMemoDetail":
                    result = VendorCreditMemoDetail.TranslateVendorCreditMemoDetailPropertyFilterExpression(propExpr, propName);
                    break;

                case "TransactionDetail":   // Some queries may just query the base TransactionDetail class
                    result = TransactionDetail.TranslateTransactionDetailPropertyFilterExpression(propExpr, propName);
                    break;

                default:
                    // The message matches the other filter members, so callers see one error for
                    // an unrecognized detail type in any path.
                    throw new ArgumentException("Unrecognized TransactionDetail class used in property path");
            }

            return result;
        }
        #endregion

        #region Methods (Entity Creation) 


        /// <summary>
        /// Loads/Creates a TransactionDetail from the supplied database key
        /// </summary>
        public override TransactionDetail Load(EntityReference key)
        {
            // This stays null only if the chosen business-logic factory returns null, since each
            // listed case assigns newDbObj and the default throws.
            TransactionDetail result = null;
            
            // Confirm Open, if not throw exception
            base.AssertOpenContext();

            // Create the specific business logic object to load into
            BusinessLogic.TransactionDetail newDbObj = null;

            // The kind comes from the reference's SpecializedType, so one base TransactionDetail
            // reference can load any of the thirteen kinds. A null key or a null SpecializedType
            // throws NullReferenceException here.
            switch (key.SpecializedType.Name)
            {
                case "AdvanceCashDisbursementDetail":
                    // Advance cash disbursement lines are built by the business-logic cash
                    // disbursement factory, and advance cash receipts by the cash receipt factory.
                    // The later wrapping then goes by whatever class name that created object has.
                    newDbObj = this.MyCompany.WrappedContext.Factories.CashDisbursementDetailFactory.Create();
                    break;
                    
                case "AdvanceCashReceiptDetail":
                    newDbObj = this.MyCompany.WrappedContext.Factories.CashReceiptDetailFactory.Create();
                    break;

                case "CashDisbursementDetail":
                    newDbObj = this.MyCompany.WrappedContext.Factories.CashDisbursementDetailFactory.Create();
                    break;

                case "CashReceiptDetail":
                    newDbObj = this.MyCompany.WrappedContext.Factories.CashReceiptDetailFactory.Create();
                    break;

                case "CustomerCreditMemoDetail":
                    newDbObj = this.MyCompany.WrappedContext.Factories.CustomerCreditMemoDetailFactory.Create();
                    break;

                case "GeneralJournalEntryDetail":
                    // The business-logic factory for general journal entry lines is
                    // GJEntryDetailFactory, a different name from the domain class it serves.
                    newDbObj = this.MyCompany.WrappedContext.Factories.GJEntryDetailFactory.Create();
                    break;

                case "ProposalDetail":
                    newDbObj = this.MyCompany.WrappedContext.Factories.ProposalDetailFactory.Create();
                    break;

                case "PurchaseInvoiceDetail":
                    newDbObj = this.MyCompany.WrappedContext.Factories.PurchaseInvoiceDetailFactory.Create();
                    break;

                case "PurchaseOrderDetail":
                    newDbObj = this.MyCompany.WrappedContext.Factories.PurchaseOrderDetailFactory.Create();
                    break;

                case "QuoteDetail":
                    newDbObj = this.MyCompany.WrappedContext.Factories.QuoteDetailFactory.Create();
                    break;

                case "SalesInvoiceDetail":
                    newDbObj = this.MyCompany.WrappedContext.Factories.SalesInvoiceDetailFactory.Create();
                    break;

                case "SalesOrderDetail":
                    newDbObj = this.MyCompany.WrappedContext.Factories.SalesOrderDetailFactory.Create();
                    break;

                case "VendorCreditMemoDetail":
                    newDbObj = this.MyCompany.WrappedContext.Factories.VendorCreditMemoDetailFactory.Create();
                    break;
                        
                default:
                    // An unlisted specialized type throws before any object is created or loaded.
                    throw new ArgumentException("Unrecognized TransactionDetail class Loaded");
            }

            // Create a new App Entity from the newly created Database entity
            if (newDbObj != null)
            {
                // The blank business-logic object is filled from the key in place before it is
                // wrapped, so the domain entity is built over loaded state.
                newDbObj.Load(key.AnyKey);
                // Create(object) picks the domain factory by the loaded object's runtime class
                // name. Unlike the single-entity Load paths, no PostLoad step runs here.
                result = this.Create(newDbObj);
            }

            // Non-null unless the chosen business-logic factory returned null.
            return result;
        }

        /// <summary>
        /// Since TransactionDetail does not have a DataFields to pass, Load and Create cannot be based off it
        /// </summary>
        internal override TransactionDetail Load(KeyInfoBase keyInfo)
        {
            // Callers must load through Load(EntityReference), which takes the concrete kind from
            // SpecializedType.
            throw new NotImplementedException("Load using KeyInfoBase not allowed for TransactionDetail class");
        }

        /// <summary>
        /// Filtering applicable to all TransactionDetail types
        /// </summary>
        internal static FilterExpression GetRowNumberRowTypeFilters(string detailTypeName)
        {
            // Common filters used for every instance of this object
            FilterExpression validLineNumberExpression = FilterExpression.NotEqual(
                FilterExpression.Property(String.Format("{0}.RowNumber", detailTypeName)),
                FilterExpression.Constant(0));

            // Together with the row-number test, this excludes rows numbered 0 and rows whose
            // RowType is anything but JrnlRowType.Normal. Both property paths are qualified with
            // the given detail type name.
            FilterExpression validLineTypeExpression = FilterExpression.Equal(
                FilterExpression.Property(String.Format("{0}.RowType", detailTypeName)),
                FilterExpression.Constant(JrnlRowType.Normal));

            // Both conditions must hold. For "QuoteDetail" the result is QuoteDetail.RowNumber !=
            // 0 AND QuoteDetail.RowType == Normal, the same "Type.Property" form MapPropertyPath
            // produces.
            return FilterExpression.AndAlso(validLineNumberExpression, validLineTypeExpression);
        }
        #endregion
    }
}
