using System;
using System.ComponentModel;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.DataTypes;
using System.Windows.Forms;
using Sage.Zenvato.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	public abstract class PayTypeList<T> : IPayrollSetupWizard, IPayrollSetupWizardCollection
		where T : PayType
	{
		/// <summary>
		/// Initializes the payType list
		/// </summary>
		protected PayTypeList()
		{
			this.m_list = null;
		}

		public delegate void IncorrectAccountTypeEventHandler(object sender, IncorrectAccountTypeArgs args);
		public delegate void UndefinedAccountEventHandler(object sender, UndefinedAccountArgs args);

		public event EventHandler BlankNameOnValidation;
		public event EventHandler InvalidCharsInNameOnValidation;
		public event UndefinedAccountEventHandler UndefinedAccountOnValidation;
		public event IncorrectAccountTypeEventHandler IncorrectAccountTypeOnValidation;

		#region Data

		protected abstract T CreateNewListItem(int i);

		/// <summary>
		/// Number of pay type fields in the concrete pay type list of 
		/// the PRDefaults instance. E.g., PRDefaults.Instance.SalaryFields or PRDefaults.Instance.HourlyFields
		/// </summary>
		protected abstract int NumberPRDefaultsPayTypeFields
		{
			get;
		}


		/// <summary>
		/// Typed BindingList, to provide a data source for the payroll setup wizard UI.
		/// </summary>
		public BindingList<T> AsDataSource
		{
			get
			{
				return this.List;
			}
		}

		/// <summary>
		/// BindingList member variable that returns the underlying list of pay types.
		/// This allows us to call this.List.Add() to add an item, rather than this.Add().
		/// </summary>
		public BindingList<T> List
		{
			get
			{
				// Created lazily, so List is never null even after the constructor sets the field
				// to null.
				if (m_list == null)
					m_list = new BindingList<T>();
				return m_list;
			}
			set
			{
				this.m_list = value;
			}
		}

		#endregion

		#region Persistence and Validation

		public virtual bool Create()
		{
			return true; // created...
		}

		public virtual bool Load()
		{
			bool retVal = true;
			int i = 0;

			// Clearing first keeps a reload from doubling entries; items are rebuilt from
			// PRDefaults each time.
			this.List.Clear();
			// Stops at the first item whose Load fails, leaving the list with only the items
			// loaded so far.
			for (i = 0; retVal && i < NumberPRDefaultsPayTypeFields; i++)
			{
				T newItem = this.CreateNewListItem(i);
				retVal = newItem.Load();
				this.List.Add(newItem);				
			}

			return retVal;
		}

		/// <summary>
		/// Unnecessary for this class, since we don't create and delete items from the "List"
		/// member; we just rename and change accounts for them. The master list itself never changes.
		/// </summary>
		public void Delete()
		{
			Delete(false);
		}

		public virtual void Delete(bool singletonsUpdatedByParent)
		{
			if (!singletonsUpdatedByParent)
			{
				foreach (T item in this.List)
				{
					item.Delete();
				}
			}//if
		}//Delete

		public bool SaveForLater()
		{
			return this.SaveForLater(false);
		}

		public virtual bool SaveForLater(bool singletonsSavedByParent)
		{
			bool retVal = true;

			// When a parent saves the shared defaults, this skips both the per-item saves and the
			// PRDefaults save.
			if (!singletonsSavedByParent)
			{
				for (int i = 0; retVal && i < this.List.Count; i++)
				{
					T item = this.List[i];
					// Each item is called with singletonsSavedByParent false, so each one also
					// saves PRDefaults before the single save below.
					retVal = item.SaveForLater();
				}

				if (retVal)
				{
					// Saved only when every item succeeded.
					PRDefaults.Instance.Save();
				}
			}

			return retVal;
		}

		public bool Finish()
		{
			return this.Finish(false);
		}

		public virtual bool Finish(bool singletonsSavedByParent)
		{
			bool retVal = true;

			if (!singletonsSavedByParent)
			{
				for (int i = 0; retVal && i < this.List.Count; i++)
				{
					T item = this.List[i];
					// Like SaveForLater, each item's Finish saves PRDefaults itself before this
					// final save.
					retVal = item.Finish();
				}

				if (retVal)
				{
					PRDefaults.Instance.Save();
				}
			}

			return retVal;
		}

		/// <summary>
		/// Some things can't be done in SaveForLater() without tainting this instance
		/// with a dependency on business logic / data access other objects like 
		/// PRBenefits and PRWithholdings. This method is used by the db connector's
		/// version of save for later, when necessary, to allow setup wizard _implementations_
		/// with that "business logic prep work" can get in the last word.
		/// </summary>
		/// <param name="taxinfo"></param>
		/// <param name="stopSave"></param>
		public virtual void PrepareForSaveForLater(TaxInfoDefaults taxinfo, ref bool stopSave)
		{ }//PrepareForSaveForLater


		public virtual bool PayrollFieldExists(string payrollFieldName)
		{
			return true;
		}

		/// <summary>
		/// Tax Filing information wizard does its own thing in this.
		/// </summary>
		/// <param name="payrollDataSource"></param>
		/// <param name="payrollFieldName"></param>
		public virtual void SetCurrentDataSource(PayrollWizardDataSource payrollDataSource, string payrollFieldName)
		{
		}

		/// <summary>
		/// This is used by the client-side validator. Currently no PayTypeList subclasses need
		/// client-side validation, so just throw an exception if it gets called.
		/// </summary>
		public virtual ValidatingComponent Current
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		#region Validation

		public virtual bool Validate()
		{
			bool retVal = true;
			int i = 0;

			// Stops at the first item that fails, so at most one item reports errors per call.
			for (i = 0; retVal && (i < this.List.Count); i++)
			{
                PayType item = this.List[i];
                // Handlers are attached only while this item validates, so the item's events reach
                // the list's subscribers with the item as sender.
                item.BlankNameOnValidation += new EventHandler(BlankNameOnValidationHandler);
                item.InvalidCharsInNameOnValidation += new EventHandler(InvalidCharsInNameHandler);
                item.UndefinedAccountOnValidation += new PayType.UndefinedAccountEventHandler(UndefinedAccountHandler);
                item.IncorrectAccountTypeOnValidation += new PayType.IncorrectAccountTypeEventHandler(IncorrectAccountTypeHandler);
                T listItem = this.List[i];
				retVal = listItem.Validate();
                // Removing uses new delegate instances; this works because delegate equality
                // compares the target and method.
                item.BlankNameOnValidation -= new EventHandler(BlankNameOnValidationHandler);
                item.InvalidCharsInNameOnValidation -= new EventHandler(InvalidCharsInNameHandler);
                item.UndefinedAccountOnValidation -= new PayType.UndefinedAccountEventHandler(UndefinedAccountHandler);
                item.IncorrectAccountTypeOnValidation -= new PayType.IncorrectAccountTypeEventHandler(IncorrectAccountTypeHandler);

            }

			return retVal;
		}

		private void BlankNameOnValidationHandler(object sender, EventArgs e)
		{
			// Events from anything that is not a T are ignored.
			T payType = sender as T;
			if (payType != null)
			{
				OnBlankNameOnValidation(payType);
			}
		}

		private void InvalidCharsInNameHandler(object sender, EventArgs e)
		{
			T payType = sender as T;
			if (payType != null)
			{
				OnInvalidCharsInNameOnValidation(payType);
			}
		}

		private void UndefinedAccountHandler(object sender, UndefinedAccountArgs e)
		{
			T payType = sender as T;
			if (payType != null)
			{
				OnUndefinedAccountOnValidation(payType, e);
			}
		}

		private void IncorrectAccountTypeHandler(object sender, IncorrectAccountTypeArgs args)
		{
			T item = sender as T;
			if (item != null)
			{
				OnIncorrectAccountTypeOnValidation(item , args);
			}
		}		

		protected virtual void OnBlankNameOnValidation(T payType)
		{
			this.FireBlankNameOnValidation(payType);
		}	

		protected virtual void OnInvalidCharsInNameOnValidation(T payType)
		{
			this.FireInvalidCharsInNameOnValidation(payType);
		}

		private void FireBlankNameOnValidation(T payType)
		{
			if (BlankNameOnValidation != null)
			{
				BlankNameOnValidation(payType, new EventArgs());
			}
		}

		private void FireInvalidCharsInNameOnValidation(T payType)
		{
			if (InvalidCharsInNameOnValidation != null)
			{
				InvalidCharsInNameOnValidation(payType, new EventArgs());
			}
		}

		protected virtual void OnUndefinedAccountOnValidation(T payType, UndefinedAccountArgs e)
		{
			this.FireUndefinedAccountOnValidation(payType, e);
		}

		private void FireUndefinedAccountOnValidation(T payType, UndefinedAccountArgs e)
		{
			if (this.UndefinedAccountOnValidation != null)
			{
				UndefinedAccountOnValidation(payType, e);
			}
		}

		protected virtual void OnIncorrectAccountTypeOnValidation(T payType, IncorrectAccountTypeArgs e)
		{
			this.FireIncorrectAccountTypeOnValidation(payType, e);
		}
		
		private void FireIncorrectAccountTypeOnValidation(T payType, IncorrectAccountTypeArgs e)
		{
			if (this.IncorrectAccountTypeOnValidation != null)
			{
				IncorrectAccountTypeOnValidation(payType, e);
			}
		}


		#endregion

		#endregion


		#region member vars
		
		private BindingList<T> m_list;
			
		#endregion
	}//PayTypeList
}//Sage.Zenvato.Payroll.BusinessLogic
