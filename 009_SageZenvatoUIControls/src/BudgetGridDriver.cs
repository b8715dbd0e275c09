/*
 * Feeds budgets to a DataGridView through the EntityGridDriver protocol. GetDataSource returns a
 * BudgetList that reloads its keys when a budget is saved or deleted, and GenerateColumns adds a
 * sortable ID, a hidden Guid key and a Description column. No variable columns are registered, so
 * IsColumnVariable is false for every index, and screen launching and existence tests keep the
 * base defaults.
 */
using System;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// BudgetGridDriver is a GridDriver object that deals with Budget objects.
	/// </summary>
	public class BudgetGridDriver : EntityGridDriver
	{
		/// <summary>
		/// BudgetGridDriver
		/// </summary>
		public BudgetGridDriver()
		{
		}

		/// <summary>
		/// GetDataSource
		/// </summary>
		/// <returns>IBasicList</returns>
		public override IBasicList GetDataSource()
		{        
			BudgetList list =  new BudgetList();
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

			DataGridViewColumn column = CreateNewColumn();
			
			// ID
			column.Width = 100;
			SortColumnName = column.Name = column.DataPropertyName = "ID";
			grid.Columns.Add( column );

			// Guid 
			column = CreateNewColumn();
			column.Width = 100;
			column.Name = column.DataPropertyName = "Guid";
			column.Visible = false;
			grid.Columns.Add( column );
			// Read right after the Guid column is added, so it points at that hidden column; on a
			// grid that started empty this is 1.
			m_keyColumnIndex =  grid.Columns.Count -1;

			// Description
			column = CreateNewColumn();
			// Fill gives Description whatever width the 100-pixel ID column leaves, which is why
			// no Width is set here.
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			column.Name = column.DataPropertyName = "Description";
			grid.Columns.Add( column );
			
		}

	}
}
