/*
 * Caches one factory object per factory type for an open company, and translates domain load
 * modifiers (sorts and filters) into the form the business logic layer expects.
 * TranslateLoadModifiers copies sorts and filters into a fresh LoadModifiers, sending sorts
 * through TranslateSorter and filters through the recursive TranslateFilters. Each property path
 * met on the way is routed by its first dot-separated segment in GetFactoryForClassFilter to a
 * factory getter. That getter creates the factory in the inherited FactoryList on first use, and
 * the factory then maps the path, converts constant values and rewrites sort and property nodes.
 * Most getters first check that the owning context is open, so translation and factory access
 * belong between the context's open and close.
 */
using System;
using System.Linq;

using ERR = Sage.Zenvato.Domain.Exceptions;
using FACT = Sage.Zenvato.Domain.Factories;
using FWContainsFilterExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.ContainsExpression;
using FWConstantFilterExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.ConstantFilterExpression;
using FWFilterExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression;
using FWLoadModifiers = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.LoadModifiers;
using FWPropertyFilterExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression;
using FWSortExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression;
using FWBinaryFilterExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.BinaryFilterExpression;
using FRK = Sage.DALRONO.RALNONO.Framework;
using MOD = Sage.Zenvato.Domain.Entities;
using BLL = Sage.Zenvato.BusinessLogic;
using FRKC = Sage.DALRONO.RALNONO.Framework.Common;
using BUS = Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using DAL = Sage.Zenvato.DataAccess;
using DT = Sage.Zenvato.DataTypes;



namespace Sage.Zenvato.Domain
{
	/// <summary>
	/// This provides a higher layer of domain context abstraction.  This would basically be the interface through which
	/// the application would get at the domain.  The parent object has the fundamental 'open-close' aspect of integrating
	/// with the business logic layer, and has strong relationships with a few explicit functional groups:
	/// <para/>
	/// Factories - Classes which build domain objects from the business logic and data access layers, or push changes back
	/// to those entities.
	/// </summary>
	public abstract partial class CompanyContext
	{

		/// <summary>
		/// Each factory is stored in the inherited FactoryList keyed by its type, so repeated calls
		/// to a getter on the same group return the same instance.
		/// </summary>
		public sealed class FactoryGroup
			: BUS.ContextBase.FactoryGroupBase
		{
			#region Filter translation

			/// <summary>
			/// Only code in this assembly creates the group; CompanyContext does so in its
			/// constructor, passing itself as the owner, and MyCompany casts OwningContext back to
			/// CompanyContext when building each factory.
			/// </summary>
			internal FactoryGroup(CompanyContext owner) : base(owner) {}

			/// <summary>
			/// Central check for FactoryGroup access -- never allow to get called unless the context is open.
			/// </summary>
			private void AssertOpenCompany()
			{
				// Most factory getters call this before reading or filling FactoryList;
				// PaymentTermsFactory, PricingService, TransactionDetailFactory and
				// InventoryItemFactory do not.
				AssertOpenContext();
			}

			/// <summary>
			/// Translate the modifiers so that all the required joins are made for the fields being sorted or filtered.
			/// </summary>
			/// <param name="modifiers">The load modifiers to use.</param>
			/// <returns>The ammended LoadModifiers</returns>
			internal FWLoadModifiers TranslateLoadModifiers(FWLoadModifiers modifiers)
			{
				// The result is a new object, so the caller's modifiers are left unchanged; only
				// Sorts and Filters are carried across, and nothing else on the input is copied
				// here.
				FWLoadModifiers newModifiers = new FWLoadModifiers();

				// Sorts keep their order, and each one is translated by the factory named in its
				// own path, so one request may sort on fields of different classes. Sorts is
				// enumerated without a null check, so it must be non-null.
				foreach (FWSortExpression sort in modifiers.Sorts)
				{
					FWSortExpression trans = TranslateSorter(sort);
					newModifiers.Sorts.Add(trans);
				}

				// A null filter tree stays unset on the result;
				// CompanyContext.TranslateToBLLFilters has already returned null for null or empty
				// modifiers before calling this method.
				if (modifiers.Filters != null)
				{
					// The whole filter tree is replaced by a translated copy built by
					// TranslateFilters.
					newModifiers.Filters = TranslateFilters(modifiers.Filters);
				}

				return newModifiers;

			}

			/// <summary>
			/// Translate the properties in the sorter so that they match the BLL model.  Note that this method
			/// makes the algorithmic assumtion that only the tail component of the property path is reversed
			/// when transformed into the BLL, which results in a one-to-one prefix translation.
			/// </summary>
			/// <param name="domainSort">The sort expression to be translated.</param>
			/// <returns>The translated sort expression.</returns>
			private FWSortExpression TranslateSorter(FWSortExpression domainSort)
			{
				// For a sort on "Customer.Name" the first segment "Customer" selects
				// CustomerFactory, which builds the translated sort expression.
				return GetFactoryForClassFilter(domainSort.PropertyPath).TranslateSorter(domainSort);
			}

			/// <summary>
			/// Rebuilds the filter tree bottom-up, returning new nodes rather than editing the
			/// input. Binary, constant, property and contains nodes are handled, and any other node
			/// type throws InvalidOperationException.
			/// </summary>
			private FWFilterExpression TranslateFilters(FWFilterExpression originalFilter)
			{
				FWFilterExpression resultFilter = null;

				if (originalFilter is FWBinaryFilterExpression)
				{
					FWBinaryFilterExpression binaryExpr = (FWBinaryFilterExpression)originalFilter;

					FWFilterExpression lhs = null;
					FWFilterExpression rhs = null;

					// A comparison between a property and a constant needs the constant converted
					// to the business logic value for that property, so the value goes through
					// TransformPropertyValue with the property's domain path. This branch handles
					// the constant-first order, such as 5 < Customer.X, and the constant stays on
					// the left after translation.
					if (binaryExpr.LeftHandSide is FWConstantFilterExpression &&  binaryExpr.RightHandSide is FWPropertyFilterExpression)
					{
						// Apply Reverse Transform
						FWConstantFilterExpression lhsConstant = (FWConstantFilterExpression)binaryExpr.LeftHandSide;
						FWPropertyFilterExpression relhsProperty = (FWPropertyFilterExpression)binaryExpr.RightHandSide;
						// The original constant node is replaced rather than reused, since its
						// value may have been changed by the conversion.
						lhs = FWFilterExpression.Constant(TransformPropertyValue(relhsProperty.PropertyPath, lhsConstant.Value));
						// The property side recurses into the property branch below, which maps
						// its path.
						rhs = TranslateFilters(binaryExpr.RightHandSide);
					}
					else if (binaryExpr.RightHandSide is FWConstantFilterExpression && binaryExpr.LeftHandSide is FWPropertyFilterExpression)
					{
						// Apply Forward transform
						FWPropertyFilterExpression lhsProperty = (FWPropertyFilterExpression)binaryExpr.LeftHandSide;
						FWConstantFilterExpression rhsConstant = (FWConstantFilterExpression)binaryExpr.RightHandSide;
						// The value is converted with the original domain path, before the
						// property node is rewritten, because the factory lookup keys on domain
						// class names.
						object resltConstValue = TransformPropertyValue(lhsProperty.PropertyPath, rhsConstant.Value);
						lhs = TranslateFilters(binaryExpr.LeftHandSide);
						rhs = FWFilterExpression.Constant(resltConstValue);
					}
					else
					{
						// Any other pairing, such as two properties, two constants or nested
						// AndAlso/OrElse branches, translates both sides independently. Constants
						// are then copied unchanged, so no value conversion happens when there is
						// no single property to convert against.
						lhs = TranslateFilters(binaryExpr.LeftHandSide);
						rhs = TranslateFilters(binaryExpr.RightHandSide);
					}

					// The operator is carried over one-to-one; only the operands change.
					switch (binaryExpr.Operation)
					{
						case FWBinaryFilterExpression.Operator.AndAlso:
							// AndAlso and OrElse combine subtrees that are already translated, so
							// the nesting of the original tree is preserved.
							resultFilter = FWFilterExpression.AndAlso(lhs, rhs);
							break;
						// The comparison operators keep the operand order chosen by the branches
						// above.
						case FWBinaryFilterExpression.Operator.Equal:
							resultFilter = FWFilterExpression.Equal(lhs, rhs);
							break;
						case FWBinaryFilterExpression.Operator.GreaterThan:
							resultFilter = FWFilterExpression.GreaterThan(lhs, rhs);
							break;
						case FWBinaryFilterExpression.Operator.GreaterThanOrEqual:
							resultFilter = FWFilterExpression.GreaterThanOrEqual(lhs, rhs);
							break;
						case FWBinaryFilterExpression.Operator.LessThan:
							resultFilter = FWFilterExpression.LessThan(lhs, rhs);
							break;
						case FWBinaryFilterExpression.Operator.LessThanOrEqual:
							resultFilter = FWFilterExpression.LessThanOrEqual(lhs, rhs);
							break;
						case FWBinaryFilterExpression.Operator.NotEqual:
							resultFilter = FWFilterExpression.NotEqual(lhs, rhs);
							break;
						case FWBinaryFilterExpression.Operator.OrElse:
							resultFilter = FWFilterExpression.OrElse(lhs, rhs);
							break;
						// Any operator without a case here throws, rather than being dropped from
						// the translated query.
						default:
							throw new InvalidOperationException("Unknown BinaryFilterExpression mapping");
					}
				}
				else if (originalFilter is FWConstantFilterExpression)
				{
					// Contant Filters are pretty simple
					FWConstantFilterExpression leafExpression = (FWConstantFilterExpression)originalFilter;
					// Constants outside a property comparison keep both their declared ValueType
					// and their value.
					resultFilter = FWFilterExpression.Constant(leafExpression.ValueType, leafExpression.Value);
				}
				else if (originalFilter is FWPropertyFilterExpression)
				{
					// Property Filters need to map the property path
					FWPropertyFilterExpression expr = (FWPropertyFilterExpression)originalFilter;
					// MapPropertyPath gives the business logic path for the domain path. The
					// factory then receives both the mapped node and the original domain path, and
					// may return a different expression shape, since the result is typed as
					// FilterExpression rather than PropertyFilterExpression. Both calls resolve
					// the same factory from the original path.
					FWPropertyFilterExpression tempProp = FWFilterExpression.Property(MapPropertyPath(expr.PropertyPath));
					resultFilter = TranslatePropertyFilterExpression(tempProp, expr.PropertyPath);
				}
				else if (originalFilter is FWContainsFilterExpression)
				{
					// Contains nodes accept only a constant or a property on the left and a
					// constant on the right.
					FWContainsFilterExpression originalContainsExpr = (FWContainsFilterExpression)originalFilter;
					FWFilterExpression lhs = null;
					FWConstantFilterExpression rhs = null;

					// Two constants are copied through the constant branch unchanged.
					if (originalContainsExpr.LeftHandSide is FWConstantFilterExpression && originalContainsExpr.RightHandSide is FWConstantFilterExpression)
					{
						// No Transform reqired on Constants
						lhs = (FWConstantFilterExpression)TranslateFilters(originalContainsExpr.LeftHandSide);
						rhs = (FWConstantFilterExpression)TranslateFilters(originalContainsExpr.RightHandSide);
					}
					else if (originalContainsExpr.LeftHandSide is FWPropertyFilterExpression && originalContainsExpr.RightHandSide is FWConstantFilterExpression)
					{
						// Transform Forward (this is not reversed from other code, despite the fact it appears to be)
						FWPropertyFilterExpression originalLhs = (FWPropertyFilterExpression)originalContainsExpr.LeftHandSide;
						FWConstantFilterExpression originalRhs = (FWConstantFilterExpression)originalContainsExpr.RightHandSide;
						// The search value is converted against the property's domain path and
						// then turned into text with ToString below, so the business logic side
						// receives a string constant. A null result from TransformPropertyValue
						// throws NullReferenceException on that ToString call.
						object originalRhsValue = TransformPropertyValue(originalLhs.PropertyPath, originalRhs.Value);

						// The cast requires the property's factory to return a
						// PropertyFilterExpression from TranslatePropertyFilterExpression; any
						// other expression shape throws InvalidCastException here.
						lhs = (FWPropertyFilterExpression)TranslateFilters(originalContainsExpr.LeftHandSide);
						rhs = FWFilterExpression.Constant(originalRhsValue.ToString());
					}
					else
					{
						// A property on the right, or any right side that is not a constant, is
						// rejected.
						throw new InvalidOperationException("LHS and RHS is not of type PropertyFilterExpression or StringConstantFilterExpression");
					}

					// SearchPattern is passed through unchanged.
					resultFilter = FWFilterExpression.Contains(originalContainsExpr.SearchPattern, lhs, rhs);
				}
				else
				{
					// Reached for node types other than the four handled above, and also for a
					// null filter, because every is check is false on null.
					throw new InvalidOperationException("Unknown FilterExpression mapping");
				}

				return resultFilter;
			}

			private FWFilterExpression TranslatePropertyFilterExpression(FWPropertyFilterExpression propExpr, string propertyPath)
			{
				// These helpers each resolve the factory from the domain path's first segment, so
				// every path handed to them must start with a class name known to
				// GetFactoryForClassFilter.
				return GetFactoryForClassFilter(propertyPath).TranslatePropertyFilterExpression(propExpr, propertyPath);
			}

			/// <summary>
			/// MapPropertyPath and TransformPropertyValue are internal, so other domain code can
			/// use the same routing outside a full filter translation.
			/// </summary>
			internal string MapPropertyPath(string propertyPath)
			{
				return GetFactoryForClassFilter(propertyPath).MapPropertyPath(propertyPath);
			}

			/// <summary>
			/// Used for constants in comparisons and Contains; the type of the converted value is
			/// decided by the factory.
			/// </summary>
			internal object TransformPropertyValue(string propertyPath, object value)
			{
				return GetFactoryForClassFilter(propertyPath).TransformPropertyValue(propertyPath, value);
			}
			#endregion

			/// <summary>
			/// Casts the base OwningContext to the CompanyContext that created this group, which
			/// every factory constructor below receives.
			/// </summary>
			private CompanyContext MyCompany
			{
				get { return (CompanyContext)OwningContext; }
			}

			/// <summary>
			/// Returns the cached factory of the given type, creating and caching it on first use.
			/// </summary>
			private TFactory GetOrAddFactory<TFactory>(Func<CompanyContext, TFactory> createFactory)
			{
				// The key is the generic type argument, so each factory class has at most one
				// cache entry per group.
				Type factoryType = typeof(TFactory);
				// createFactory runs only when no entry exists; later calls return the cached
				// instance and ignore the delegate.
				if (!FactoryList.ContainsKey(factoryType))
				{
					FactoryList.Add(factoryType, createFactory(MyCompany));
				}
				return (TFactory)FactoryList[factoryType];
			}

			#region Factories
			/// <summary>
			/// The guarded getters below share one pattern: check that the context is open, then
			/// fetch or build the factory with MyCompany as its constructor argument.
			/// </summary>
			public FACT.ContactFactory ContactFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.ContactFactory(company));
				}
			}

			public FACT.AddressFactory AddressFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.AddressFactory(company));
				}
			}

			/// <summary>
			/// Internal, so only code in this assembly can reach this factory.
			/// </summary>
			internal FACT.NameAndAddressFactory NameAndAddressFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.NameAndAddressFactory(company));
				}
			}

			public FACT.DomainAddressFactory DomainAddressFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.DomainAddressFactory(company));
				}
			}

			/// <summary>
			/// The next four getters skip AssertOpenCompany, so they create or return their object
			/// whatever the context's open state. InventoryItemFactory is also reached from filter
			/// translation through the "InventoryItem" path.
			/// </summary>
			public FACT.PaymentTermsFactory PaymentTermsFactory
			{
				get { return GetOrAddFactory(company => new FACT.PaymentTermsFactory(company)); }
			}

			/// <summary>
			/// CompanyContext.ServiceGroup.Pricing also constructs a PricingService, through its
			/// own getter and its own group.
			/// </summary>
			public PricingService PricingService
			{
				get { return GetOrAddFactory(company => new PricingService(company)); }
			}

			public FACT.TransactionDetailFactory TransactionDetailFactory
			{
				get { return GetOrAddFactory(company => new FACT.TransactionDetailFactory(company)); }
			}

			public FACT.InventoryItemFactory InventoryItemFactory
			{
				get { return GetOrAddFactory(company => new FACT.InventoryItemFactory(company)); }
			}

			public FACT.AccountFactory AccountFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.AccountFactory(company));
				}
			}

			public FACT.ActivityItemFactory ActivityItemFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.ActivityItemFactory(company));
				}
			}

			public FACT.AdvanceCashDisbursementFactory AdvanceCashDisbursementFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.AdvanceCashDisbursementFactory(company));
				}
			}

			public FACT.AdvanceCashDisbursementDetailFactory AdvanceCashDisbursementDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.AdvanceCashDisbursementDetailFactory(company));
				}
			}

			public FACT.AdvanceCashReceiptFactory AdvanceCashReceiptFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.AdvanceCashReceiptFactory(company));
				}
			}

			public FACT.AdvanceCashReceiptDetailFactory AdvanceCashReceiptDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.AdvanceCashReceiptDetailFactory(company));
				}
			}

			public FACT.APIApplicationAccessFactory APIApplicationAccessFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.APIApplicationAccessFactory(company));
				}
			}

			public FACT.AssemblyItemFactory AssemblyItemFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.AssemblyItemFactory(company));
				}
			}

			public FACT.BudgetFactory BudgetFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.BudgetFactory(company));
				}
			}

			public FACT.CashDisbursementFactory CashDisbursementFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CashDisbursementFactory(company));
				}
			}

			public FACT.CashDisbursementDetailFactory CashDisbursementDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CashDisbursementDetailFactory(company));
				}
			}

			public FACT.CashReceiptFactory CashReceiptFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CashReceiptFactory(company));
				}
			}

			public FACT.CashReceiptDetailFactory CashReceiptDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CashReceiptDetailFactory(company));
				}
			}

			public FACT.ChargeItemFactory ChargeItemFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.ChargeItemFactory(company));
				}
			}

			public FACT.CustomerFactory CustomerFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CustomerFactory(company));
				}
			}

			public FACT.CustomerAddressFactory CustomerAddressFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CustomerAddressFactory(company));
				}
			}

			public FACT.CustomerCashDisbursementFactory CustomerCashDisbursementFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CustomerCashDisbursementFactory(company));
				}
			}

			public FACT.CustomerCashDisbursementDetailFactory CustomerCashDisbursementDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CustomerCashDisbursementDetailFactory(company));
				}
			}

			public FACT.CustomerContactFactory CustomerContactFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CustomerContactFactory(company));
				}
			}

			public FACT.CustomerCreditMemoFactory CustomerCreditMemoFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CustomerCreditMemoFactory(company));
				}
			}

			public FACT.CustomerCreditMemoDetailFactory CustomerCreditMemoDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CustomerCreditMemoDetailFactory(company));
				}
			}

			public FACT.CustomerCreditMemoInvoiceLineFactory CustomerCreditMemoInvoiceLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CustomerCreditMemoInvoiceLineFactory(company));
				}
			}

			public FACT.CustomerCreditMemoRetainageLineFactory CustomerCreditMemoRetainageLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CustomerCreditMemoRetainageLineFactory(company));
				}
			}

			public FACT.CustomerCreditMemoSalesLineFactory CustomerCreditMemoSalesLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.CustomerCreditMemoSalesLineFactory(company));
				}
			}

			public FACT.DescriptionOnlyItemFactory DescriptionOnlyItemFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.DescriptionOnlyItemFactory(company));
				}
			}

			public FACT.EmployeeFactory EmployeeFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.EmployeeFactory(company));
				}
			}

			public FACT.GeneralJournalEntryFactory GeneralJournalEntryFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.GeneralJournalEntryFactory(company));
				}
			}

			public FACT.GeneralJournalEntryDetailFactory GeneralJournalEntryDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.GeneralJournalEntryDetailFactory(company));
				}
			}

			public FACT.JobFactory JobFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.JobFactory(company));
				}
			}

			public FACT.LaborItemFactory LaborItemFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.LaborItemFactory(company));
				}
			}

			public FACT.LogonSessionFactory LogonSessionFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.LogonSessionFactory(company));
				}
			}

			public FACT.MasterStockItemFactory MasterStockItemFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.MasterStockItemFactory(company));
				}
			}

			public FACT.NonStockItemFactory NonStockItemFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.NonStockItemFactory(company));
				}
			}

			public FACT.PaymentExpenseLineFactory PaymentExpenseLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.PaymentExpenseLineFactory(company));
				}
			}

			public FACT.PaymentInvoiceLineFactory PaymentInvoiceLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.PaymentInvoiceLineFactory(company));
				}
			}

			public FACT.ProposalFactory ProposalFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.ProposalFactory(company));
				}
			}

			public FACT.ProposalDetailFactory ProposalDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.ProposalDetailFactory(company));
				}
			}

			public FACT.PurchaseInvoiceFactory PurchaseInvoiceFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.PurchaseInvoiceFactory(company));
				}
			}

			public FACT.PurchaseInvoiceDetailFactory PurchaseInvoiceDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.PurchaseInvoiceDetailFactory(company));
				}
			}

			public FACT.PurchaseInvoiceOrderLineFactory PurchaseInvoiceOrderLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.PurchaseInvoiceOrderLineFactory(company));
				}
			}

			public FACT.PurchaseInvoicePurchasesLineFactory PurchaseInvoicePurchasesLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.PurchaseInvoicePurchasesLineFactory(company));
				}
			}

			public FACT.PurchaseInvoiceRetainageLineFactory PurchaseInvoiceRetainageLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.PurchaseInvoiceRetainageLineFactory(company));
				}
			}

			public FACT.PurchaseOrderFactory PurchaseOrderFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.PurchaseOrderFactory(company));
				}
			}

			public FACT.PurchaseOrderDetailFactory PurchaseOrderDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.PurchaseOrderDetailFactory(company));
				}
			}

			public FACT.QuoteFactory QuoteFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.QuoteFactory(company));
				}
			}

			public FACT.QuoteDetailFactory QuoteDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.QuoteDetailFactory(company));
				}
			}

			public FACT.ReceiptInvoiceLineFactory ReceiptInvoiceLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.ReceiptInvoiceLineFactory(company));
				}
			}

			public FACT.ReceiptSalesLineFactory ReceiptSalesLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.ReceiptSalesLineFactory(company));
				}
			}

			public FACT.SalesInvoiceFactory SalesInvoiceFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SalesInvoiceFactory(company));
				}
			}

			public FACT.SalesInvoiceDetailFactory SalesInvoiceDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SalesInvoiceDetailFactory(company));
				}
			}

			public FACT.SalesInvoiceProposalLineFactory SalesInvoiceProposalLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SalesInvoiceProposalLineFactory(company));
				}
			}

			public FACT.SalesInvoiceRetainageLineFactory SalesInvoiceRetainageLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SalesInvoiceRetainageLineFactory(company));
				}
			}

			public FACT.SalesInvoiceSalesLineFactory SalesInvoiceSalesLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SalesInvoiceSalesLineFactory(company));
				}
			}

			public FACT.SalesInvoiceSalesOrderLineFactory SalesInvoiceSalesOrderLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SalesInvoiceSalesOrderLineFactory(company));
				}
			}

			public FACT.SalesOrderFactory SalesOrderFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SalesOrderFactory(company));
				}
			}

			public FACT.SalesOrderDetailFactory SalesOrderDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SalesOrderDetailFactory(company));
				}
			}

			public FACT.SalesTaxAgencyFactory SalesTaxAgencyFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SalesTaxAgencyFactory(company));
				}
			}

			public FACT.SalesTaxCodeFactory SalesTaxCodeFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SalesTaxCodeFactory(company));
				}
			}

			public FACT.SerializedAssemblyItemFactory SerializedAssemblyItemFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SerializedAssemblyItemFactory(company));
				}
			}

			public FACT.SerializedStockItemFactory SerializedStockItemFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SerializedStockItemFactory(company));
				}
			}

			public FACT.ServiceItemFactory ServiceItemFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.ServiceItemFactory(company));
				}
			}

			public FACT.StockItemFactory StockItemFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.StockItemFactory(company));
				}
			}

			public FACT.SubStockItemFactory SubStockItemFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.SubStockItemFactory(company));
				}
			}

			/// <summary>
			/// GetFactoryForClassFilter reaches this factory through an as cast to ISupportsFilters
			/// rather than a direct assignment.
			/// </summary>
			public FACT.TransactionAddressFactory TransactionAddressFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.TransactionAddressFactory(company));
				}
			}

			public FACT.UnitOfMeasureFactory UnitOfMeasureFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.UnitOfMeasureFactory(company));
				}
			}

			public FACT.VendorFactory VendorFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.VendorFactory(company));
				}
			}

			public FACT.VendorAddressFactory VendorAddressFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.VendorAddressFactory(company));
				}
			}

			public FACT.VendorCashReceiptFactory VendorCashReceiptFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.VendorCashReceiptFactory(company));
				}
			}

			public FACT.VendorCashReceiptDetailFactory VendorCashReceiptDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.VendorCashReceiptDetailFactory(company));
				}
			}

			public FACT.VendorContactFactory VendorContactFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.VendorContactFactory(company));
				}
			}

			public FACT.VendorCreditMemoFactory VendorCreditMemoFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.VendorCreditMemoFactory(company));
				}
			}

			public FACT.VendorCreditMemoDetailFactory VendorCreditMemoDetailFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.VendorCreditMemoDetailFactory(company));
				}
			}

			public FACT.VendorCreditMemoInvoiceLineFactory VendorCreditMemoInvoiceLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.VendorCreditMemoInvoiceLineFactory(company));
				}
			}

			public FACT.VendorCreditMemoPurchasesLineFactory VendorCreditMemoPurchasesLineFactory
			{
				get
				{
					AssertOpenCompany();
					return GetOrAddFactory(company => new FACT.VendorCreditMemoPurchasesLineFactory(company));
				}
			}
			#endregion

			/// <summary>
			/// Find the factory responsible for the class named by the first component of the property path.
			/// </summary>
			private FACT.ISupportsFilters GetFactoryForClassFilter(string propertyPath)
			{
				// Resolves the factory from the text before the first dot. The match is exact and
				// case-sensitive, so "customer.X" or "Customers.X" throws.
				FACT.ISupportsFilters filterFactory = null;

				// Split on "." returns the whole string when there is no dot, so "Vendor" alone
				// still selects VendorFactory. An empty path gives "" and reaches default, and a
				// null path throws NullReferenceException before any case.
				switch (propertyPath.Split('.')[0])
				{
					// Each case calls a getter, so resolving a class creates its factory on first
					// use and, for guarded getters, checks that the context is open. Assigning the
					// result directly to ISupportsFilters means those factory types implement the
					// interface.
					case "Account":
						filterFactory = AccountFactory;
						break;
					case "ActivityItem":
						filterFactory = ActivityItemFactory;
						break;
					case "AdvanceCashDisbursement":
						filterFactory = AdvanceCashDisbursementFactory;
						break;
					case "AdvanceCashDisbursementDetail":
						filterFactory = AdvanceCashDisbursementDetailFactory;
						break;
					case "AdvanceCashReceipt":
						filterFactory = AdvanceCashReceiptFactory;
						break;
					case "AdvanceCashReceiptDetail":
						filterFactory = AdvanceCashReceiptDetailFactory;
						break;
					case "APIApplicationAccess":
						filterFactory = APIApplicationAccessFactory;
						break;
					case "AssemblyItem":
						filterFactory = AssemblyItemFactory;
						break;
					case "Budget":
						filterFactory = BudgetFactory;
						break;
					case "CashDisbursement":
						filterFactory = CashDisbursementFactory;
						break;
					case "CashDisbursementDetail":
						filterFactory = CashDisbursementDetailFactory;
						break;
					case "CashReceipt":
						filterFactory = CashReceiptFactory;
						break;
					case "CashReceiptDetail":
						filterFactory = CashReceiptDetailFactory;
						break;
					case "ChargeItem":
						filterFactory = ChargeItemFactory;
						break;
					case "Customer":
						filterFactory = CustomerFactory;
						break;
					case "CustomerAddress":
						filterFactory = CustomerAddressFactory;
						break;
					case "CustomerCashDisbursement":
						filterFactory = CustomerCashDisbursementFactory;
						break;
					case "CustomerCashDisbursementDetail":
						filterFactory = CustomerCashDisbursementDetailFactory;
						break;
					case "CustomerContact":
						filterFactory = CustomerContactFactory;
						break;
					case "CustomerCreditMemo":
						filterFactory = CustomerCreditMemoFactory;
						break;
					case "CustomerCreditMemoDetail":
						filterFactory = CustomerCreditMemoDetailFactory;
						break;
					case "CustomerCreditMemoInvoiceLine":
						filterFactory = CustomerCreditMemoInvoiceLineFactory;
						break;
					case "CustomerCreditMemoRetainageLine":
						filterFactory = CustomerCreditMemoRetainageLineFactory;
						break;
					case "CustomerCreditMemoSalesLine":
						filterFactory = CustomerCreditMemoSalesLineFactory;
						break;
					case "DescriptionOnlyItem":
						filterFactory = DescriptionOnlyItemFactory;
						break;
					case "Employee":
						filterFactory = EmployeeFactory;
						break;
					case "GeneralJournalEntry":
						filterFactory = GeneralJournalEntryFactory;
						break;
					case "GeneralJournalEntryDetail":
						filterFactory = GeneralJournalEntryDetailFactory;
						break;
					// The InventoryItemFactory getter has no open check, so translation for this
					// class does not run one.
					case "InventoryItem":
						filterFactory = InventoryItemFactory;
						break;
					case "Job":
						filterFactory = JobFactory;
						break;
					case "LaborItem":
						filterFactory = LaborItemFactory;
						break;
					case "LogonSession":
						filterFactory = LogonSessionFactory;
						break;
					case "MasterStockItem":
						filterFactory = MasterStockItemFactory;
						break;
					case "NonStockItem":
						filterFactory = NonStockItemFactory;
						break;
					case "PaymentExpenseLine":
						filterFactory = PaymentExpenseLineFactory;
						break;
					case "PaymentInvoiceLine":
						filterFactory = PaymentInvoiceLineFactory;
						break;
					case "Proposal":
						filterFactory = ProposalFactory;
						break;
					case "ProposalDetail":
						filterFactory = ProposalDetailFactory;
						break;
					case "PurchaseInvoice":
						filterFactory = PurchaseInvoiceFactory;
						break;
					case "PurchaseInvoiceDetail":
						filterFactory = PurchaseInvoiceDetailFactory;
						break;
					case "PurchaseInvoiceOrderLine":
						filterFactory = PurchaseInvoiceOrderLineFactory;
						break;
					case "PurchaseInvoicePurchasesLine":
						filterFactory = PurchaseInvoicePurchasesLineFactory;
						break;
					case "PurchaseInvoiceRetainageLine":
						filterFactory = PurchaseInvoiceRetainageLineFactory;
						break;
					case "PurchaseOrder":
						filterFactory = PurchaseOrderFactory;
						break;
					case "PurchaseOrderDetail":
						filterFactory = PurchaseOrderDetailFactory;
						break;
					case "Quote":
						filterFactory = QuoteFactory;
						break;
					case "QuoteDetail":
						filterFactory = QuoteDetailFactory;
						break;
					case "ReceiptInvoiceLine":
						filterFactory = ReceiptInvoiceLineFactory;
						break;
					case "ReceiptSalesLine":
						filterFactory = ReceiptSalesLineFactory;
						break;
					case "SalesInvoice":
						filterFactory = SalesInvoiceFactory;
						break;
					case "SalesInvoiceDetail":
						filterFactory = SalesInvoiceDetailFactory;
						break;
					case "SalesInvoiceProposalLine":
						filterFactory = SalesInvoiceProposalLineFactory;
						break;
					case "SalesInvoiceRetainageLine":
						filterFactory = SalesInvoiceRetainageLineFactory;
						break;
					case "SalesInvoiceSalesLine":
						filterFactory = SalesInvoiceSalesLineFactory;
						break;
					case "SalesInvoiceSalesOrderLine":
						filterFactory = SalesInvoiceSalesOrderLineFactory;
						break;
					case "SalesOrder":
						filterFactory = SalesOrderFactory;
						break;
					case "SalesOrderDetail":
						filterFactory = SalesOrderDetailFactory;
						break;
					case "SalesTaxAgency":
						filterFactory = SalesTaxAgencyFactory;
						break;
					case "SalesTaxCode":
						filterFactory = SalesTaxCodeFactory;
						break;
					case "SerializedAssemblyItem":
						filterFactory = SerializedAssemblyItemFactory;
						break;
					case "SerializedStockItem":
						filterFactory = SerializedStockItemFactory;
						break;
					case "ServiceItem":
						filterFactory = ServiceItemFactory;
						break;
					case "StockItem":
						filterFactory = StockItemFactory;
						break;
					case "SubStockItem":
						filterFactory = SubStockItemFactory;
						break;
					case "TransactionAddress":
						// The as cast yields null if TransactionAddressFactory does not implement
						// ISupportsFilters; that null is caught by the check after the switch.
						filterFactory = TransactionAddressFactory as FACT.ISupportsFilters;
						break;
					case "UnitOfMeasure":
						filterFactory = UnitOfMeasureFactory;
						break;
					case "Vendor":
						filterFactory = VendorFactory;
						break;
					case "VendorAddress":
						filterFactory = VendorAddressFactory;
						break;
					case "VendorCashReceipt":
						filterFactory = VendorCashReceiptFactory;
						break;
					case "VendorCashReceiptDetail":
						filterFactory = VendorCashReceiptDetailFactory;
						break;
					case "VendorContact":
						filterFactory = VendorContactFactory;
						break;
					case "VendorCreditMemo":
						filterFactory = VendorCreditMemoFactory;
						break;
					case "VendorCreditMemoDetail":
						filterFactory = VendorCreditMemoDetailFactory;
						break;
					case "VendorCreditMemoInvoiceLine":
						filterFactory = VendorCreditMemoInvoiceLineFactory;
						break;
					case "VendorCreditMemoPurchasesLine":
						filterFactory = VendorCreditMemoPurchasesLineFactory;
						break;
					// Factories with no case here cannot be targeted by a path, so paths beginning
					// Contact, Address, DomainAddress, NameAndAddress, PaymentTerms or
					// TransactionDetail throw here.
					default:
						throw new InvalidOperationException("Unknown Class used in Property Path");
				}

				// Catches the null from the TransactionAddress as cast and reports it with a
				// specific message instead of letting a NullReferenceException surface in the
				// caller.
				if (filterFactory == null)
				{
					throw new InvalidOperationException("Supplied class factory does not support filters");
				}

				// The returned factory is the cached instance, so repeated translations against
				// the same class reuse one object.
				return filterFactory;
			}
		}
	}
}
