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
	/// VendorGridDriver is a GridDriver object that deals with Vendor objects.
	/// </summary>
	public class VendorGridDriver : EntityGridDriver
	{
		/// <summary>
		/// VendorGridDriver
		/// </summary>
		public VendorGridDriver()
		{
			// Loaded once, so every inactive vendor shows the same text.
			m_inactiveCue = ResourceManager.Instance.GetString(
				"VendorSDE.InactiveCue", false );
		}

		/// <summary>
		/// GetDataSource
		/// </summary>
		/// <returns>IBasicList</returns>
		public override IBasicList GetDataSource()
		{        
			VendorList list =  new VendorList();
			// Keeps the list's keys in step when a vendor is saved or deleted elsewhere.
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
			// The hidden RecordNumber column is the key, at index 1; EntityExists and LaunchScreen
			// expect it as an int.
			m_keyColumnIndex =  grid.Columns.Count -1;

			// Name
			column = CreateNewColumn();
			column.Width = 160;
			column.Name = column.DataPropertyName = "Description";
			grid.Columns.Add( column );
			
			// PhoneNumber
			column = CreateNewColumn();
			column.Width = 112;
			column.Name = column.DataPropertyName = "PhoneNumber";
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
			// A non-Vendor entity throws InvalidCastException; a null entity passes and yields an
			// empty string.
			PEP.Vendor vendor = (PEP.Vendor)entity;

			if ( vendor == null )
				return string.Empty;

			if ( index ==(int)this.VariableColumnIndices[0] )
			{
				// An inactive vendor shows the cue in place of its phone number.
				if ( vendor.IsInactive )
					return m_inactiveCue;
				return vendor.PhoneNumber;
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
			// Any key other than an int opens the vendor window with an empty ID.
			if ( key is int )
			{
				try 
				{
					PEP.Vendor vend = new PEP.Vendor();
					vend.Load( (int)key );
					objID = vend.ID;
				}
				catch ( RecordNotFoundException )
				{
					// Trying to launch with a record number that no longer 
					// exists. Just launch with an empty ID.
				}
			}
			LaunchUnmanagedWindow.LaunchVendorWindow( new string[] { objID }, modal );
		}

		/// <summary>
		/// EntityExists
		/// </summary>
		/// <param name="key">object</param>
		/// <returns>ExistanceTestResult</returns>
		public override ExistanceTestResult EntityExists( object key )
		{
			// Casts the key to int, so a non-int key throws.
			if ( PEP.Vendor.DoesVendorExist( (int)key ) )
				return ExistanceTestResult.Pass;
			else
				return ExistanceTestResult.Fail;
		}

		private string m_inactiveCue;
	}
}
