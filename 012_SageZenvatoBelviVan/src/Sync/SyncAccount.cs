/*
 * Reconciles ledger accounts between the locally loaded Sage 50 account list and the remote
 * "ledger_accounts" resource. MapAndUploadProcess drives the run: it calls
 * RemoveMatchedAccountsFromDatabase, downloads remote key info and parses each name into a
 * description and a number, then updates remote accounts that do not match and updates or creates
 * remote accounts for Sage 50 accounts that do not match, and finally downloads again to write the
 * matches. Uploads are serialized with a contract resolver picked by ledger account type. The Sage
 * 50 dictionary is loaded once per instance and shared by every step. A failure on one account is
 * logged, and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.BelviVan.Sync;

public class SyncAccount : SyncBase
{
	private const char LEFT_PARENTHESIS = '(';

	private const char RIGHT_PARENTHESIS = ')';

	private Dictionary<string, Account> m_accountList;

	/// <summary>
	/// On first read, loads all accounts through AccountList.LoadAll and caches them by ID, so the
	/// three reads in MapAndUploadProcess share one load; a duplicate ID makes Add throw
	/// ArgumentException.
	/// </summary>
	public Dictionary<string, Account> ListOfSage50Accounts
	{
		get
		{
			if (m_accountList == null)
			{
				AccountList accountList = new AccountList();
				accountList.LoadAll();
				m_accountList = new Dictionary<string, Account>();
				foreach (Account item in accountList)
				{
					m_accountList.Add(item.ID, item);
				}
			}
			return m_accountList;
		}
	}

	protected override string ResourceName => "ledger_accounts";

	protected override string EntityName => "ledger_account";

	public SyncAccount(BelviVanOAuth oauth)
	{
		base.OAuth = oauth;
	}

	/// <summary>
	/// Results are keyed by NumberAsString, so a repeated account number makes Add throw; a name
	/// with no '(' makes Substring throw because IndexOf returns -1, and non-numeric text between
	/// the parentheses makes int.Parse throw.
	/// </summary>
	public Dictionary<string, BelviVanAccount> GetBelviVanAccountList(List<BelviVanKeyInfo> keyInfoList)
	{
		Dictionary<string, BelviVanAccount> dictionary = new Dictionary<string, BelviVanAccount>();
		foreach (BelviVanKeyInfo keyInfo in keyInfoList)
		{
			BelviVanAccount belviVanAccount = new BelviVanAccount();
			belviVanAccount.AccountGuid = keyInfo.GUID;
			// With two or more '(' the number comes from the second pair: "Sales (UK) (4000)"
			// gives secondOpen 11 and secondClose 16, so the number is "4000" and the description
			// is "Sales (UK)"; any pair after the second is ignored.
			if (keyInfo.Name.Count((char x) => x == '(') > 1)
			{
				int firstOpen = keyInfo.Name.IndexOf('(');
				int secondOpen = keyInfo.Name.IndexOf('(', firstOpen + 1);
				int firstClose = keyInfo.Name.IndexOf(')');
				int secondClose = keyInfo.Name.IndexOf(')', firstClose + 1);
				belviVanAccount.AccountDescription = keyInfo.Name.Substring(0, secondOpen).Trim();
				belviVanAccount.AccountNumber = int.Parse(keyInfo.Name.Substring(secondOpen + 1, secondClose - (secondOpen + 1)).Trim());
			}
			else
			{
				// Single-pair form: "Bank (1200)" has '(' at 5 and ')' at 10, which gives the
				// description "Bank" and the number 1200.
				belviVanAccount.AccountDescription = keyInfo.Name.Substring(0, keyInfo.Name.IndexOf('(')).Trim();
				belviVanAccount.AccountNumber = int.Parse(keyInfo.Name.Substring(keyInfo.Name.IndexOf('(') + 1, keyInfo.Name.IndexOf(')') - (keyInfo.Name.IndexOf('(') + 1)).Trim());
			}
			dictionary.Add(belviVanAccount.NumberAsString, belviVanAccount);
		}
		return dictionary;
	}

	/// <summary>
	/// Each account is downloaded again by GUID, so the update starts from the current remote JSON,
	/// and it is sent back only when UpdateAccount returns true; an exception is logged, and the
	/// next account is processed.
	/// </summary>
	public void UpdateNonMatchingBelviVanAccounts(ICollection<BelviVanAccount> nonMatchingBelviVanAccountsList)
	{
		foreach (BelviVanAccount nonMatchingBelviVanAccounts in nonMatchingBelviVanAccountsList)
		{
			try
			{
				BelviVanAccount belviVanAccount = JsonConvert.DeserializeObject<BelviVanAccount>(DownloadRawByKey(nonMatchingBelviVanAccounts.AccountGuid));
				if (belviVanAccount.UpdateAccount())
				{
					UpdateBelviVanAccount(belviVanAccount);
				}
			}
			catch (Exception ex)
			{
				ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.User, "BelviVan.SyncAccount.UpdateBelviVanAccountError: \n{0}", ex.ToString());
			}
		}
	}

	public void CreateNonMatchingSage50Accounts(ICollection<Account> nonMatchingSage50AccountsList, Dictionary<string, BelviVanAccount> belviVanAccountList)
	{
		foreach (Account nonMatchingSage50Accounts in nonMatchingSage50AccountsList)
		{
			try
			{
				bool flag = false;
				// A Sage 50 ID that matches a remote number key means the account already exists
				// remotely, so it is updated instead of created.
				if (belviVanAccountList.ContainsKey(nonMatchingSage50Accounts.ID))
				{
					UpdateNonMatchingSage50Account(belviVanAccountList[nonMatchingSage50Accounts.ID], nonMatchingSage50Accounts);
					flag = true;
				}
				if (flag)
				{
					continue;
				}
				BelviVanAccount belviVanAccount = BelviVanAccount.CreateAccount(nonMatchingSage50Accounts);
				// When CreateAccount returns null, nothing is uploaded for this account.
				if (belviVanAccount != null)
				{
					// Types other than BANK, DIRECT_EXPENSES, SALES and OTHER_INCOME are uploaded
					// with an empty payload.
					string jsonPayload = string.Empty;
					if (belviVanAccount.LedgerAccountTypeId == "BANK")
					{
						jsonPayload = JsonConvert.SerializeObject(belviVanAccount, new JsonSerializerSettings
						{
							ContractResolver = BankAccountContractResolver.Instance
						});
					}
					else if (belviVanAccount.LedgerAccountTypeId == "DIRECT_EXPENSES")
					{
						jsonPayload = JsonConvert.SerializeObject(belviVanAccount, new JsonSerializerSettings
						{
							ContractResolver = DirectExpensesAccountContractResolver.Instance
						});
					}
					else if (belviVanAccount.LedgerAccountTypeId == "SALES" || belviVanAccount.LedgerAccountTypeId == "OTHER_INCOME")
					{
						jsonPayload = JsonConvert.SerializeObject(belviVanAccount, new JsonSerializerSettings
						{
							ContractResolver = SalesAccountContractResolver.Instance
						});
					}
					UploadRawNewEntity(jsonPayload, "");
				}
			}
			catch (Exception ex)
			{
				ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.User, "BelviVan.SyncAccount.CreateBelviVanAccountError: \n{0}", ex.ToString());
			}
		}
	}

	/// <summary>
	/// The contract resolver is picked from LedgerAccountTypeId; any type other than BANK,
	/// DIRECT_EXPENSES, SALES or OTHER_INCOME sends an empty payload to UpdateByGuid.
	/// </summary>
	protected void UpdateBelviVanAccount(BelviVanAccount s1Acct)
	{
		string jsonPayload = string.Empty;
		if (s1Acct.LedgerAccountTypeId == "BANK")
		{
			jsonPayload = JsonConvert.SerializeObject(s1Acct, new JsonSerializerSettings
			{
				ContractResolver = BankAccountContractResolver.Instance
			});
		}
		else if (s1Acct.LedgerAccountTypeId == "DIRECT_EXPENSES")
		{
			jsonPayload = JsonConvert.SerializeObject(s1Acct, new JsonSerializerSettings
			{
				ContractResolver = DirectExpensesAccountContractResolver.Instance
			});
		}
		else if (s1Acct.LedgerAccountTypeId == "SALES" || s1Acct.LedgerAccountTypeId == "OTHER_INCOME")
		{
			jsonPayload = JsonConvert.SerializeObject(s1Acct, new JsonSerializerSettings
			{
				ContractResolver = SalesAccountContractResolver.Instance
			});
		}
		UpdateByGuid(s1Acct.AccountGuid, jsonPayload, "");
	}

	public void MapAndUploadProcess()
	{
		BelviVanAccount.RemoveMatchedAccountsFromDatabase();
		List<BelviVanKeyInfo> keyInfoList = DownloadAllList();
		Dictionary<string, BelviVanAccount> belviVanAccountList = GetBelviVanAccountList(keyInfoList);
		ICollection<BelviVanAccount> nonMatchingBelviVanAccountsList = BelviVanAccount.GetNonMatchingBelviVanAccountsList(belviVanAccountList, ListOfSage50Accounts.Values);
		// Updates and creations run between StartTrackingAsyncReqs and FinishTrackingAsyncReqs.
		StartTrackingAsyncReqs();
		UpdateNonMatchingBelviVanAccounts(nonMatchingBelviVanAccountsList);
		ICollection<Account> nonMatchingSage50AccountsList = BelviVanAccount.GetNonMatchingSage50AccountsList(belviVanAccountList.Values, ListOfSage50Accounts);
		CreateNonMatchingSage50Accounts(nonMatchingSage50AccountsList, belviVanAccountList);
		FinishTrackingAsyncReqs();
		// The remote list is downloaded again, so accounts created above are part of the matches
		// written to the database.
		keyInfoList = DownloadAllList();
		belviVanAccountList = GetBelviVanAccountList(keyInfoList);
		BelviVanAccount.WriteMatchedAccountsToDatabase(BelviVanAccount.GetMatchedAccountList(belviVanAccountList.Values, ListOfSage50Accounts));
	}

	/// <summary>
	/// Compares the freshly downloaded remote account with the given Sage 50 account; exceptions go
	/// up to the per-account catch in CreateNonMatchingSage50Accounts.
	/// </summary>
	private void UpdateNonMatchingSage50Account(BelviVanAccount s1Acct, Account s50Acct)
	{
		BelviVanAccount belviVanAccount = JsonConvert.DeserializeObject<BelviVanAccount>(DownloadRawByKey(s1Acct.AccountGuid));
		if (belviVanAccount.UpdateAccount(s50Acct))
		{
			UpdateBelviVanAccount(belviVanAccount);
		}
	}

	/// <summary>
	/// Leaves the list request unchanged, so no date filter is added.
	/// </summary>
	protected override void AddListDateFilters(BelviVanRequest belviVanRequest)
	{
	}

	/// <summary>
	/// Every call throws; accounts are handled through MapAndUploadProcess.
	/// </summary>
	protected override void ProcessDownloadedEntity(Guid entityID, string entityJson)
	{
		throw new NotImplementedException("SyncAccount.ProcessDownloadedEntity not allowed!");
	}
}
