using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{

	/// <summary>
	/// Data holder object for the CashFlow Transaction Info.
	/// </summary>
	[Serializable()]
	public class CashFlowTransactionDHO : ZenvatoDHO
	{
		#region Constructors
		/// <summary>
		/// Creates and initializes an instance of the CashFlowTransactionDHO class.
		/// </summary>
		public CashFlowTransactionDHO()
			: base()
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the Key.
		/// </summary>
		public override KeyInfoBase Key
		{
			// A new key object is built on every call from CashFlowTransGuid, so reading Key on an
			// unsaved DHO also assigns its guid.
			get { return new KeyInfo<System.Guid>(this.CashFlowTransGuid); }
		}

		/// <summary>
		/// Gets or sets the value of the CashflowTransGuid property. 
		/// </summary>
		public System.Guid CashFlowTransGuid
		{
			get
			{
				// An empty guid is replaced by a new one the first time it is read, so an unset
				// guid is never returned; setting Guid.Empty makes the next read generate a fresh
				// value.
				if (m_cashflowTransGuid == System.Guid.Empty)
				{
					m_cashflowTransGuid = System.Guid.NewGuid();
				}

				return m_cashflowTransGuid;
			}
			[DebuggerStepThrough()]
			set { m_cashflowTransGuid = value; }
		}

		/// <summary>
		/// Gets or sets the value of the CashflowGuid property. 
		/// </summary>
		public System.Guid CashflowGuid
		{
			[DebuggerStepThrough()]
			get { return m_cashflowGuid; }
			[DebuggerStepThrough()]
			set { m_cashflowGuid = value; }
		}

		/// <summary>
		/// Gets or sets the value of the PostOrder property. 
		/// </summary>
		public uint PostOrder
		{
			[DebuggerStepThrough()]
			get { return m_postOrder; }
			[DebuggerStepThrough()]
			set { m_postOrder = value; }
		}

		/// <summary>
		/// Gets or sets the value of the RowNumber property. 
		/// </summary>
		public uint RowNumber
		{
			[DebuggerStepThrough()]
			get { return m_rowNumber; }
			[DebuggerStepThrough()]
			set { m_rowNumber = value; }
		}

		/// <summary>
		/// Gets or sets the value of the TransactionType property. 
		/// </summary>
		public uint TransactionType
		{
			[DebuggerStepThrough()]
			get { return m_transactionType; }
			[DebuggerStepThrough()]
			set { m_transactionType = value; }
		}


		/// <summary>
		/// Gets or sets the value of the TransactionId property. 
		/// </summary>
		public string TransactionID
		{
			[DebuggerStepThrough()]
			get { return m_transactionID; }
			[DebuggerStepThrough()]
			set { m_transactionID = value; }
		}

		/// <summary>
		/// Gets or sets the value of the TransactionNumber property. 
		/// </summary>
		public string TransactionNumber
		{
			[DebuggerStepThrough()]
			get { return m_transactionNumber; }
			[DebuggerStepThrough()]
			set { m_transactionNumber = value; }
		}

		/// <summary>
		/// Gets or sets the value of the TransactionDescription property. 
		/// </summary>
		public string TransactionDescription
		{
			[DebuggerStepThrough()]
			get { return m_transactionDescription; }
			[DebuggerStepThrough()]
			set { m_transactionDescription = value; }
		}


		/// <summary>
		/// Gets or sets the value of the TransactionAmount property. 
		/// </summary>
		public decimal TransactionAmount
		{
			[DebuggerStepThrough()]
			get { return m_transactionAmount; }
			[DebuggerStepThrough()]
			set { m_transactionAmount = value; }
		}


		/// <summary>
		/// Gets or sets the value of the TransactionDate property. 
		/// </summary>
		public System.DateTime TransactionDate
		{
			[DebuggerStepThrough()]
			get { return m_transactionDate; }
			[DebuggerStepThrough()]
			set { m_transactionDate = value; }
		}


		/// <summary>
		/// Gets or sets the value of the OriginalAmount property. 
		/// </summary>
		public decimal OriginalAmount
		{
			[DebuggerStepThrough()]
			get { return m_originalAmount; }
			[DebuggerStepThrough()]
			set { m_originalAmount = value; }
		}

		/// <summary>
		/// Gets or sets the value of the OriginalDate property. 
		/// </summary>
		public System.DateTime OriginalDate
		{
			[DebuggerStepThrough()]
			get { return m_originalDate; }
			[DebuggerStepThrough()]
			set { m_originalDate = value; }
		}


		/// <summary>
		/// Gets or sets the value of the Include property. 
		/// </summary>
		public bool Include
		{
			[DebuggerStepThrough()]
			get { return m_include; }
			[DebuggerStepThrough()]
			set { m_include = value; }
		}

		/// <summary>
		/// Gets or sets the value of the TransactionTypeEx property. 
		/// </summary>
		public uint TransactionTypeEx
		{
			[DebuggerStepThrough()]
			get { return m_transactionTypeEx; }
			[DebuggerStepThrough()]
			set { m_transactionTypeEx = value; }
		}
		#endregion

		#region Other Methods

		/// <summary>
		/// Return the Group Number for the given property identifier.
		/// </summary>
		public override int GetGroupNumber(String propertyName)
		{		
			// All persisted properties belong to group 0; any other name returns -1, which
			// IsPropertyLoaded sends to the base check.
			switch (propertyName)
			{
				case "CashFlowTransGuid":
				case "CashflowGuid":
				case "PostOrder":
				case "RowNumber":
				case "TransactionType":
				case "TransactionTypeEx":
				case "TransactionID":
				case "TransactionNumber":
				case "TransactionDescription":
				case "TransactionAmount":
				case "TransactionDate":
				case "OriginalAmount":
				case "OriginalDate":
				case "Include":
					return 0;
				default:
					return -1;
			}
		}

		/// <summary>
		/// Determines if the given property has been loaded.
		/// </summary>
		/// <param name="propertyName">Name of the property to check (or "" to check if any property has been loaded)</param>
		/// <returns>true if the property has been loaded</returns>
		public override bool IsPropertyLoaded(String propertyName)
		{
            int groupNumber = this.GetGroupNumber(propertyName);
            // Known properties are loaded when their group is loaded; unknown names, including an
            // empty string, go to the base class.
            if (groupNumber >= 0)
            {
                return HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);
            }
        }

        /// <summary>
        /// Clones the object.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
			// Only the base clone is done; no field is copied here by this class.
			CashFlowTransactionDHO clone = (CashFlowTransactionDHO)base.Clone();

			return clone;
        }
		#endregion

		#region Fields

		/// <summary>
		/// CashflowTransGuid field.
		/// </summary>
		private System.Guid m_cashflowTransGuid;

		/// <summary>
		/// CashflowGuid field.
		/// </summary>
		private System.Guid m_cashflowGuid;

		/// <summary>
		/// PostOrder field.
		/// </summary>
		private uint m_postOrder;

		/// <summary>
		/// RowNumber field.
		/// </summary>
		private uint m_rowNumber;

		/// <summary>
		/// TransactionType field.
		/// </summary>
		private uint m_transactionType;

		/// <summary>
		/// TransactionTypeEx field.
		/// </summary>
		private uint m_transactionTypeEx;

		/// <summary>
		/// TransactionId field.
		/// </summary>
		private string m_transactionID = String.Empty;

		/// <summary>
		/// TransactionNumber field.
		/// </summary>
		private string m_transactionNumber = String.Empty;

		/// <summary>
		/// TransactionDescription field.
		/// </summary>
		private string m_transactionDescription = String.Empty;

		/// <summary>
		/// TransactionAmount field.
		/// </summary>
		private decimal m_transactionAmount;

		/// <summary>
		/// TransactionDate field.
		/// </summary>
		private System.DateTime m_transactionDate;

		/// <summary>
		/// OriginalAmount field.
		/// </summary>
		private decimal m_originalAmount;

		/// <summary>
		/// OriginalDate field.
		/// </summary>
		private System.DateTime m_originalDate;

		/// <summary>
		/// Include field.
		/// </summary>
		private bool m_include;

		#endregion
	}
}
