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
	/// EmployeeGridDriver is a GridDriver object that deals with Employee objects.
	/// </summary>
	public class EmployeeGridDriver : EntityGridDriver
	{
		/// <summary>
		/// EmployeeGridDriver
		/// </summary>
		public EmployeeGridDriver()
		{
			// This cue is looked up by numeric resource ID.
			m_inactiveCue = ResourceManager.Instance.GetString(
				4914, false );
		}

		/// <summary>
		/// GetDataSource
		/// </summary>
		/// <returns>IBasicList</returns>
		public override IBasicList GetDataSource()
		{        
			EmployeeList list =  new EmployeeList();
			// Keeps the list's keys in step when an employee is saved or deleted elsewhere.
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
			column.Name = column.DataPropertyName = "EmployeeName";
			grid.Columns.Add( column );

			// Address
			column = CreateNewColumn();
			column.Width = 160;
			// Address1 at index 3 is the variable column.
			column.Name = column.DataPropertyName = "Address1";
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
			PEP.Employee emp = (PEP.Employee)entity;

			if ( emp == null )
				return string.Empty;

			if ( index ==(int)this.VariableColumnIndices[0] )
			{
				// Employees use Inactive rather than IsInactive; the cue replaces the address.
				if ( emp.Inactive )
					return m_inactiveCue;
				else
					return emp.Address1;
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
					PEP.Employee emp = new PEP.Employee();
					emp.Load( (int)key );
					objID = emp.ID;
				}
				catch ( RecordNotFoundException )
				{
					// Trying to launch with a record number that no longer 
					// exists. Just launch with an empty ID.
				}
			}
			LaunchUnmanagedWindow.LaunchEmployeeWindow( new string[] { objID }, modal );
		}

		/// <summary>
		/// EntityExists
		/// </summary>
		/// <param name="key">object</param>
		/// <returns>ExistanceTestResult</returns>
		public override ExistanceTestResult EntityExists( object key )
		{
			// Casts the key to int, so a non-int key throws.
			if ( PEP.Employee.DoesEmployeeExist( (int)key ) )
				return ExistanceTestResult.Pass;
			else
				return ExistanceTestResult.Fail;
		}

		private string m_inactiveCue;
	}
}
