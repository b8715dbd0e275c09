using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;


namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// AutofillGridDriver is a virtual GridDriver class.  Developers should extend
	/// this class when implementing drivers for specific autofill list managers
	/// </summary>
	public class AutofillGridDriver : EntityGridDriver
	{
		/// <summary>
		/// AutofillGridDriver
		/// </summary>
		/// <param name="type">AutoFillSourceType</param>
		public AutofillGridDriver( AutoFillQueryManager.AutoFillSourceType type )
		{
			// Chooses which autofill query GetDataSource runs.
			m_autoFillType = type;
		}

		/// <summary>
		/// Subscribed to an entity's static saved and deleted events in a driver's place. It refers to
		/// the driver weakly, so the events don't keep the driver alive and its finalizer can
		/// unsubscribe; the handlers take the driver as an argument for the same reason.
		/// </summary>
		protected sealed class WeakEntityEventRelay<T> where T : AutofillGridDriver
		{
			private readonly WeakReference m_Target;
			private readonly Action<T, object, SavedEventArgs> m_Saved;
			private readonly Action<T, object, DeletedEventArgs> m_Deleted;

			public WeakEntityEventRelay( T target, Action<T, object, SavedEventArgs> saved, Action<T, object, DeletedEventArgs> deleted )
			{
				m_Target = new WeakReference( target );
				m_Saved = saved;
				m_Deleted = deleted;
			}

			public void OnSaved( object sender, SavedEventArgs e )
			{
				T target = m_Target.Target as T;
				if ( null != target )
					m_Saved( target, sender, e );
			}

			public void OnDeleted( object sender, DeletedEventArgs e )
			{
				T target = m_Target.Target as T;
				if ( null != target )
					m_Deleted( target, sender, e );
			}
		}

		/// <summary>
		/// GetDataSource
		/// </summary>
		/// <returns>IBasicList</returns>
		public override IBasicList GetDataSource()
		{
			AutoFillQueryManager aFillMgr = new AutoFillQueryManager( m_autoFillType );
			// The query runs again on every call, so the list reflects the data at that moment.
			DataSet data = aFillMgr.Execute();

			BasicList<string> list = new BasicList<string> ();
			foreach( System.Data.DataRow row in data.Tables[0].Rows )
			{
				// Only the first column of each row is used; a value that is not a string is added
				// as null.
				list.Add( row.ItemArray[0] as string );
			}
			return list;
		}

		/// <summary>
		/// GenerateColumns
		/// </summary>
		/// <param name="grid">DataGridView</param>
		public override void GenerateColumns( DataGridView grid )
		{
			if ( grid == null )
				return;

			VariableColumnIndices = new ArrayList();

			DataGridViewColumn aFillStrColumn = CreateNewColumn();
			SortColumnName = aFillStrColumn.Name = "Autofill String";
			// An empty DataPropertyName binds no property; the cell value comes from
			// GetVariableColumnValue.
			aFillStrColumn.DataPropertyName = string.Empty;
			aFillStrColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

			grid.Columns.Add( aFillStrColumn );
			// The single column is both the key and the variable column, both at index 0.
			m_keyColumnIndex =  grid.Columns.Count -1;

			// This is the large-format cell.
			VariableColumnIndices.Add( grid.Columns.Count - 1 );
		}
		
		/// <summary>
		/// GetVariableColumnValue
		/// </summary>
		/// <param name="index">int</param>
		/// <param name="entity">object</param>
		/// <returns>object</returns>
		public override object GetVariableColumnValue( int index, object entity )
		{
			if ( index == (int)VariableColumnIndices[0] 
				&& null != entity )
			{
				// Each entity is its own autofill string, so the value passes through unchanged.
				return entity;
			}

			return string.Empty;
		}
		
		/// <summary>
		/// AreKeysEqual
		/// </summary>
		/// <param name="key1">object</param>
		/// <param name="key2">object</param>
		/// <returns>bool</returns>
		public override bool AreKeysEqual( object key1, object key2 )
		{
			// String keys need value equality; the base reference comparison would fail for equal
			// strings held in different instances. A null key1 throws here.
			return ( ((string)key1).Equals( (string)key2 ) );
		}
		
		protected AutoFillQueryManager.AutoFillSourceType m_autoFillType;
	}
}
