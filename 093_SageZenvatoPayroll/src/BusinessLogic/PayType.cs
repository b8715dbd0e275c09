/*
 * Wraps one slot of a pay-field array in the shared PRDefaults.Instance singleton; each subclass
 * picks the array through GetPayField and CreatePayType. Name and Account read and write that slot
 * directly, so edits land in shared state at once and set Modified only when a value actually
 * changes. GLAccount converts between a GL account ID string and the numeric Account, parking an
 * ID that can't be found in m_glNewAccount with Account set to -1 until a later read resolves it.
 * Validate runs the name and account checks in order, raising an event for the one that fails, and
 * the save methods write the whole PRDefaults instance.
 */
using System;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// This class stands in for the equivalent ACS.PRDefaults PayTypeFields. A subclass will
	/// exist for each of the concrete list types that exist in PRDefaults - Hourly, Salary, etc.
	/// </summary>
	public abstract class PayType : IPayrollSetupWizard
	{
		/// <summary>
		/// Stores only the slot index; Name and Account are fetched from PRDefaults on every
		/// access.
		/// </summary>
		public PayType(int index)
		{
			this.Index = index;
			this.m_glNewAccount = string.Empty;
		}

		public PayType(string payTypeName)
		{
			// Reuses the slot already holding this name (case-insensitive), else the first blank
			// slot; if every slot is named, the index is -1 and setting Index throws.
			int ix = this.FindNamedOrEmptyPayTypeIndex(payTypeName);
			this.Index = ix;
			// Writing the name claims the slot in PRDefaults immediately; if the slot already held
			// the name in other letter case, the case-sensitive comparison in the setter replaces
			// it with this spelling and sets Modified.
			this.Name = payTypeName;
            this.m_glNewAccount = string.Empty;
		}

		public string Name
		{
			get
			{
				return GetPayField(m_index).Name;
			}
			set
			{
				if (this.Name != value)
				{
					GetPayField(m_index).Name = value;
					this.Modified = true;
				}
			}
		}

		public int Account
		{
			get
			{
				// The slot stores Account unsigned; in the default unchecked context -1 becomes
				// uint.MaxValue in the setter and comes back as -1 here.
				return (int)GetPayField(m_index).Account;
			}
			set
			{
				if ((int)GetPayField(m_index).Account != value)
				{
					GetPayField(m_index).Account = (uint)value;
					this.Modified = true;
				}
			}
		}

		public int Index
		{
			get { return m_index; }
			// Protected, so only constructors and subclasses can retarget the wrapper; any value
			// outside 0 to NumberOfRateFields - 1 throws.
			protected set
			{ 
				if (IsValidPayTypeIndex(value))
					m_index = value;
				else
					throw new System.IndexOutOfRangeException();
			}
		}
		
		
		public string GLAccount
		{
			get
			{
				string retVal = String.Empty;
				Account acct = new Account();
				// Returns the ID for a positive Account, or empty when Account is 0 or below or no
				// record matches.
				if (Account > 0)
				{
					try
					{
						// try to get the GL Account Number based on the account ID
						acct.Load(this.Account);
						retVal = acct.ID;
					}
					catch (RecordNotFoundException)
					{
						retVal = String.Empty;
					}
				}

				// Account -1 marks an ID that couldn't be found when set; each read retries it,
				// and on success stores the real number, which also sets Modified, so this getter
				// can change state.
				if ((Account == -1) && (m_glNewAccount != string.Empty))
				{
					try
					{
						// try to get the GL Account Number based on the account ID
						acct.Load(m_glNewAccount);
						Account = acct.GLAccountNumber;
						retVal = acct.ID;
					}
					catch (RecordNotFoundException)
					{
						// Still unresolved, so callers get back the same ID that was set.
						retVal = m_glNewAccount;
					}
				}
					
				return retVal;

			}
			set
			{
				Account acct = new Account();
				// Null or empty skips the lookup, and Account then takes whatever GLAccountNumber
				// a new, unloaded Account holds.
				if (!String.IsNullOrEmpty(value))
				{
					try
					{
						acct.Load(value);
					}
					catch (RecordNotFoundException)
					{
						// have to set the account to something, if it can't be found, 
						// set it to the wildcard account number
						m_glNewAccount = value;
						acct.GLAccountNumber = -1;
					}
				}
					// Runs for found, missing and empty values alike; m_glNewAccount keeps an
					// older unresolved ID even after a found value is set.
					Account = acct.GLAccountNumber;
			}
		}


		#region data
			protected static bool IsValidPayTypeIndex(int index)
			{
				// Bounds every kind of pay type by PRDefaults.NumberOfRateFields, not by the
				// length of its own array.
				return (index >= 0 && index < PRDefaults.NumberOfRateFields);
			}

			/// <summary>
			/// Every property read and write, and both search loops, go through this.
			/// </summary>
			protected abstract Sage.Zenvato.DataAccess.PayFieldData GetPayField(int index);

			/// <summary>
			/// Lets FindNamedOrEmptyPayType and Create build a wrapper of the same concrete kind.
			/// </summary>
			protected abstract PayType CreatePayType(int index);

			private int m_index;
			private string m_glNewAccount;
		#endregion


		#region Maintenance functions

			/// <summary>
			/// Set by Name and Account changes and never cleared in this class; ValidateAccount
			/// checks the account only once it is true.
			/// </summary>
			protected bool Modified
			{
				get
				{
					return m_modified;
				}
				set
				{
					m_modified = value;
				}
			}

		
			/// <summary>
			/// Two wrappers of the same kind over the same slot always compare equal, since both
			/// read the same live data.
			/// </summary>
			public override bool Equals(object obj)
			{
				PayType other = obj as PayType;
				if ((other == null) ||
					(m_index != other.m_index) ||
					(this.Name != other.Name) ||
					(this.Account != other.Account))
					return false;
				return true;
			}
			public override int GetHashCode()
			{
				return base.GetHashCode();
			}
			/// <summary>
			/// Returns -1 when nothing matches and no slot is blank, so FindNamedOrEmptyPayType
			/// then returns null.
			/// </summary>
			public virtual int FindNamedOrEmptyPayTypeIndex(string payTypeName)
			{
				int ix = this.FindPayType(payTypeName);
				if (ix == -1)
				{
					// didn't find a pay type already named this, 
					// so find an unused pay type to create a new one in
					ix = this.FindEmptyPayType();
				}
				return ix;
			}

			public virtual PayType FindNamedOrEmptyPayType(string payTypeName)
			{
				int ix = this.FindNamedOrEmptyPayTypeIndex(payTypeName);
				if (ix != -1)
				{
					PayType retVal = CreatePayType(ix);
					retVal.Name = payTypeName;
					return retVal;
				}

				return null;
			}

			public virtual int FindPayType(string payTypeName)
			{
				// Returns the first index whose name matches, else -1.
				int numPayTypes = Sage.Zenvato.BusinessLogic.PRDefaults.NumberOfRateFields;
				int ix;

				for (ix = 0; ix < numPayTypes; ix++)
				{
                    Sage.Zenvato.DataAccess.PayFieldData field = this.GetPayField(ix);
                    string value = field.Name;

					// Ignores case, so "overtime" finds a slot named "Overtime".
					if (string.Compare(value, payTypeName, true) == 0)
					{
						return ix;
					}
				}

				return -1;
			}

			public virtual int FindEmptyPayType()
			{
				int numPayTypes = Sage.Zenvato.BusinessLogic.PRDefaults.NumberOfRateFields;
				int ix;

				for (ix = 0; ix < numPayTypes; ix++)
				{
                    Sage.Zenvato.DataAccess.PayFieldData field = this.GetPayField(ix);
                    string value = field.Name;

                    // Returns the lowest blank slot, e.g. names "A", "B", "", "" give 2; a null
                    // name doesn't compare equal to empty.
                    if (string.Compare(value, string.Empty, true) == 0)
					{
						return ix;
					}
				}

				// With every slot named, -1 is returned.
				return -1;
			}
		#endregion


		#region Persistence functions

			/// <summary>
			/// Returns false only when every slot is named; the wrapper it builds is not named, so
			/// the slot stays blank.
			/// </summary>
			public virtual bool Create()
			{
				int ix = this.FindEmptyPayType();
				if (ix == -1)
					return false;
				PayType newType = this.CreatePayType(ix);
				return true;
			}

			/// <summary>
			/// Properties read PRDefaults directly, so there is nothing to load.
			/// </summary>
			public virtual bool Load()
			{
				return true;
			}


			public bool SaveForLater()
			{
				return this.SaveForLater(false);
			}

			/// <summary>
			/// Saves all of PRDefaults, not just this slot; a parent that saves the singletons
			/// itself passes true to skip the write.
			/// </summary>
			public virtual bool SaveForLater(bool singletonsSavedByParent)
			{
				bool retVal = true;

				if (!singletonsSavedByParent)
				{
					PRDefaults.Instance.Save();
				}

				return retVal;
			}

			public bool Finish()
			{
				return this.Finish(false);
			}

			public virtual bool Finish(bool singletonsSavedByParent)
			{
				// Finishing is the same as saving for later.
				return this.SaveForLater(singletonsSavedByParent);
			}

			public void Delete()
			{
				Delete(false);
			}

			/// <summary>
			/// Empty, so the slot's name and account stay in PRDefaults.
			/// </summary>
			public virtual void Delete(bool singletonsUpdatedByParent)
			{
			}//Delete

			/// <summary>
			/// Does any last minute processing needed before SaveForLater.
			/// </summary>
			/// <param name="taxinfo"></param>
			/// <param name="stopSave"></param>
			public virtual void PrepareForSaveForLater(TaxInfoDefaults taxinfo, ref bool stopSave)
			{ }//PrepareForSaveForLater

		#endregion


		#region Validation

			public virtual bool Validate()
			{
				bool retVal = true;
				// The && stops at the first failing check, so at most one failure event fires per
				// call; ValidateAccountType is not in this chain.
				retVal = this.ValidateNonBlankName() &&
						 this.ValidateInvalidCharsInName() &&
						 this.ValidateAccount();
				return retVal;
			}

			protected virtual bool ValidateNonBlankName()
			{
				bool retVal = true;
				retVal = PayrollSetupWizardUtils.ValidateNonBlankPayTypeName(this.Name);
				if (retVal == false)
				{
					OnBlankNameOnValidation();
				}
				return retVal;
			}

			protected virtual bool ValidateInvalidCharsInName()
			{
				bool retVal = true;
				retVal = PayrollSetupWizardUtils.ValidateIsValidPayTypeName(this.Name);
				if (retVal == false)
				{
					OnInvalidCharsInNameOnValidation();
				}
				return retVal;
			}

			protected virtual bool ValidateAccount()
			{
				bool retVal = true;
				// An unmodified pay type passes whatever its account; once changed, Account must
				// be positive, rejecting 0 and the -1 of an unresolved ID.
				if (this.Modified)
				{
					retVal = (this.Account > 0);
					if (retVal == false)
					{
						OnUndefinedAccountOnValidation();
					}
				}
				return retVal;
			}

			protected virtual bool ValidateAccountType()
			{
				// An empty GLAccount passes; otherwise the loaded account must be Expense or Cost
				// of Sales. Reading GLAccount here can itself resolve a pending ID and change
				// Account.
				if (GLAccount == String.Empty)
					return true;

				Account acct = new Account();
				acct.Load(GLAccount);

				if (acct.Type != AccountType.Expense && acct.Type != AccountType.CostOfSales)
				{
					OnIncorrectAccountTypeOnValidation();
					return false;
				}
				return true;
			}

			public delegate void IncorrectAccountTypeEventHandler(object sender, IncorrectAccountTypeArgs args);
			public delegate void UndefinedAccountEventHandler(object sender, UndefinedAccountArgs args);

			protected virtual void OnBlankNameOnValidation()
			{
				this.FireBlankNameOnValidation();
			}

			protected virtual void OnInvalidCharsInNameOnValidation()
			{
				this.FireInvalidCharsInNameOnValidation();
			}

			protected virtual void OnIncorrectAccountTypeOnValidation()
			{
				this.FireIncorrectAccountTypeOnValidation();
			}

			protected virtual void OnUndefinedAccountOnValidation()
			{
				this.FireUndefinedAccountOnValidation();
			}

			public event EventHandler BlankNameOnValidation;
			public event EventHandler InvalidCharsInNameOnValidation;
			public event UndefinedAccountEventHandler UndefinedAccountOnValidation;
			public event IncorrectAccountTypeEventHandler IncorrectAccountTypeOnValidation;

			private void FireBlankNameOnValidation()
			{
				// Fires only with a subscriber; PayTypeList attaches its handlers just for the
				// span of each item's Validate.
				if (BlankNameOnValidation != null)
				{
					BlankNameOnValidation(this, new EventArgs());
				}
			}

			private void FireInvalidCharsInNameOnValidation()
			{
				if (InvalidCharsInNameOnValidation != null)
				{
					InvalidCharsInNameOnValidation(this, new EventArgs());
				}
			}

			private void FireIncorrectAccountTypeOnValidation()
			{
				if (IncorrectAccountTypeOnValidation != null)
				{
					IncorrectAccountTypeOnValidation(this, new IncorrectAccountTypeArgs(this.GLAccount));
				}
			}

			private void FireUndefinedAccountOnValidation()
			{
				if (this.UndefinedAccountOnValidation != null)
				{
					// Passes m_glNewAccount, the last ID that couldn't be found, or empty if none
					// was.
					UndefinedAccountOnValidation(this, new UndefinedAccountArgs(this.m_glNewAccount));
				}
			}

		#endregion

		#region member vars
		
			#region maintenance
				private bool m_modified;
			#endregion

		#endregion
	}//PayType
}//Sage.Zenvato.Payroll.BusinessLogic
