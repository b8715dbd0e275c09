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
	/// CostCodeGridDriver is a GridDriver object that deals with CostCode objects.
	/// </summary>
	public class CostCodeGridDriver : EntityGridDriver
	{
		/// <summary>
		/// CostCodeGridDriver
		/// </summary>
		public CostCodeGridDriver()
		{
			// This cue is looked up by numeric resource ID, not by name.
			m_inactiveCue = ResourceManager.Instance.GetString( 15706, false );
		}

		/// <summary>
		/// GetDataSource
		/// </summary>
		/// <returns>IBasicList</returns>
		public override IBasicList GetDataSource()
		{        
			CostCodeList list =  new CostCodeList();
			// Keeps the list's keys in step when a cost code is saved or deleted elsewhere.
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

			// Description
			column = CreateNewColumn();
			column.Width = 160;
			column.Name = column.DataPropertyName = "Description";
			grid.Columns.Add( column );

			// IsInactive
			column = CreateNewColumn();
			column.Width = 87;
			column.Name = column.DataPropertyName = "IsInactive";
			// This column is bound to IsInactive, but its shown text comes from
			// GetVariableColumnValue.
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
			PEP.CostCode cc = (PEP.CostCode)entity;

			if ( cc == null )
				return string.Empty;

			if ( index ==(int)this.VariableColumnIndices[0] )
			{
				// An active cost code shows a blank cell, and an inactive one shows the cue.
				if ( cc.IsInactive )
					return m_inactiveCue;
				else
					return string.Empty;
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
					PEP.CostCode cc = new PEP.CostCode();
					cc.Load( (int)key );
					objID = cc.ID;
				}
				catch ( RecordNotFoundException )
				{
					// Trying to launch with a record number that no longer 
					// exists. Just launch with an empty ID.
				}
			}
			LaunchUnmanagedWindow.LaunchCostCodesWindow( new string[] { objID }, modal );
		}

		/// <summary>
		/// EntityExists
		/// </summary>
		/// <param name="key">object</param>
		/// <returns>ExistanceTestResult</returns>
		public override ExistanceTestResult EntityExists( object key )
		{
			// Casts the key to int, so a non-int key throws.
			if ( PEP.CostCode.DoesCostCodeExist( (int)key ) )
				return ExistanceTestResult.Pass;
			else
				return ExistanceTestResult.Fail;
		}

		private string m_inactiveCue;
	}
}
