using System;
using System.Collections;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using PEP = Sage.Zenvato.BusinessLogic;


namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// CustomerGridDriver is a GridDriver object that deals with Customer objects.
	/// </summary>
	public class CustomerGridDriver : EntityGridDriver
	{
		/// <summary>
		/// CustomerGridDriver
		/// </summary>
		public CustomerGridDriver()
		{
			// Loaded once, so every inactive customer shows the same text.
			m_inactiveCue = ResourceManager.Instance.GetString(
				"CustomerSDE.InactiveCue", false);
		}

		/// <summary>
		/// GetDataSource
		/// </summary>
		/// <returns>IBasicList</returns>
		public override IBasicList GetDataSource()
		{        
			CustomerList list =  new CustomerList();
			// Keeps the list's keys in step when a customer is saved or deleted elsewhere.
			list.ReloadKeysOnSavedAndDeletedEvent = true;
			return list;
		}

		/// <summary>
		/// GenerateColumns
		/// </summary>
		/// <param name="grid">DataGridView</param>
		public override void GenerateColumns( DataGridView grid )
		{
			if ( grid == null  )
				return;

			this.VariableColumnIndices = new ArrayList();

			DataGridViewColumn column = CreateNewColumn();
			
			// ID
			column.Width = 100;
			SortColumnName = column.Name = column.DataPropertyName = "ID";
			grid.Columns.Add( column );

			// RecordNumber - used as key column
			column = CreateNewColumn();
			column.Width = 100;
			column.Name = column.DataPropertyName = "RecordNumber";
			column.Visible = false;
			grid.Columns.Add( column );
			// The hidden RecordNumber column is the key, at index 1.
			m_keyColumnIndex =  grid.Columns.Count -1;

			// Name
			column = CreateNewColumn();
			column.Width = 160;
			column.Name = column.DataPropertyName = "Description";
			grid.Columns.Add( column );
			
			// Phone
			column = CreateNewColumn();
			column.Width = 112;
			// The column is bound to Phone, but the value shown comes from customer.PhoneNumber.
			column.Name = column.DataPropertyName = "Phone";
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
			PEP.Customer customer = (PEP.Customer)entity;

			if ( customer == null )
				return string.Empty;

			if ( index ==(int)this.VariableColumnIndices[0] )
			{
				// An inactive customer shows the cue in place of the phone number.
				if ( customer.IsInactive )
					return m_inactiveCue;
				return customer.PhoneNumber;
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
			// Only an int key is loaded; any other key opens the window with an empty ID.
			if ( key is int )
			{
				try 
				{
					PEP.Customer cust = new PEP.Customer();
					cust.Load( (int)key );
					objID = cust.ID;
				}
				catch ( RecordNotFoundException )
				{
					// Trying to launch with a record number that no longer 
					// exists. Just launch with an empty ID.
				}
			}
			LaunchUnmanagedWindow.LaunchCustomerWindow( new string[] { objID }, modal );
		}

		/// <summary>
		/// EntityExists
		/// </summary>
		/// <param name="key">object</param>
		/// <returns>ExistanceTestResult</returns>
		public override ExistanceTestResult EntityExists( object key )
		{
			// Casts the key to int, so a non-int key throws.
			if ( PEP.Customer.DoesCustomerExist( (int)key ) )
				return ExistanceTestResult.Pass;
			else
				return ExistanceTestResult.Fail;
		}

		private string m_inactiveCue;
	}
}
