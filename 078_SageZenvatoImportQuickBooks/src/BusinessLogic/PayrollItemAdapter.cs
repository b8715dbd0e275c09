/*
 * Converts QuickBooks payroll item rows into slots of the default payroll field setup and into W-2
 * form placement. ImportRecords gives each row a unique name of at most 11 characters. It then
 * routes the row by PaymentItemType to one of the Map/Set helpers. Each helper fills the next free
 * employee slot (2 to 30; slot 1 holds Gross) or employer slot (31 to 79), resolves GL accounts,
 * and may create a user tax table through GetPercentLimitFormula. Every filled slot records the
 * row Key in the static KeyFlds array. After all rows, UpdatePriors reads KeyFlds back to set W-2
 * box placement and, through SetTax and AddInForTaxes, decides which tax fields include each
 * pre-tax item in their base.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.Import.QuickBooks;
using Sage.Zenvato.Import.QuickBooks.BusinessLogic;
using Sage.Zenvato.Import.QuickBooks.Resources;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
	/// <summary>
	/// Per-instance registries keep every payroll name and tax-table ID issued during one import
	/// unique. The slot counters are locals of ImportRecords that are passed by ref into the
	/// helpers.
	/// </summary>
	public class PayrollItemAdapter : ZenvatoEntityAdapter
	{
		#region Public Constant
		/// <summary>
		/// Highest payroll field slot number. EnoughFields rejects an employer slot whose number
		/// plus one exceeds it, and UpdatePriors and AddInForTaxes bound their loops by it.
		/// </summary>
		public const int PAW_NUMBER_OF_PR_FIELDS = 80;
		#endregion

		#region private constant
		private const int SALARY_FIELD_NUM = 0;
		private const int HOURLY_FIELD_NUM = 0;
		/// <summary>
		/// EE_FLD_NUM is the first employee slot, which ImportRecords fills with Gross. ER_FLR_NUM
		/// is the first employer slot and also the ceiling for employee slots: EnoughFields rejects
		/// employee slot n when n + 1 &gt; 31, so employee items land in slots 2 to 30.
		/// </summary>
		private const int EE_FLD_NUM = 1;
		private const int ER_FLR_NUM = 31;
		
		/// <summary>
		/// Keys into the TaxCalculationFormulas resources. GetPercentLimitFormula formats the
		/// PRSETUP_SUI_FORMULA entry with a wage limit and a percent, and the
		/// PRSETUP_NOLIMIT_FORMULA entry with a percent alone.
		/// </summary>
		private const string PRSETUP_SUI_FORMULA = "30041";
		private const string PRSETUP_LIT_FORMULA_a = "30042";
		private const string PRSETUP_LIT_FORMULA_b = "30043";
		private const string PRSETUP_LIT_FORMULA_c = "30044";
		private const string PRSETUP_OPT_FORMULA = "30045";
		private const string PRSETUP_NOLIMIT_FORMULA = "30046";
		/// <summary>
		/// Maximum length of an imported payroll item name; suffixes added by AddSuffix must also
		/// fit within it.
		/// </summary>
		private static readonly int LENGTH_PRFIELD_ID;
		#endregion

		#region Private Member Variables
		/// <summary>
		/// Saved PRDefaults keyed by QuickBooks row Key. ImportRecords walks it for UpdatePriors
		/// and then publishes it in EntityListHash.
		/// </summary>
		private Dictionary<int, PRDefaults> m_prDefaultsHash;
		/// <summary>
		/// Final payroll names already issued, mapped to their truncated base name; only the keys
		/// are checked for uniqueness.
		/// </summary>
		private Dictionary<string, string> m_payrollNameHash;
		/// <summary>
		/// Tax table IDs already issued (at most 8 characters), mapped to their unsuffixed base.
		/// </summary>
		private Dictionary<string, string> m_userTaxTableHash;
		/// <summary>
		/// Suffix counter for tax table IDs. It starts at 1 and is never reset, so suffix numbers
		/// keep rising across all calls on this instance.
		/// </summary>
		private int m_count = 1;
		/// <summary>
		/// Sizes KeyFlds at 81, so indices 0 to 80 cover every slot number up to
		/// PAW_NUMBER_OF_PR_FIELDS.
		/// </summary>
		static PayrollItemAdapter()
		{
			LENGTH_PRFIELD_ID = 11;
			s_Flds = new int[81];
		}
		#endregion

		#region Constructors
		public PayrollItemAdapter()
			: base()
		{
			m_prDefaultsHash = new Dictionary<int, PRDefaults>();
			m_payrollNameHash = new Dictionary<string, string>();
			m_userTaxTableHash = new Dictionary<string, string>();
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Maps a payroll field slot number to the Key of the QuickBooks row stored in it, with 0
		/// meaning empty. Being static, it is shared by all instances, and the constructor does not
		/// clear it.
		/// </summary>
		private static int[] s_Flds;
		public static int[] KeyFlds
		{
			get
			{
				return s_Flds;
			}
			set
			{
				s_Flds = value;
			}
		}
		#endregion

		#region Public Methods

		public override string ProgressName
		{
			get
			{
				return ResourceManager.Instance.GetString("Conversion.QuickBooks.PayrollItem.ProgressText");
			}
		}
		/// <summary>
		/// Built once on first read and lists Payroll and Company. SetSUIPayrollFields reads
		/// CompanyAdapter.State when it builds state tax tables.
		/// </summary>
		public override List<QuickBooksEntities> Dependencies
		{
			get
			{
				if (m_dependencies == null)
				{
					m_dependencies = new List<QuickBooksEntities>();
					m_dependencies.Add(QuickBooksEntities.Payroll);
					m_dependencies.Add(QuickBooksEntities.Company);
				}
				return m_dependencies;
			}
		}
		/// <summary>
		/// Import Payroll Item records from the DataSet.
		/// </summary>
		/// <param name="payrollItemDataSet">DataSet which has the records to import (QuickBooks Schema).</param>
		public override void ImportRecords(System.Data.DataSet payrollItemDataSet, params DataTable[] associatedData)
		{
			// The cast throws InvalidCastException unless the caller passes a PayrollItemDataSet.
			PayrollItemDataSet.PayrollItemDataTable payrollItemTable = ((PayrollItemDataSet)payrollItemDataSet).PayrollItem;
			
			PRDefaults prDefaults;
			// EE Field Counter For Salary
			int wageFldCnt = 0;

			// EE Field Counter For Hourly
			int hourlyFldCnt = 0;
			
			// EE Field Counter For Other EE Items
			int eeFldCnt = EE_FLD_NUM;
			
			// ER Field Counter
			int erFldCnt = ER_FLR_NUM;
			
			PRDefaults.Instance.Fields[eeFldCnt].Description = "Gross";	// Set Gross Entry in Default fields 1
			// Item fields therefore start at slot 2. Slot 1 stays Gross, which UpdatePriors later
			// marks in the FieldsForGross of every mapped field.
			++eeFldCnt;

			// Default Field to use when a duplicate payroll Name is detected
			int i = 0;

			// Start the progress status
			this.StartProgress(payrollItemTable.Rows.Count);

			foreach (PayrollItemDataSet.PayrollItemRow payrollItemRow in payrollItemTable.Rows)
			{
				prDefaults = PRDefaults.Instance;

				// The name must not be longer than the payroll field ID length, because of the default payroll setup.
				// If it is longer we truncate it.
				string tempName = ZenvatoEntityAdapter.RemoveInvalidCharacter(payrollItemRow.Name).Trim();
				// Example: a cleaned name of 15 characters is cut to its first 11, then trimmed
				// again in case the cut ends on a space.
				tempName = StringUtilities.Head(tempName,LENGTH_PRFIELD_ID).Trim();

				// Check to see if the string is null or Empty
				if ( tempName.Equals(string.Empty) )
				{
					// Every item whose name cleans to nothing shares this base. The loop below
					// always suffixes it, so such items still come out distinct.
					tempName = "QBConverted";
				}
				string finalName = tempName;
				
				// Retries until the name is unused in both its own and its upper-case spelling.
				// The suffix is always built from tempName, not from the previous attempt, and i
				// is not reset per row, so suffix numbers keep growing across the whole import.
				while ( this.m_payrollNameHash.ContainsKey( finalName.ToUpper() ) || this.m_payrollNameHash.ContainsKey( finalName )
                    || (finalName.Equals("QBConverted")))
				{
					finalName = StringUtilities.AddSuffix( tempName, "-", i, LENGTH_PRFIELD_ID );					
					i++;
				}
                // Writing the unique name back into the row means the helpers and the log messages
                // below use it, and it becomes the field Description.
                payrollItemRow.Name = finalName;
                this.m_payrollNameHash.Add( finalName, tempName );
				
				// A Payroll item could not be inactive, and at the same time be used by an employee.
				//	Therefore, the warning that it is an inactive item that will be used in a paycheck,
				//	cannot be true. The only (known) case this happens is if we import through Attach.
				if ( payrollItemRow.Inactive == "T" )
				{
					QuickBooksConversionLogFile.Instance.WarnFormat(LogFile.LogCategory.FileIO, 
             						ResourceManager.Instance.GetString("Conversion.QuickBooks.PayrollItem.ConvertedInactiveItem.LogInfoText"), 
								    payrollItemRow.Name);
				}

				// SetSUIPayrollFields and SetLocalPayrollFields also test this flag and do not
				// treat a percent amount as a rate for such items.
				if ( payrollItemRow.BasedOnQuantity == "T" )
				{
					QuickBooksConversionLogFile.Instance.WarnFormat(LogFile.LogCategory.FileIO,
                                    ResourceManager.Instance.GetString("Conversion.QuickBooks.PayrollItem.ConvertedQuantityBasedField.LogInfoText"), 
                                    payrollItemRow.Name);
				}
				
				string paymentItemType = payrollItemRow.PaymentItemType;
				// A helper returns true only when it filled a slot, and by then it has already
				// advanced the counter it got by ref. So counter minus one is the slot just
				// filled, and KeyFlds records the row Key there. A helper that fails leaves the
				// counter unchanged.
				switch (paymentItemType)
				{
					case "Addition":
					case "Deduction":

						if ( this.MapMiscPayrollFields(payrollItemRow, prDefaults, TypesOfFields.EE_Flds, ref eeFldCnt) )
							KeyFlds[eeFldCnt-1] = payrollItemRow.Key;
						
						break;
					case "Company":
					case "CompContrib":
						
						if ( this.MapCompanyPayrollFields(payrollItemRow, prDefaults, TypesOfFields.ER_Flds, ref erFldCnt) )
							KeyFlds[erFldCnt-1] = payrollItemRow.Key;
						
						break;
					case "Federal":
						// Company-side Medicare, Social Security and FUTA go to employer slots.
						// Employee-side items and any other special item go to employee slots.
						string specialItem = payrollItemRow.SpecialItem;
						TypesOfFields federalFieldType;
						int federalFldCnt;
						switch (specialItem)
						{
							case "MedComp":
							case "SSecComp":
							case "FUTA":
							{
								federalFieldType = TypesOfFields.ER_Flds;
								federalFldCnt = erFldCnt;
								break;
							}
							case "MedEmpl":
							case "SSecEmpl":
							case "FedTax":
							default:
							{
								federalFieldType = TypesOfFields.EE_Flds;
								federalFldCnt = eeFldCnt;
								break;
							}
						}
						// The helper advances a copy of the chosen counter. The copy is written
						// back only on success, and only into the counter it came from.
						if ( federalFldCnt != 0 && this.SetPayrollFields(payrollItemRow, prDefaults, federalFieldType, ref federalFldCnt) )
						{
							KeyFlds[federalFldCnt-1] = payrollItemRow.Key;
							if ( federalFieldType == TypesOfFields.ER_Flds )
								erFldCnt = federalFldCnt;
							else
								eeFldCnt = federalFldCnt;
						}
						break;
					case "StateWH":
					case "StateWithhold":
					{
						if ( this.SetWHPayrollFields(payrollItemRow, prDefaults, TypesOfFields.EE_Flds, ref eeFldCnt))
							KeyFlds[eeFldCnt-1] = payrollItemRow.Key;
							
						break;
					}
					case "StateDisab":
					{
						// A disability item with an expense account is treated as employer-paid,
						// otherwise as withheld from the employee. UpdatePriors makes the same
						// test to choose its W-2 position.
						if ( 0 != payrollItemRow.AccountExpense )
						{
							if ( this.SetSDIPayrollFields(payrollItemRow, prDefaults, TypesOfFields.ER_Flds, ref erFldCnt) )
								KeyFlds[erFldCnt-1] = payrollItemRow.Key;
						}
						else	
						{
							if ( this.SetSDIPayrollFields(payrollItemRow, prDefaults, TypesOfFields.EE_Flds, ref eeFldCnt))
								KeyFlds[eeFldCnt-1] = payrollItemRow.Key;
						}
									
						break;
					}
					case "StateUnemp":
					{
						// Same employer/employee split as for disability, decided by whether
						// AccountExpense is set.
						if ( 0 != payrollItemRow.AccountExpense )
						{
							if (this.SetSUIPayrollFields(payrollItemRow, prDefaults, TypesOfFields.ER_Flds, ref erFldCnt) )
								KeyFlds[erFldCnt-1] = payrollItemRow.Key;
						}	
						else	// Is no Expense Account
						{
							if (this.SetSUIPayrollFields(payrollItemRow, prDefaults, TypesOfFields.EE_Flds, ref eeFldCnt))
								KeyFlds[eeFldCnt-1] = payrollItemRow.Key;
						}
										
						break;
					}
					case "Local":
					{	
						if ( this.SetLocalPayrollFields(payrollItemRow, prDefaults, TypesOfFields.EE_Flds, ref eeFldCnt))
							KeyFlds[eeFldCnt-1] = payrollItemRow.Key;
										
						break;
					}
					// Salary, Commission, Wage and DirectDeposit rows, and any type not listed,
					// fill no slot and record no key.
					case "Salary":
					{
						//WageFldCnt not currently used because all Wage information is egregously insufficient
						break;
					}
					case "Commission":
					{
						//WageFldCnt not currently used because all Wage information is egregously insufficient
						break;
					}
					case "Wage":
					{
						//WageFldCnt not currently used because all Wage information is egregously insufficient
						break;
					}
					case "DirectDeposit":
					{
						break;
					}
				}

				// Save the PRDefaults object to update the server.
				if ( wageFldCnt != SALARY_FIELD_NUM || hourlyFldCnt != HOURLY_FIELD_NUM || eeFldCnt != EE_FLD_NUM || erFldCnt != ER_FLR_NUM )
				{
					// Row Keys must be distinct, because Dictionary.Add throws ArgumentException
					// on a repeated key.
					prDefaults.Save();
					this.m_prDefaultsHash.Add(payrollItemRow.Key, prDefaults);
				}

				this.InProgress();
			}
			
			// Loop over the PR Default Hash and figure out the pre-tax fields for the taxes. Also we need to get the
			// 	W-2 default forms placement
			foreach ( KeyValuePair<int, PRDefaults> kvp in this.m_prDefaultsHash )
			{
				PRDefaults prDefs = kvp.Value;
				DefaultPayrollFieldList field = prDefs.Fields;
				PrimitiveOwnedArray<ushort> w2Boxes = W2Defaults.Instance.W2Box;
				
				// Use Priors is different than the b4 part, We need them after all of the calc fields have been set, so we loop twice
				// However, the w-2 part can happen after (or before) the priors are set
				// Also we only need to save the W2Defaults when we changed the fields
				if ( this.UpdatePriors(payrollItemDataSet, field, KeyFlds, w2Boxes) )
					W2Defaults.Instance.Save();
			}
			
			// Add the hash to the collection for later refactoring
			ZenvatoEntityAdapter.EntityListHash.Add("Payroll", m_prDefaultsHash);
			this.CompleteProgress();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Fills the slot at fieldNum for an Addition or Deduction; additions post to
		/// AccountExpense, deductions to AccountLiability. Description and account number are
		/// written before the account check, so when the account is missing the counter stays put
		/// and the next item overwrites the same slot. A default amount is applied only when the
		/// item has a nonzero limit.
		/// </summary>
		private bool MapMiscPayrollFields(PayrollItemDataSet.PayrollItemRow payrollItemRow, PRDefaults prDefaults,
			TypesOfFields fieldType, ref int fieldNum)
		{
			bool gotAccount = false;
			if ( this.EnoughFields(fieldType, fieldNum) )
			{
				// This is a 'Net' or 'Adjustment to Net' or 'Deduction from Net'
				// Only Import if AccountExpense is not null, there is a zenvato account for it
				if ( !(payrollItemRow.Inactive == "T") )
				{
					DefaultPayrollField defaultPayroll = prDefaults.Fields[fieldNum];
					defaultPayroll.Description = payrollItemRow.Name;

					if ( fieldType == TypesOfFields.ER_Flds )
						defaultPayroll.Employer = true;

					int accountId = 0;

					// Addition gets the AccountExpense and Deduction gets the AccountLiabiltiy
					if ( payrollItemRow.PaymentItemType == "Addition" )
						gotAccount = this.GetAccount(payrollItemRow.AccountExpense, ref accountId);
					else
						gotAccount = this.GetAccount(payrollItemRow.AccountLiability, ref accountId);
							
					defaultPayroll.AccountRecordNumber = accountId;

					string defAmt = payrollItemRow.DefaultAmount;
					if ( defAmt != string.Empty )
					{
						// Convert.ToDecimal throws FormatException on text that is not a number
						// once '%' is removed, and nothing here catches it.
						Decimal rate = Convert.ToDecimal(defAmt.Replace("%",string.Empty));
						bool isRate = ( -1 == defAmt.IndexOf('%') ? false : true);
						
						if ( payrollItemRow.Limit != 0 )
						{
							// Rate and limit are negated before GetPercentLimitFormula, and its
							// limit/(percent/100) keeps the ratio positive. Example: DefaultAmount
							// "5%" with Limit 1000 gives -5 and -1000, so the wage limit is -1000
							// / -0.05 = 20000.00 and the percent is -5.00.
							Decimal limit = payrollItemRow.Limit, preRate = -rate;
							limit = -limit;
							if ( isRate )
							{
								defaultPayroll.CalculationName = defaultPayroll.Description;
								// With a zero rate no tax table is created, and the default amount
								// is cleared instead.
								if ( this.GetPercentLimitFormula(defaultPayroll.Description, defaultPayroll.CalculationName, preRate, limit, string.Empty, string.Empty,
									(payrollItemRow.PaymentItemType == "Addition" ? true : false)) )
									defaultPayroll.Calculateable = true;
								else
									defaultPayroll.DefaultAmount = 0.0M;		
							}
							else
								defaultPayroll.DefaultAmount = rate;
						}
					}
					
					// If a Field is to be saved, the fieldNum should be incremented after the field is saved.
					//	This has to be done in the caller because the return is only a boolean
					if ( gotAccount )
						fieldNum = fieldNum + 1;
				}
			}
			
			return gotAccount;
		}

		/// <summary>
		/// Handles Company and CompContrib items. The liability account goes to AccountRecordNumber
		/// and the expense account to ContraAccountRecordNumber; the slot counts only when both
		/// resolve. A percent amount becomes a tax table named after the item, with the limit
		/// passed unchanged (0 means no limit); a plain amount becomes DefaultAmount.
		/// </summary>
		private bool MapCompanyPayrollFields(PayrollItemDataSet.PayrollItemRow payrollItemRow, PRDefaults prDefaults,
			TypesOfFields fieldType, ref int fieldNum)
		{
			bool gotAccount = false;
			if ( this.EnoughFields(fieldType, fieldNum) )
			{
				// This is a 'Company Liabilty' or 'Company Contribution'
				//Only Import if Expense Account and Liability Account is not null, there is a zenvato account for it
				if ( !(payrollItemRow.Inactive == "T" ) )
				{
					DefaultPayrollField defaultPayroll = prDefaults.Fields[fieldNum];
					defaultPayroll.Description = payrollItemRow.Name;

					if ( fieldType == TypesOfFields.ER_Flds )
						defaultPayroll.Employer = true;

					int accountId = 0;
					gotAccount = this.GetAccount(payrollItemRow.AccountLiability, ref accountId);
					defaultPayroll.AccountRecordNumber = accountId;
					
					if ( gotAccount )
					{
						accountId = 0;
						gotAccount = this.GetAccount(payrollItemRow.AccountExpense, ref accountId);
						defaultPayroll.ContraAccountRecordNumber = accountId;
						
						if ( gotAccount )
						{
							string defAmt = payrollItemRow.DefaultAmount;
							if ( defAmt != string.Empty )
							{
								Decimal rate = Convert.ToDecimal( defAmt.Replace("%",string.Empty) );						
								if ( -1 != defAmt.IndexOf('%') )
								{
									defaultPayroll.CalculationName = defaultPayroll.Description;
									Decimal limit;
									
									if ( 0 != payrollItemRow.Limit )
										limit = payrollItemRow.Limit;
									else
										limit = 0;
									
									// Example: "5%" with no limit uses the no-limit formula;
									// "6.2%" with Limit 7000 gives a wage limit of 7000 / 0.062 =
									// 112903.23.
									if ( this.GetPercentLimitFormula(defaultPayroll.Description, defaultPayroll.CalculationName, 
										rate, limit, string.Empty, string.Empty, false) )
									{
										defaultPayroll.Calculateable = true;
									}
								}
								else
									defaultPayroll.DefaultAmount = rate;
							}
							
							fieldNum = fieldNum + 1;
						}
					}	// if ( gotAccount )
				}
			}
			
			return gotAccount;
		}

		/// <summary>
		/// Handles Federal items. Known special items get fixed CalculationName values that SetTax
		/// matches later. Any other special item gets no CalculationName here and is not marked
		/// calculable, but still takes a slot once its accounts resolve.
		/// </summary>
		private bool SetPayrollFields(PayrollItemDataSet.PayrollItemRow payrollItemRow, PRDefaults prDefaults,
			TypesOfFields fieldType, ref int fieldNum)
		{
			bool gotAccount = false;
			if ( this.EnoughFields(fieldType, fieldNum) )
			{
				if (!(payrollItemRow.Inactive == "T"))
				{
					DefaultPayrollField defaultPayroll = prDefaults.Fields[fieldNum];
					
					defaultPayroll.Description = payrollItemRow.Name;
					if ( fieldType == TypesOfFields.ER_Flds )
						defaultPayroll.Employer = true;

					int accountId = 0;
					gotAccount = this.GetAccount(payrollItemRow.AccountLiability, ref accountId);
					defaultPayroll.AccountRecordNumber = accountId;
					
					// The rest of the fields share most of the logic. We only need to override the IF Statements
					//	for the (SpecialItem) value
					if ( gotAccount )
					{
						// True exactly for employer slots, which start at 31. Only those also need
						// the expense account; employee slots need just the liability account.
						if ( 30 < fieldNum )
						{
							accountId = 0;
							gotAccount = this.GetAccount(payrollItemRow.AccountExpense, ref accountId);
							defaultPayroll.ContraAccountRecordNumber = accountId;
						}
						
						if ( gotAccount )
						{
							string calcName = string.Empty;
							switch (payrollItemRow.SpecialItem)
							{
								case "MedComp":
								case "MedEmpl":
									calcName = "MEDICARE";
									break;
								case "SSecComp":
									calcName = "FICA ER";
									break;
								case "SSecEmpl":
									calcName = "FICA EE";
									break;
								case "FedTax":
									calcName = "FIT";
									break;
								case "FUTA":
									calcName = "FUTA ER";
									break;
							}
							
							if ( calcName != string.Empty )
							{
								defaultPayroll.CalculationName = calcName;
								defaultPayroll.Calculateable = true;
							}
									
							fieldNum = fieldNum + 1;
						}	// if ( gotAccount )
					}
				}
			}
			
			return gotAccount;
		}
				
		/// <summary>
		/// State withholding needs only the liability account. "**SIT" is the name SetTax matches
		/// for PriorToStateWH.
		/// </summary>
		private bool SetWHPayrollFields(PayrollItemDataSet.PayrollItemRow payrollItemRow, PRDefaults prDefaults,
			TypesOfFields fieldType, ref int fieldNum)
		{
			bool gotAccount = false;
			if ( this.EnoughFields(fieldType, fieldNum) )
			{
				if (!(payrollItemRow.Inactive == "T"))
				{
					DefaultPayrollField defaultPayroll = prDefaults.Fields[fieldNum];
					
					defaultPayroll.Description = payrollItemRow.Name;
					if ( fieldType == TypesOfFields.ER_Flds )
						defaultPayroll.Employer = true;

					int accountId = 0;
					gotAccount = this.GetAccount(payrollItemRow.AccountLiability, ref accountId);
					defaultPayroll.AccountRecordNumber = accountId;
					
					if ( gotAccount )
					{
						defaultPayroll.CalculationName = "**SIT";
						defaultPayroll.Calculateable = true;

						fieldNum = fieldNum + 1;
					}
				}
			}
			
			return gotAccount;
		}

		/// <summary>
		/// Same account rule as SetPayrollFields: the expense account is needed only above slot 30.
		/// "**SDI" is what SetTax matches for PriorToStateDisablity.
		/// </summary>
		private bool SetSDIPayrollFields(PayrollItemDataSet.PayrollItemRow payrollItemRow, PRDefaults prDefaults,
			TypesOfFields fieldType, ref int fieldNum)
		{
			bool gotAccount = false;
			if ( this.EnoughFields(fieldType, fieldNum) )
			{
				if (!(payrollItemRow.Inactive == "T"))
				{
					DefaultPayrollField defaultPayroll = prDefaults.Fields[fieldNum];
					defaultPayroll.Description = payrollItemRow.Name;
					if ( fieldType == TypesOfFields.ER_Flds )
						defaultPayroll.Employer = true;

					int accountId = 0;
					gotAccount = this.GetAccount(payrollItemRow.AccountLiability, ref accountId);
					defaultPayroll.AccountRecordNumber = accountId;

					if ( gotAccount )
					{
						if ( 30 < fieldNum )
						{
							accountId = 0;
							gotAccount = this.GetAccount(payrollItemRow.AccountExpense, ref accountId);
							defaultPayroll.ContraAccountRecordNumber = accountId;
						}
						
						if ( gotAccount )
						{
							defaultPayroll.CalculationName = "**SDI";
							defaultPayroll.Calculateable = true;
							fieldNum = fieldNum + 1;
						}
					}
				}
			}
			
			return gotAccount;
		}

		/// <summary>
		/// State unemployment uses the same account rule as SetPayrollFields. A percent rate on an
		/// item that is not quantity-based becomes a state tax table built with
		/// CompanyAdapter.State; anything else is kept as DefaultAmount.
		/// </summary>
		private bool SetSUIPayrollFields(PayrollItemDataSet.PayrollItemRow payrollItemRow, PRDefaults prDefaults,
			TypesOfFields fieldType, ref int fieldNum)
		{
			bool gotAccount = false;
				
			if ( this.EnoughFields(fieldType, fieldNum) )
			{
				if (!(payrollItemRow.Inactive == "T"))
				{
					DefaultPayrollField defaultPayroll = prDefaults.Fields[fieldNum];
					defaultPayroll.Description = payrollItemRow.Name;
					if ( fieldType == TypesOfFields.ER_Flds )
						defaultPayroll.Employer = true;

					int accountId = 0;
					
					gotAccount = this.GetAccount(payrollItemRow.AccountLiability, ref accountId);
					defaultPayroll.AccountRecordNumber = accountId;

					if ( gotAccount )
					{
						if ( 30 < fieldNum )
						{
							accountId = 0;
							gotAccount = this.GetAccount(payrollItemRow.AccountExpense, ref accountId);
							defaultPayroll.ContraAccountRecordNumber = accountId;
						}
						
						if ( gotAccount )
						{
							string defAmt = payrollItemRow.DefaultAmount;
							if ( defAmt != string.Empty )
							{
								Decimal rate = Convert.ToDecimal( defAmt.Replace("%",string.Empty) );
								if ( -1 != defAmt.IndexOf('%') && payrollItemRow.BasedOnQuantity != "T" )
								{
									// "SUI ER" goes into the tax table key and name; when State
									// has two characters, state plus this name exactly fills the
									// 8-character key. Only after a table is created is the field
									// renamed "**SUI ER", the name SetTax looks for. With a zero
									// rate the field keeps "SUI ER" and is not calculable.
									defaultPayroll.CalculationName = "SUI ER";
									Decimal limit;
									
									if ( 0 != payrollItemRow.Limit )
										limit = payrollItemRow.Limit;
									else
										limit = 0;

									if ( this.GetPercentLimitFormula(defaultPayroll.Description, defaultPayroll.CalculationName, 
										rate, limit, CompanyAdapter.State, string.Empty, false) )
									{
										defaultPayroll.CalculationName = "**SUI ER";
										defaultPayroll.Calculateable = true;
									}
								}
								else
									defaultPayroll.DefaultAmount = rate;
							}
							
							fieldNum = fieldNum + 1;
						}	// if ( gotAccount )
					}
				}	// !payrollItemRow.Inactive == "T"
			}	// if ( this.EnoughFields(fieldType, fieldNum) )
			
			return gotAccount;
		}
		
		/// <summary>
		/// Local items never create a tax table or set a CalculationName, so SetTax never adds
		/// pre-tax items into them.
		/// </summary>
		private bool SetLocalPayrollFields(PayrollItemDataSet.PayrollItemRow payrollItemRow, PRDefaults prDefaults,
			TypesOfFields fieldType, ref int fieldNum)
		{
			bool gotAccount = false;
			if ( this.EnoughFields(fieldType, fieldNum) )
			{
				if (!(payrollItemRow.Inactive == "T"))
				{
					DefaultPayrollField defaultPayroll = prDefaults.Fields[fieldNum];
					defaultPayroll.Description = payrollItemRow.Name;

					if ( fieldType == TypesOfFields.ER_Flds )
						defaultPayroll.Employer = true;

					int accountId = 0;
					gotAccount = this.GetAccount(payrollItemRow.AccountLiability, ref accountId);
					defaultPayroll.AccountRecordNumber = accountId;
					
					if ( gotAccount )
					{
						if ( 30 < fieldNum )
						{
							accountId = 0;
							gotAccount = this.GetAccount(payrollItemRow.AccountExpense, ref accountId);
							defaultPayroll.ContraAccountRecordNumber = accountId;
						}
						
						if ( gotAccount )
						{
							string defAmt = payrollItemRow.DefaultAmount;
							if ( defAmt != string.Empty)
							{
								Decimal rate = Convert.ToDecimal( defAmt.Replace("%",string.Empty) );
								
								// Only a plain percent without quantity base or limit is taken over as default amount.
								if ( -1 != defAmt.IndexOf('%') && payrollItemRow.BasedOnQuantity != "T" && payrollItemRow.Limit == 0 )
								{
									defaultPayroll.DefaultAmount = rate;
								}
							}
							fieldNum = fieldNum + 1;
						}	// if ( gotAccount )
					}
				}
			}
			
			return gotAccount;
		}

		/// <summary>
		/// Creates and saves a UserTaxTable for a percent, optionally capped, and returns true;
		/// callers use that result to set Calculateable. A zero percent creates nothing and returns
		/// false. The table ID is state plus calcName cut to 8 characters and made unique with
		/// m_count; the table Name adds the two-digit calendar year and is cut to 30 characters.
		/// </summary>
		private bool GetPercentLimitFormula( string fieldName, string calcName, Decimal percent, Decimal limit,
			string state, string locality, bool additionFlag)
		{
			bool result = false;
			uint year = 0;
			string formula;
			StringBuilder formulaToUse = new StringBuilder();
			UserTaxTable userTaxTable = new UserTaxTable();
			
			if ( percent != 0.0M )
			{
				result = true;
						
				// Example: calendar year 2007 gives 7, padded to "07"; 2023 gives "23".
				year = GLPeriods.Instance.CalendarYear % 100;
				string strYear = year.ToString();
				if ( year < 10 )
					strYear = strYear.Insert(0,"0");

				userTaxTable.Residence.State = state.ToUpper();
				userTaxTable.Residence.Locality = locality;

				StringBuilder testKey = new StringBuilder();
				testKey.Append(state);
				testKey.Append(calcName);
				// Clean unnecessary white characters.
				string tempKey = StringUtilities.Head(testKey.ToString().Trim(), 8).Trim();

				// find out if this key is already used
				string finalKey = tempKey;
				// A taken key is replaced by AddSuffix(tempKey, "-", m_count, 8), rebuilt from the
				// base each time.
				while (this.m_userTaxTableHash.ContainsKey(finalKey.ToUpper()) || this.m_userTaxTableHash.ContainsKey(finalKey))
				{
					finalKey = StringUtilities.AddSuffix(tempKey, "-", m_count, 8);
					m_count++;
				}
				// set the new key
				userTaxTable.ID = finalKey;

				// Put everything back into the hash table.
				this.m_userTaxTableHash.Add(finalKey, tempKey);

				// Build up name
				testKey.Append(strYear);
				// Clean unnecessary white characters.
				userTaxTable.Name = StringUtilities.Head(testKey.ToString().Trim(), 30).Trim();

				// With neither a locality nor a state, GovernmentType keeps whatever the new table
				// had.
				if ( locality != string.Empty )
					userTaxTable.GovernmentType = (short)Sage.Zenvato.DataTypes.GovernmentType.Local;
				else
					if ( state != string.Empty )
					userTaxTable.GovernmentType = (short)Sage.Zenvato.DataTypes.GovernmentType.State;

				userTaxTable.FilingStatus = (short)Sage.Zenvato.DataTypes.FilingStatus.Single;
				
				if ( additionFlag )
					userTaxTable.TaxType = Sage.Zenvato.DataTypes.TaxType.Addition;
				else
					userTaxTable.TaxType = Sage.Zenvato.DataTypes.TaxType.Deduction;

				// limit / (percent / 100) turns a cap on the computed amount into the wage at
				// which that cap is reached; for example, 6.2 percent with limit 7000 gives
				// 112903.23. A zero limit selects the percent-only formula.
				if ( limit != 0.0M )
				{
					// Set the limit and percent to specific precision.
					limit = decimal.Round(limit / (percent / 100.0M), 2);
					percent = decimal.Round( percent, 2);

					userTaxTable.TaxReport = true;
					formula = TaxCalculationFormulas.ResourceManager.GetString(PRSETUP_SUI_FORMULA);
					// The limit is passed as format argument 0 and the percent as argument 1.
					formulaToUse.Append(String.Format(formula, limit.ToString(), percent.ToString()));
				}
				else
				{	
					formula = TaxCalculationFormulas.ResourceManager.GetString(PRSETUP_NOLIMIT_FORMULA);
					formulaToUse.Append(String.Format(formula, percent.ToString()));
				}
				
				userTaxTable.Formula = formulaToUse.ToString();
				userTaxTable.Save();
			}
			
			return result;
		}
		
		/// <summary>
		/// Resolves a QuickBooks account key through GetAccountForKey. When no account is found it
		/// returns false and leaves accountID unchanged, so callers start it at 0 and store 0 for a
		/// missing account.
		/// </summary>
		private bool GetAccount(int acctNumber, ref int accountID)
		{
			bool gotAccount = false;
			
			Account account = this.GetAccountForKey(acctNumber);
			if ( account != null )
			{
				accountID = account.GLAccountNumber;
				gotAccount = true;
			}
			
			return gotAccount;
		}
		
		// would probably be more accurate to call it enoughRoomForField
		private bool EnoughFields(TypesOfFields fieldType, int fieldNum)
		{
			fieldNum = fieldNum + 1;
			bool enoughSpace = true;
			
			switch (fieldType)
			{
				case TypesOfFields.EE_Flds:
					if ( ER_FLR_NUM < fieldNum )		// Thats where the employer fields start
					{
						QuickBooksConversionLogFile.Instance.WarnFormat(LogFile.LogCategory.FileIO,
														ResourceManager.Instance.GetString("Conversion.QuickBooks.PayrollItem.TooManyEEFields.LogInfoText"));
						enoughSpace = false;
					}					
					break;
					
				case TypesOfFields.ER_Flds:
					if ( PAW_NUMBER_OF_PR_FIELDS < fieldNum )
					{
						QuickBooksConversionLogFile.Instance.WarnFormat(LogFile.LogCategory.FileIO,
														ResourceManager.Instance.GetString("Conversion.QuickBooks.PayrollItem.TooManyERFields.LogInfoText"));
						enoughSpace = false;
					}
					break;

				case TypesOfFields.HourlyFlds:
					break;

				case TypesOfFields.SalaryFlds:
					break;

				default:
					enoughSpace = false;
					break;
			}
			return enoughSpace;
		}
		
		/// <summary>
		/// For each slot 0 to 79 holding a row Key, marks slot 1 (Gross) in the slot's
		/// FieldsForGross and finds the row again by Key. It then writes the slot number into a
		/// fixed W2Boxes position chosen by item type and special item. For AdjustGross items it
		/// adds the slot into the tax fields it is pre-tax to. The KeyFlds parameter hides the
		/// static property of the same name.
		/// </summary>
		private bool UpdatePriors(DataSet payrollDataSet, DefaultPayrollFieldList field,
			int[] KeyFlds, PrimitiveOwnedArray<ushort> W2Boxes)
		{
			bool keyFound = false;

			// Start at 0 and go to the max number
			for(uint i = 0; i < PAW_NUMBER_OF_PR_FIELDS; ++i )
			{
				if ( KeyFlds[i] != 0 )
				{
					keyFound = true;
					if ( field[(int)i].Calculateable.ToString() != string.Empty )
						field[(int)i].FieldsForGross[1] = true;
					
					// The filter works because Key is numeric. When no row matches, the slot keeps
					// only the Gross mark.
					DataRow[] dataRows = payrollDataSet.Tables["PayrollItem"].Select("Key = " + KeyFlds[i].ToString());
					if ( dataRows.Length > 0 )
					{
						PayrollItemDataSet.PayrollItemRow payrollItemRow = (PayrollItemDataSet.PayrollItemRow)dataRows[0];

						// Default Form Placement
						switch (payrollItemRow.PaymentItemType)
						{
							case "Federal":
								switch (payrollItemRow.SpecialItem)
								{
								case "MedEmpl":
									W2Boxes[14] = (ushort)i;
									break;
								case "SSecEmpl":
									W2Boxes[10] = (ushort)i;
									break;
								case "FedTax":
									W2Boxes[8] = (ushort)i;
									break;
								case "FUTA":
									W2Boxes[34] = (ushort)i;
									break;
								}
								break;

							case "StateWH":
								W2Boxes[23] = (ushort)i;
								break;

							case "StateDisab":
								// Same AccountExpense test that ImportRecords used to pick an
								// employer or employee slot for this item.
								if (payrollItemRow.AccountExpense != 0)
									W2Boxes[36] = (ushort)i;
								else
									W2Boxes[40] = (ushort)i;
								break;

							case "StateUnemp":
								if (payrollItemRow.AccountExpense != 0)
									W2Boxes[35] = (ushort)i;
								else
									W2Boxes[41] = (ushort)i;
								break;
						}
						
						// Only items that adjust gross pay are added into tax bases.
						if ( payrollItemRow.AdjustGross == "T" )
							this.SetTax(payrollItemRow, i, field);

					}	// if ( dataRows.Length > 0 )
				}
			}
			
			return keyFound;
		}

		/// <summary>
		/// Maps each PriorTo flag set to "T" onto the CalculationName the Set helpers gave the
		/// matching tax field. Both Medicare flags map to "MEDICARE" because MedEmpl and MedComp
		/// both received that name. A tax with no field of that name receives nothing.
		/// </summary>
		private void SetTax(PayrollItemDataSet.PayrollItemRow row, uint fldIndex, DefaultPayrollFieldList field)
		{
			if ( row.PriorToFederalWH == "T")
				this.AddInForTaxes("FIT", fldIndex, field);
			
			if ( row.PriorToStateWH == "T" )
				this.AddInForTaxes("**SIT", fldIndex, field);
			
			if ( row.PriorToFUTA == "T" )
				this.AddInForTaxes("FUTA ER", fldIndex, field);
			
			if ( row.PriorToMedicareE == "T" )
				this.AddInForTaxes("MEDICARE", fldIndex, field);
			
			if ( row.PriorToMedicareC == "T" )
				this.AddInForTaxes("MEDICARE", fldIndex, field);
			
			if ( row.PriorToSocialSecurityE == "T" )
				this.AddInForTaxes("FICA EE", fldIndex, field);
			
			if ( row.PriorToSocialSecurityC == "T" )
				this.AddInForTaxes("FICA ER", fldIndex, field);
			
			if ( row.PriorToStateDisablity == "T" )
				this.AddInForTaxes("**SDI", fldIndex, field);
			
			if ( row.PriorToSUTA == "T" )
				this.AddInForTaxes("**SUI ER", fldIndex, field);
		}

		/// <summary>
		/// Marks field fldToTax in the FieldsForGross of every slot 1 to 80 whose CalculationName
		/// equals calcName. A tax that appears in several slots, such as two MEDICARE fields, gets
		/// the item in each.
		/// </summary>
		private void AddInForTaxes(string calcName, uint fldToTax, DefaultPayrollFieldList field)
		{
			for ( int i = 1; i <= PAW_NUMBER_OF_PR_FIELDS; ++i )
			{
				if ( calcName == field[i].CalculationName )
				{
					field[i].FieldsForGross[(int)fldToTax] = true;
				}
			}
		}
		#endregion
	}
}
