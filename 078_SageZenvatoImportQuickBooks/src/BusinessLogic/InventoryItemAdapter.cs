/*
 * Converts rows of an inventory-item dataset into PAW inventory items, sales tax authorities,
 * sales tax codes and bill-of-materials records, then registers the resulting key maps in the
 * shared dictionaries of ZenvatoEntityAdapter. ImportRecords first calls GenerateUniqueIDs, which
 * gives each kept row a unique ID of at most 20 characters, caches the rows in a static sorted
 * list and writes each ID back into the row's Name. It then dispatches each row by ItemType: part
 * types become InventoryItem objects saved together, TaxItem rows become saved authorities and
 * TaxGroup rows become saved codes. After that loop, lone authorities get their own code, the maps
 * are registered, and assembly rows become BOMHist and BOMItems lists, which needs the item map
 * already filled and saved. The static cache and old-name map persist across instances until
 * InitializeStaticValues runs again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;



using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;



namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
		public class InventoryItemAdapter : ZenvatoEntityAdapter
		{
				/// <summary>
				/// Next number passed to AddSuffix when an ID collides; it only grows, so a clash
				/// on "Bolt" uses 1 and a later clash on "Nut" uses 2.
				/// </summary>
				private int m_inventoryIDCount = 1;
				/// <summary>
				/// QB row Key to created item; SetInventoryLineInfo resolves assemblies and
				/// components through it, and it is registered under "InventoryItem" in
				/// EntityKeyMappings.
				/// </summary>
				private Dictionary<int,InventoryItem> m_qbItemKeyToPAWInventoryItemHash;
				/// <summary>
				/// QB row Key to tax code; may be the same dictionary object already held in
				/// EntityKeyMappings, so codes added here appear there too.
				/// </summary>
				private Dictionary<int,SalesTaxCode> m_qbItemKeyToPAWSalesTaxCodeHash;
				/// <summary>
				/// QB row Key to authority, filled by SetInventoryInfoForTaxItem and walked by
				/// CreateTaxCodeForTaxItemNeedGroup to give each authority a code.
				/// </summary>
				private Dictionary<int,SalesTaxAuthority> m_qbItemKeyToPAWTaxAuthorityHash;
				/// <summary>
				/// Static map from unique ID to row, compared ignoring case; filled only while
				/// empty, so it outlives one import until InitializeStaticValues replaces it.
				/// </summary>
				private static SortedList s_qbUniqueIDToQBItemRowSortedList;
				/// <summary>
				/// Static map from QB row Key to the trimmed name before cleaning, used to warn
				/// when the final item ID differs from it.
				/// </summary>
				private static Dictionary<int,string> s_qbItemKeyToOldItemID;

				/// <summary>
				/// PAW item ID to item, registered under "InventoryItem" in EntityKeyBalances.
				/// </summary>
				private Dictionary<string,InventoryItem> m_pawInvItemIDToPAWInvItemObjectHash;

				// ************************************************************
				/// <summary>
				/// Constructor
				/// </summary>
				public InventoryItemAdapter()
				{
						m_qbItemKeyToPAWInventoryItemHash = new Dictionary<int,InventoryItem>();
						m_pawInvItemIDToPAWInvItemObjectHash = new Dictionary<string, InventoryItem>();

						m_qbItemKeyToPAWTaxAuthorityHash = new Dictionary<int,SalesTaxAuthority>();
						// Reusing a code map registered earlier keeps all codes in one dictionary,
						// which ImportRecords later stores back under the same key.
						if (EntityKeyMappings.ContainsKey("SalesTaxCode"))
						{
								m_qbItemKeyToPAWSalesTaxCodeHash = (Dictionary<int,SalesTaxCode>) EntityKeyMappings["SalesTaxCode"];
						}
						else
						{
								m_qbItemKeyToPAWSalesTaxCodeHash = new Dictionary<int,SalesTaxCode>();
						}
				} //end InventoryItemAdapter()

				// ************************************************************
				/// <summary>
				/// Static constructor.
				/// <remarks>
				/// Initializes the static data members.
				/// </remarks>
				/// </summary>
				static InventoryItemAdapter()
				{
						// Static members are filled once per type load; InitializeStaticValues can
						// reset them later.
						InitializeStaticValues();
				} //end InventoryItemAdapter.InventoryItemAdapter()

				/// <summary>
				/// Name of area being converted for use in log file information
				/// </summary>
				public override string ProgressName
				{
						get
						{
								// Without "InventoryItems" selected, only tax rows are converted,
								// so the progress text names sales tax instead.
								if (QuickBooksConversionParameters.Instance.SelectedLists.Contains("InventoryItems"))
								{
										return ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryItem.ProgressText");
								}
								else
								{
										return ResourceManager.Instance.GetString("Conversion.QuickBooks.SalesTax.ProgressText");
								}
						}
				} //end ProgressName

				/// <summary>
				/// Enums containing a list of entities that this import
				/// relies on being imported previously.
				/// </summary>
				public override List<QuickBooksEntities> Dependencies
				{
						get
						{
								// Built lazily on first read and reused after that.
								if (m_dependencies == null)
								{
										m_dependencies = new List<QuickBooksEntities>();
										m_dependencies.Add(QuickBooksEntities.InventoryItem);
										m_dependencies.Add(QuickBooksEntities.SalesTax);
								}

								return m_dependencies;
						}
				}

				// ************************************************************
				/// <summary>
				///     Import Inventory Items 
				/// </summary>
				/// <param name="inventoryItemDataSet">
				///    dataset container holding the data needed to import the records
				/// </param>
				/// <param name="associatedData">
				///		The first table in this param area should be the sales taxes
				/// </param>
				public override void ImportRecords(DataSet inventoryItemDataSet, params DataTable[] associatedData)
				{
						InventoryItem inventoryItem;
						InventoryItemDataSet.InventoryItemDataTable inventoryItemData = ((InventoryItemDataSet) inventoryItemDataSet).InventoryItem;
						InventoryItemList inventoryItemList = new InventoryItemList();
						BOMHistList bomHistList = new BOMHistList();
						BOMItemsList bomItemsList = new BOMItemsList();


						int totalStep = inventoryItemData.Rows.Count;
						if (!QuickBooksConversionParameters.Instance.SelectedLists.Contains("InventoryItems"))
						{
								// Counts with the same filter GenerateUniqueIDs applies in this
								// mode, so the progress total matches the rows the loop will
								// visit.
								DataRow[] inventoryRows = inventoryItemData.Select("ItemType = 'TaxItem' or ItemType = 'TaxGroup'");
								if (inventoryRows == null)
								{
										totalStep = 0;
								}

								totalStep = inventoryRows.Length;

						}
						StartProgress(totalStep);

						//	Import
						//	------
						try
						{
								// Rows come back ordered by unique ID, ignoring case; a row
								// dropped by the filter never reaches the loop.
								SortedList sortedUniqueQBItems = GenerateUniqueIDs(inventoryItemData);

								// Writing the ID into Name must come before the main loop, because
								// SetInventoryInfoForOthers copies Name straight into the item ID
								// and the tax builders derive their IDs from it.
								foreach (string key in sortedUniqueQBItems.Keys)
								{
										((InventoryItemDataSet.InventoryItemRow) sortedUniqueQBItems[key]).Name = key;
								}

								bool correctConversion;
								string itemNameMappingMessage = ResourceManager.Instance.GetString("Conversion.QuickBooks.QuickBooksToZenvato.ItemIDModified.LogInfoText");

								// Loop thru all items.  Create PAW item, tax authority or tax code by the QB type.
								foreach (InventoryItemDataSet.InventoryItemRow row in sortedUniqueQBItems.Values)
								{
										// Stays true for supported types; unsupported ones clear
										// it so no rename warning is logged for them.
										correctConversion = true;
										try
										{
												// A fresh item is built for every row, but only part
												// types add it to the list.
												inventoryItem = new InventoryItem();
												inventoryItem.SkipPropertyLevelValidation = true;
												inventoryItem.LoadDefaults();

												switch (row.ItemType)
												{

														case "Service":
														case "InvtPart":
														case "NonInvtPart":
														case "OthCharge":
														case "InvtAssy":
																// Create PAW Item

																SetInventoryInfoForOthers(inventoryItem, row, associatedData);
																// Each part row is recorded in five maps; a second
																// Add with the same Key or item ID throws, and the
																// inner catch logs it and goes on to the next row.
																// Balances and counts start at zero per Key.
																inventoryItemList.Add(inventoryItem);
																m_qbItemKeyToPAWInventoryItemHash.Add(row.Key, inventoryItem);
																m_pawInvItemIDToPAWInvItemObjectHash.Add(inventoryItem.ID, inventoryItem);
																ZenvatoEntityAdapter.InventoryBalancesDictionary.Add(row.Key, decimal.Zero);
																ZenvatoEntityAdapter.InventoryCountDictionary.Add(row.Key, decimal.Zero);
																break;

														case "TaxItem":
																// Create PAW Sales Tax Authority
																SetInventoryInfoForTaxItem(row);
																break;

														case "TaxGroup":
																// Create PAW Sales Tax Code
																SetInventoryInfoForTaxGroup(row, inventoryItemDataSet.Tables[0]);
																break;
														case "Subtotal":
														case "Group":
														case "Discount":
														case "Payment":
														case "FixedAsset":
																//	no op
																correctConversion = false;
																// These types get no PAW record; only a warning
																// naming the row and its type is logged.
																QuickBooksConversionLogFile.Instance.WarnFormat(LogCategory.SetupData, ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryItem.UnsupportedItemType.LogInfoText"), row.Name, row.ItemType);
																break;
												} //end switch (row.ItemType)

												if (correctConversion)
												{
														// Since PAW does not support some characters, the item name may have been mapped.
														string itemName = string.Empty;
														// Warns when cleaning and the 20-character cut
														// changed the name, e.g. a 25-character name cut to
														// its first 20.
														if (s_qbItemKeyToOldItemID.TryGetValue(row.Key, out itemName) && itemName != inventoryItem.ID)
														{
																// The original item name can not match with the new data.
																QuickBooksConversionLogFile.Instance.WarnFormat(LogCategory.SetupData, 
																		string.Format(itemNameMappingMessage, itemName, inventoryItem.ID));
														}
												}
										}
										catch (Exception error)
										{
												// A failing row is logged at debug level and
												// skipped; the loop carries on.
												QuickBooksConversionLogFile.Instance.DebugFormat(LogCategory.SetupData, ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryItem.SingleInventoryItem.LogErrorText"), row.Name, error.Message);
										}

										// Progress moves once per row, including rows that failed
										// or were skipped.
										InProgress();
								} //end foreach (InventoryItemDataSet.InventoryItemRow row)

								//Save the Inventory Items
								if (inventoryItemList.Count > 0)
								{
										// All items are saved in one call before the BOM step,
										// which reads each item's RecordNumber.
										inventoryItemList.Save();
								}

								// Runs after the main loop so that every tax authority created
								// from a TaxItem also gets its own one-authority tax code; an
								// empty TaxGroup already has its code under the same Key.
								CreateTaxCodeForTaxItemNeedGroup(inventoryItemDataSet.Tables[0]);

								//After save the records, add into the EntityListHash and EntityKeyMapping
								ZenvatoEntityAdapter.EntityListHash.Add("InventoryItem", inventoryItemList);
								// Registering the maps lets later adapters find the created
								// records by QB row Key.
								ZenvatoEntityAdapter.EntityKeyMappings.Add("InventoryItem", m_qbItemKeyToPAWInventoryItemHash);
								ZenvatoEntityAdapter.EntityKeyBalances.Add("InventoryItem", m_pawInvItemIDToPAWInvItemObjectHash);

								//Add the TaxAuthority and TaxCode into EntityKeyMappings
								ZenvatoEntityAdapter.EntityKeyMappings.Add("SalesTaxAuthority", m_qbItemKeyToPAWTaxAuthorityHash);
								// The indexer adds or replaces, since the constructor may have
								// taken this map from the same entry.
								ZenvatoEntityAdapter.EntityKeyMappings["SalesTaxCode"] = m_qbItemKeyToPAWSalesTaxCodeHash;

								foreach (InventoryItemDataSet.InventoryItemRow row in sortedUniqueQBItems.Values)
								{
										// Only assemblies with components; those with none were
										// already set to the Inventory class by
										// SetInventoryInfoForOthers.
										if ((row.ItemType == "InvtAssy") && (row.GroupCount != 0))
										{
												SetInventoryLineInfo(row, ref bomItemsList, ref bomHistList);
										}
								}

								foreach (BOMHist bomHist in bomHistList)
								{
										// Strings are cut to field limits before the list is
										// saved.
										TruncateStringProperties(bomHist);
								}

								// The BOM header list is saved before the component list.
								bomHistList.Save();

								foreach (BOMItems bomItems in bomItemsList)
								{
										TruncateStringProperties(bomItems);
								}

								bomItemsList.Save();
						}
						catch (Exception error)
						{
								// Any failure outside a single row ends the remaining steps,
								// including registration and BOM saving; CompleteProgress still
								// runs afterwards.
								QuickBooksConversionLogFile.Instance.DebugFormat(LogCategory.SetupData, ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryItem.AllInventoryItems.LogErrorText"), error.Message);
						}

						CompleteProgress();
				}

				/// <summary>
				/// Must run before another conversion; otherwise GenerateUniqueIDs returns rows
				/// cached from the earlier table.
				/// </summary>
				public static void InitializeStaticValues()
				{
						s_qbUniqueIDToQBItemRowSortedList = new SortedList(StringComparer.OrdinalIgnoreCase);
						s_qbItemKeyToOldItemID = new Dictionary<int,string>();
				}

				//*********************************************************
				/// <summary>
				///  This function will put the inventory item records into a sorted list.
				///  While doing this, it will generate unique ids for the inventory items.
				/// </summary>
				/// <param name="inventoryItemData">Input data table</param>
				/// <returns>A sorted list of inventory item records indexed by the name of each inventory item.
				///  The name of each inventory item is the same as the unique id</returns>
				public SortedList GenerateUniqueIDs(DataTable inventoryItemData)
				{
						// Builds the list only when the cache is empty; otherwise the argument is
						// ignored and the cached rows are returned.
						if (s_qbUniqueIDToQBItemRowSortedList.Keys.Count <= 0)
						{
								string inventoryItemId;
								foreach (InventoryItemDataSet.InventoryItemRow row in inventoryItemData.Rows)
								{
										
										if (QuickBooksConversionParameters.Instance.SelectedLists.Contains("InventoryItems") || row.ItemType == "TaxItem" || row.ItemType == "TaxGroup")
										{
												// Dictionary.Add throws if two rows share a Key.
												s_qbItemKeyToOldItemID.Add(row.Key, row.Name.Trim());
												// Cleans the name, trims, keeps the first 20
												// characters and trims again, so trailing spaces
												// left by the cut are removed.
												inventoryItemId = (StringUtilities.Head(RemoveInvalidCharacter(row.Name).Trim(), 20)).Trim();
												if (inventoryItemId.Equals(String.Empty))
												{
														// An empty result falls back to this text, and the
														// loop condition below always numbers it, so even
														// the first such row gets a suffix.
														inventoryItemId = "QBConverted";
												}
												string uniqueInventoryId = inventoryItemId;
												// Repeats until free: two rows named "Bolt" leave
												// the first as "Bolt" and give the second a suffixed
												// ID using the counter, capped at 20 characters;
												// "bolt" and "Bolt" also collide because the list
												// ignores case.
												while (s_qbUniqueIDToQBItemRowSortedList.ContainsKey(uniqueInventoryId) || uniqueInventoryId.Equals("QBConverted"))
												{
														uniqueInventoryId = StringUtilities.AddSuffix(uniqueInventoryId, "-", m_inventoryIDCount, 20);
														m_inventoryIDCount += 1;
												}

												s_qbUniqueIDToQBItemRowSortedList.Add(uniqueInventoryId, row);
										}
								}
						}

						return s_qbUniqueIDToQBItemRowSortedList;
				} // end GenerateUniqueIDs()

				/// <summary>
				///    Set inventory informnation for type TaxItem
				/// </summary>
				/// <param name="currentRow"></param>
				private void SetInventoryInfoForTaxItem(InventoryItemDataSet.InventoryItemRow currentRow)
				{
						// Builds and saves one authority whose ID is the cleaned name with "-" and
						// the row Key as suffix, capped at 8 characters; the code builders rebuild
						// this same ID to link to it.
						SalesTaxAuthority taxAuthority = new SalesTaxAuthority();
						taxAuthority.SkipPropertyLevelValidation = true;
						taxAuthority.LoadDefaults();
        
						string itemIDValue = RemoveInvalidCharacter(currentRow.Name);
						taxAuthority.ID = StringUtilities.AddSuffix(itemIDValue, "-", currentRow.Key, 8);
						// Description is trimmed and cut to 30 characters.
						taxAuthority.Description = StringUtilities.Head(currentRow.Description.Trim(), 30).Trim();
						if (currentRow.UnitPrice != string.Empty)
						{
								// A percent sign is dropped before parsing, so "7.5%" becomes 7.5;
								// text that cannot be parsed throws, and the row catch in
								// ImportRecords logs it.
								taxAuthority.Rate.Rate1 = Convert.ToDecimal(currentRow.UnitPrice.Replace("%", string.Empty));
						}
						taxAuthority.Rate.Rate2 = decimal.Zero;
						taxAuthority.Rate.UsesFormula = false;
						taxAuthority.Rate.RateChangeAt = decimal.Zero;
						taxAuthority.Rate.TaxBasis = SalesTaxBasisType.SubTotal;
						// A vendor key of zero means none; an unknown key leaves VendorID at its
						// default.
						if (currentRow.VendorTax != 0)
						{
								//	VendorId can be null, explicitly set it
								Vendor item = GetVendorForKey(currentRow.VendorTax);
								if (item != null)
								{
										taxAuthority.VendorID = item.ID;
								}
						}

						//Get GL Account Information
						if (currentRow.AccountIncome != 0)
						{
								Account account = GetAccountForKey(currentRow.AccountIncome);
								if (account != null)
								{
										taxAuthority.GLAccountID = account.ID;
								}
						}

						TruncateStringProperties(taxAuthority);
						taxAuthority.TransactionAuditDescription = "Sales Tax Authority: " + taxAuthority.ID;
						// Saved at once, unlike part items, which wait for the list save.
						taxAuthority.Save();

						m_qbItemKeyToPAWTaxAuthorityHash.Add(currentRow.Key, taxAuthority);
						// Only the first authority per description is registered in the shared
						// description dictionary.
						if (!SalesTaxAuthorityDescriptionDictionary.ContainsKey(taxAuthority.Description))
						{
								SalesTaxAuthorityDescriptionDictionary.Add(taxAuthority.Description, taxAuthority);
						}

				}

				/// <summary>
				///  This function will set inventory information for type TaxGroup
				/// </summary>
				/// <param name="currentRow"></param>
				private void SetInventoryInfoForTaxGroup(InventoryItemDataSet.InventoryItemRow currentRow, DataTable inventoryItemTable)
				{
						// Builds and saves one code whose linked authority IDs are rebuilt from
						// the member rows with the same formula SetInventoryInfoForTaxItem uses.
						SalesTaxCode taxCode = new SalesTaxCode();
						taxCode.SkipPropertyLevelValidation = true;
						taxCode.LoadDefaults();
        
						string itemIDValue = RemoveInvalidCharacter(currentRow.Name);
						taxCode.ID = StringUtilities.AddSuffix(itemIDValue, "-", currentRow.Key, 8);
						taxCode.Description = StringUtilities.Head(currentRow.Description.Trim(), 30).Trim();

						int totalLength;

						// At most five members are linked; a group of seven links only its first
						// five.
						if (currentRow.GroupCount > 5)
						{
								totalLength = 5;
						}
						else
						{
								totalLength = currentRow.GroupCount;
						}

						//Save the Tax Authority ID
						for (int i = 0; i < totalLength; i++)
						{
								// ArrayPartItems holds member Keys as text; a member with no
								// matching row leaves its slot unset.
								string taxAuthorityValue = currentRow.ArrayPartItems[i];
								DataRow[] rows = inventoryItemTable.Select("Key = " + taxAuthorityValue);
								if (rows.Length != 0)
								{
										InventoryItemDataSet.InventoryItemRow rowValue = (InventoryItemDataSet.InventoryItemRow) rows[0];
										string saleTaxName = RemoveInvalidCharacter(rowValue.Name);
										// Rebuilt from the member row's rewritten Name, so it
										// equals the ID its authority got in
										// SetInventoryInfoForTaxItem.
										taxCode.SalesTaxAuthorities[i] = StringUtilities.AddSuffix(saleTaxName, "-", rowValue.Key, 8);
								}
						} //end for i

						// An empty group becomes its own authority, stored under the group's Key;
						// since the code is then stored under that Key too,
						// CreateTaxCodeForTaxItemNeedGroup skips it.
						if (totalLength == 0)
						{
								//	Fill one into it
								this.SetInventoryInfoForTaxItem(currentRow);
								string saleTaxName = RemoveInvalidCharacter(currentRow.Name);
								taxCode.SalesTaxAuthorities[0] = StringUtilities.AddSuffix(saleTaxName, "-", currentRow.Key, 8);
						}

						TruncateStringProperties(taxCode);
						taxCode.TransactionAuditDescription = "Sales Tax Code: " + taxCode.ID;
						taxCode.Save();

						// Throws if the Key is already present, for example in a map taken from an
						// earlier registration.
						m_qbItemKeyToPAWSalesTaxCodeHash.Add(currentRow.Key,  taxCode);
				}

				/// <summary>
				/// This function will loop the m_qbItemKeyToPAWTaxAuthorityHash dictionary,
				/// find the corresponding record in the qb data,
				/// and save a sales tax code for each tax authority.
				/// </summary>
				private void CreateTaxCodeForTaxItemNeedGroup(DataTable inventoryItemTable)
				{
						// Run after the main loop, so every authority from a TaxItem row is in the
						// map.
						foreach (KeyValuePair<int, SalesTaxAuthority> pairValue in m_qbItemKeyToPAWTaxAuthorityHash)
						{
								DataRow[] rows = inventoryItemTable.Select("Key = " + pairValue.Key.ToString());
								// Keys that already have a code, such as empty TaxGroup rows, are
								// skipped.
								if (rows.Length >= 1 && !m_qbItemKeyToPAWSalesTaxCodeHash.ContainsKey(pairValue.Key))
								{
										InventoryItemDataSet.InventoryItemRow currentRow = (InventoryItemDataSet.InventoryItemRow) rows[0];
										SalesTaxCode taxCode = new SalesTaxCode();
										taxCode.SkipPropertyLevelValidation = true;

										string itemIDValue = RemoveInvalidCharacter(currentRow.Name.Trim());
										// Same ID formula as the authority, so the code and its
										// one authority share an ID.
										taxCode.ID = StringUtilities.AddSuffix(itemIDValue, "-", currentRow.Key, 8);
										taxCode.Description = StringUtilities.Head(currentRow.Description.Trim(), 30).Trim();

										string saleTaxName = RemoveInvalidCharacter(currentRow.Name);
										// The code links only its own authority, in the first
										// slot.
										taxCode.SalesTaxAuthorities[0] = StringUtilities.AddSuffix(saleTaxName, "-", currentRow.Key, 8);

										TruncateStringProperties(taxCode);
										taxCode.TransactionAuditDescription = "Sales Tax Code: " + taxCode.ID;
										taxCode.Save();

										m_qbItemKeyToPAWSalesTaxCodeHash.Add(currentRow.Key,  taxCode);

								} //end if (rows.Length >= 1)
						}
				} //end CreateTaxCodeForTaxItemNeedGroup

				//*********************************************************
				/// <summary>
				/// 
				///   This function will set the PAW item values for types Service, Inventory Part,
				///   Non-Inventory Part, Other Charge and Assembly
				/// </summary>
				/// <param name="inventoryItem">The inventory item adapter to set values into</param>
				/// <param name="currentRow">The data source of the item</param>
				/// <param name="associatedData"></param>
				private void SetInventoryInfoForOthers(InventoryItem inventoryItem, InventoryItemDataSet.InventoryItemRow currentRow, DataTable[] associatedData)
				{
						// Name already holds the unique ID of at most 20 characters set in
						// ImportRecords.
						inventoryItem.ID = currentRow.Name;

						string description;

						// Maps the QB type to an item class; Service gets zero labor cost, the
						// other types take EnteredCost.
						switch (currentRow.ItemType)
						{
								case "Service":
										inventoryItem.Class = InventoryItemType.Service;
										inventoryItem.LaborCost = decimal.Zero;
										break;

								case "InvtPart":
										inventoryItem.Class = InventoryItemType.Inventory;
										inventoryItem.LaborCost = currentRow.EnteredCost;
										break;

								case "OthCharge":
								case "NonInvtPart":
										inventoryItem.Class = InventoryItemType.NonStock;
										inventoryItem.LaborCost = currentRow.EnteredCost;
										break;

								case "InvtAssy":
										inventoryItem.Class = InventoryItemType.AssemblyAndBills;
										inventoryItem.LaborCost = currentRow.EnteredCost;
										// An assembly with no components is kept as a plain
										// Inventory item.
										if (currentRow.GroupCount == 0)
										{
												inventoryItem.Class = InventoryItemType.Inventory;
										}
										break;
						}

						if (currentRow.UnitPrice != string.Empty)
						{
								// Only the first price level is set; a percent sign is dropped
								// before parsing.
								inventoryItem.PriceLevels[0].UnitPrice = Convert.ToDecimal(currentRow.UnitPrice.Replace("%", string.Empty));
						}

						// Each account value is the account's GLAccountNumber, or 0 when the key
						// is 0 or unknown.
						inventoryItem.SaleAcctRecordNumber = GetAccountFieldsValues(currentRow.AccountIncome);
						inventoryItem.COGSAcctRecordNumber = GetAccountFieldsValues(currentRow.AccountCOGS);
						// With a COGS account but no asset account, the inventory account falls
						// back to COGS; otherwise the asset account is used, giving 0 when it is
						// missing.
						if ((currentRow.AccountCOGS != 0) && (currentRow.AccountAsset == 0))
						{
								inventoryItem.InvAcctRecordNumber = GetAccountFieldsValues(currentRow.AccountCOGS);
						}
						else
						{
								inventoryItem.InvAcctRecordNumber = GetAccountFieldsValues(currentRow.AccountAsset);
						}

						// "T" maps to 0 and anything else to 1; a linked sales tax row below
						// overrides this.
						if (currentRow.Taxable == "T")
						{
								inventoryItem.TaxFlag =  0;
						}
						else
						{
								inventoryItem.TaxFlag =  1;
						}

						if (currentRow.SalesTax != 0)
						{
								// Assumes associatedData[0] is the sales tax table; with no tables
								// passed the index throws and the row is logged and skipped.
								DataRow[] rows = associatedData[0].Select("Key = " + currentRow.SalesTax.ToString());
								if (rows.Length != 0)
								{
										SalesTaxDataSet.SalesTaxRow rowValue = (SalesTaxDataSet.SalesTaxRow) rows[0];
										if ( rowValue.Taxable == "T" )
										{
												inventoryItem.TaxFlag = 0;
										}
										else
										{
												inventoryItem.TaxFlag = 1;
										}
								}
						}  

						description = currentRow.Description.Trim();
						// Carriage returns are stripped; line feeds stay.
						description =  (description.IndexOf("\r") == -1) ? description :description.Replace("\r",string.Empty);
						// The same text feeds a 30-character Description and a 160-character
						// SalesDescription.
						inventoryItem.Description = StringUtilities.Head(description, 30).Trim();
						inventoryItem.SalesDescription = StringUtilities.Head(description, 160).Trim();

						description = currentRow.PurchaseDescription.Trim();
						description =  (description.IndexOf("\r") == -1) ? description :description.Replace("\r",string.Empty);
						inventoryItem.PurchaseDescription = StringUtilities.Head(description, 160).Trim();
        
						inventoryItem.Description = inventoryItem.Description.Trim();
						inventoryItem.SalesDescription = inventoryItem.SalesDescription.Trim();
						inventoryItem.PurchaseDescription = inventoryItem.PurchaseDescription.Trim();

						inventoryItem.PrintComponents = false;

						// Inactive only when the flag is exactly "T".
						inventoryItem.IsInactive = currentRow.InActive == "T";

						if (currentRow.ItemType == "InvtAssy")
						{
								// Assemblies take their build point as the reorder point.
								inventoryItem.ReorderPoint =  currentRow.BuildPoint;
						}
						else
						{
								inventoryItem.ReorderPoint =  currentRow.ReorderPoint;
						}

						if (currentRow.Vendor != 0)
						{
								this.SetVendorInformation(inventoryItem, currentRow);
						}

						inventoryItem.PartNumber = string.Empty;
						// Columns CustomField1 to CustomField5 fill slots 0 to 4, each cut to 40
						// characters.
						for (int i = 1; i <= 5; i++)
						{
								string customFieldIndex = "CustomField" + i.ToString();
								inventoryItem.CustomField[i - 1] = StringUtilities.Head(currentRow[customFieldIndex].ToString().Trim(),40).Trim();
						}

						// Stocking unit is fixed to "EACH"; the cost method comes from the
						// conversion parameters.
						inventoryItem.StockingUM = "EACH";
						inventoryItem.CostMethod = QuickBooksConversionParameters.Instance.CostingMethod;

						TruncateStringProperties(inventoryItem);
						inventoryItem.TransactionAuditDescription = "Sales Tax Authority: " + inventoryItem.ID;
				} //end SetInventoryInfoForOthers

				private void SetVendorInformation(InventoryItem inventoryItem, InventoryItemDataSet.InventoryItemRow currentRow)
				{
						// The item stores the vendor's RecordNumber, while
						// SetInventoryInfoForTaxItem stores the vendor's ID.
						Vendor vendorValue = GetVendorForKey(currentRow.Vendor);
						if (vendorValue != null)
						{
								inventoryItem.VendorRecordNumber = vendorValue.RecordNumber;
						}
				} //end SetVendorInformation

				private int GetAccountFieldsValues(int accountValue)
				{
						// Stays 0 when the key is 0 or no account matches.
						int accountRecordNumber = 0;
						if (accountValue != 0)
						{
								Account account = GetAccountForKey(accountValue);
								if (account != null)
								{
										accountRecordNumber = account.GLAccountNumber;
								}
						}

						return accountRecordNumber;
				} //end GetAccountFieldsValues

				// ************************************************************
				/// <summary>
				/// 
				///    In QuickBooks, Assembly Item is like Kit Item in Zenvato.
				///    In this function, we will set value for type Assembly, among
				///    the function "SetInventoryInfoForOthers", we already set the
				///    value for most of the fields. In this function, we will set
				///    detailed BOM Item's information.
				/// </summary>
				/// <param name="currentRow"> the data row will put into BOMItem</param>
				private void SetInventoryLineInfo(InventoryItemDataSet.InventoryItemRow currentRow, ref BOMItemsList bomItemsList, ref BOMHistList bomHistList)
				{
						// Builds one BOMHist per assembly and one BOMItems per component found in
						// the item map, adding them to the caller's lists.
						BOMHist bomHistInformation = new BOMHist();
						bomHistInformation.SkipPropertyLevelValidation = true;

						BOMItems bomItemsInformation;

						InventoryItem assemblyInvItem;
						// An assembly whose row failed or was skipped has no item, so it gets no
						// BOM.
						m_qbItemKeyToPAWInventoryItemHash.TryGetValue(currentRow.Key, out assemblyInvItem);
						if (assemblyInvItem == null)
						{
								return;
						}

						bomHistInformation.AssemblyRecordNo = assemblyInvItem.RecordNumber;
						// Starts at the full count and drops by one for each component not found.
						bomHistInformation.NoComponents =  (uint)currentRow.GroupCount;

						// A separate index packs found components: with three parts and the second
						// missing, the found ones get numbers 0 and 1 and NoComponents ends at 2.
						int indexValue = 0;
						for (int i = 0; i < currentRow.GroupCount; i++)
						{
								// Text that is not a number throws, and the outer catch in
								// ImportRecords ends the remaining steps.
								int qbItemKey = System.Convert.ToInt32(currentRow.ArrayPartItems[i]);
								InventoryItem componentItem;
								m_qbItemKeyToPAWInventoryItemHash.TryGetValue(qbItemKey, out componentItem);

								if (componentItem != null)
								{
										//Add information for BOMItems
										bomItemsInformation = new BOMItems();
										bomItemsInformation.SkipPropertyLevelValidation = true;

										bomItemsInformation.AssemblyRecordNo = (uint)assemblyInvItem.RecordNumber;
										bomItemsInformation.ComponentNumber =  (uint) indexValue;
										bomItemsInformation.ComponentRecordNo = (uint)componentItem.RecordNumber;
										bomHistInformation.Components[indexValue].RecordNumber = (uint) componentItem.RecordNumber;

										// An empty quantity leaves the default on both records.
										if (currentRow.ArrayPartQty[i] != string.Empty)
										{
												bomItemsInformation.QtyRequired = Convert.ToDecimal(currentRow.ArrayPartQty[i]);
												bomHistInformation.Components[indexValue].QtyNeeded =  bomItemsInformation.QtyRequired;
										}

										assemblyInvItem.PrintComponents = false;
        
										bomItemsList.Add(bomItemsInformation);
										indexValue++;
								}
								else
								{
										bomHistInformation.NoComponents--;
								}
						} //end for i

						// NoComponents is unsigned, so with every component missing it reaches 0
						// and no BOMHist is added.
						if (bomHistInformation.NoComponents > 0)
						{
								bomHistList.Add(bomHistInformation);
						}
						else
						{
								//	Save the  KIT because not found the components
								InventoryItem currentItem = new InventoryItem();
								currentItem.SkipPropertyLevelValidation = true;
								try
								{
										currentItem.Load(assemblyInvItem.Guid);
										currentItem.Class = InventoryItemType.Inventory;

										TruncateStringProperties(currentItem);
										currentItem.TransactionAuditDescription = "Sales Tax Authority: " + assemblyInvItem.ID;
										currentItem.Save();
								}
								catch (RecordNotFoundException)
								{									
								}
								
						}
				} //end SetInventoryLineInfo
		}
}
