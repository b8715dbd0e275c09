using System;
using System.Collections;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using PEP = Sage.Zenvato.BusinessLogic;


namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// AccountGridDriver is a GridDriver object that deals with Account objects.
	/// </summary>
	public class AccountGridDriver : EntityGridDriver
	{
		/// <summary>
		/// AccountGridDriver
		/// </summary>
		public AccountGridDriver()
		{
			// Loaded once per driver, so every inactive row in the variable column shows the same
			// resource text.
			m_inactiveCue = ResourceManager.Instance.GetString(
				"AccountSDE.InactiveCue", false);
			// The parameterless form lists every account type; only the typed constructor turns
			// the filter on.
			m_usesFilter = false;
		}

		/// <summary>
		/// AccountGridDriver
		/// </summary>
		/// <param name="type">AccounType</param>
		public AccountGridDriver( AccountType type ) : this()
		{
			// From and to are the same type, so the range selects exactly one account type.
			m_fromType = type;
			m_toType = type;
			m_usesFilter = true;
		}

		/// <summary>
		/// GetDataSource
		/// </summary>
		/// <returns>IBasicList</returns>
		public override IBasicList GetDataSource()
		{
			// A new list is built on every call, so each grid gets its own copy and its own
			// filter.
			AccountList accountList = new AccountList();
			if ( m_usesFilter )
			{
				AccountFilter filter = new AccountFilter();
				AccountTypeRange range = new AccountTypeRange( m_fromType, m_toType );
				filter.AccountsTypesToInclude = range;
				accountList.Filter = filter;
			}
			// Keeps the list's keys in step when an account is saved or deleted elsewhere.
			accountList.ReloadKeysOnSavedAndDeletedEvent = true;
			return accountList;
		}

		/// <summary>
		/// GenerateColumns
		/// </summary>
		/// <param name="grid">DataGridView</param>
		public override void GenerateColumns( DataGridView grid )
		{
			if ( grid == null  )
				return;

			// Rebuilt on each call so indices from an earlier column layout never linger.
			this.VariableColumnIndices = new ArrayList();

			DataGridViewColumn column = CreateNewColumn();
			
			// Account ID
			column.Width = 100;
			SortColumnName = column.Name = column.DataPropertyName = "ID";
			grid.Columns.Add( column );

			// Account Number - used as key column
			column = CreateNewColumn();
			column.Width = 100;
			column.Name = column.DataPropertyName = "GLAccountNumber";
			column.Visible = false;
			grid.Columns.Add( column );
			// The hidden GLAccountNumber column is the key: index 1, after ID at index 0.
			m_keyColumnIndex =  grid.Columns.Count -1;

			// Name
			column = CreateNewColumn();
			column.Width = 160;
			column.Name = column.DataPropertyName = "Description";
			grid.Columns.Add( column );
			
			// Type
			column = CreateNewColumn();
			column.Width = 128;
			column.Name = column.DataPropertyName = "Type";
			grid.Columns.Add( column );
			
			// This is the large-format cell.
			this.VariableColumnIndices.Add( grid.Columns.Count - 1 );
		}

		/// <summary>
		/// GetVariableColumnValue
		/// </summary>
		/// <param name="index">int</param>
		/// <param name="entity">object</param>
		/// <returns>object</returns>
		public override object GetVariableColumnValue( int index, object entity )
		{
			PEP.Account account = (PEP.Account)entity;

			if ( account == null )
				return string.Empty;

			// The variable column is Type, the fourth column added (index 3); any other index gets
			// an empty string.
			if ( index ==(int)this.VariableColumnIndices[0] )
			{
				// An inactive account shows the inactive cue in place of its type.
				if ( account.IsInactive )
					return m_inactiveCue;
				return account.Type;
			}

			return string.Empty;
		}

		/// <summary>
		/// LaunchScreen
		/// </summary>
		/// <param name="key">object</param>
		/// <param name="modal">bool</param>
		public override void LaunchScreen( object key, bool modal )
		{
			string objID = String.Empty;
			// Only an int key is looked up; any other key opens the window with an empty ID.
			if ( key is int )
			{
				try 
				{
					PEP.Account acct = new PEP.Account();
					acct.Load( (int)key );
					objID = acct.ID;
				}
				catch ( RecordNotFoundException )
				{
					// Trying to launch with a record number that no longer 
					// exists. Just launch with an empty ID.
				}
			}
			// The window always receives a one-element array, even when the ID is empty.
			LaunchUnmanagedWindow.LaunchMaintainAccountsWindow( new string[] { objID }, modal );
		}

		/// <summary>
		/// EntityExists
		/// </summary>
		/// <param name="key">object</param>
		/// <returns>ExistanceTestResult</returns>
		public override ExistanceTestResult EntityExists( object key )
		{
			// The key must be an int record number; any other type throws InvalidCastException
			// here.
			if ( PEP.Account.DoesAccountExist( (int)key ) )
				return ExistanceTestResult.Pass;
			else
				return ExistanceTestResult.Fail;
		}

		private string m_inactiveCue;
		private AccountType m_fromType;
		private AccountType m_toType;
		private bool m_usesFilter;
	}
}
