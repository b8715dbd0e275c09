using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// EntityGridDriver - abstract base class to defined the protocol for the
	/// NamedEntityGrid.  Override the methods of this class in order to take
	/// control of how the grid will use a Sage.Zenvato.BusinessLogic.Collections
	/// object.
	/// </summary>
	public abstract class EntityGridDriver
	{
		#region Abstract Methods
		/// <summary>
		/// GetDataSource
		/// </summary>
		/// <returns>IBasicList</returns>	
		public abstract IBasicList GetDataSource();

		/// <summary>
		/// GenerateColumns
		/// </summary>
		/// <param name="grid">DataGridView</param>
		public abstract void GenerateColumns( DataGridView grid );
		#endregion

		#region Public Interface

		#region Public Methods

		/// <summary>
		/// GetVariableColumnValue
		/// </summary>
		/// <param name="index">int</param>
		/// <param name="entity">object</param>
		/// <returns>object</returns>
		public virtual object GetVariableColumnValue( int index, object entity )
		{
			// With no override, a variable column's value is null.
			return null;
		}

		/// <summary>
		/// LaunchScreen
		/// </summary>
		/// <param name="key">object</param>
		/// <param name="modal">bool</param>
		public virtual void LaunchScreen( object key, bool modal )
		{
		}

		/// <summary>
		/// EntityExists
		/// </summary>
		/// <param name="key">object</param>
		/// <returns>ExistanceTestResult</returns>
		public virtual ExistanceTestResult EntityExists( object key )
		{
			// Drivers that do not override this report NotSupported, never Pass or Fail.
			return ExistanceTestResult.NotSupported;
		} 

		/// <summary>
		/// IsColumnVariable
		/// </summary>
		/// <param name="index">int</param>
		/// <returns>bool</returns>
		public bool IsColumnVariable( int index )
		{
			// False until GenerateColumns has set the index list; ArrayList.Contains boxes the int
			// and compares by value.
			return ( ( m_variableColumnIndices != null ) && ( m_variableColumnIndices.Contains( index ) ) );
		}

		/// <summary>
		/// AreKeysEqual
		/// </summary>
		/// <param name="key1">object</param>
		/// <param name="key2">object</param>
		/// <returns>bool</returns>
		public virtual bool AreKeysEqual( object key1, object key2 )
		{
			// This is a reference comparison, so boxed ints or equal strings in different
			// instances compare unequal; drivers with such keys must override.
			return ( key1 == key2 );
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// KeyColumnIndex
		/// </summary>
		public int KeyColumnIndex
		{
			get
			{
				// Set by GenerateColumns; stays 0 until that has run.
				return m_keyColumnIndex;
			}
		}

		/// <summary>
		/// SortColumnName
		/// </summary>
		public string SortColumnName
		{
			get { return m_SortColumnName; }
			set { m_SortColumnName = value; }
		}
		#endregion
		#endregion

		protected virtual DataGridViewColumn CreateNewColumn()
		{
			// Every generated column is a read-only, fixed-size text column unless the caller
			// changes it afterward.
			DataGridViewColumn column = new DataGridViewTextBoxColumn();
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			column.ReadOnly = true;
			column.Resizable = DataGridViewTriState.False;
			return column;
		}

		#region Protected Properties
		/// <summary>
		/// VariableColumnIndices
		/// </summary>
		protected ArrayList VariableColumnIndices
		{
			get
			{
				return m_variableColumnIndices;
			}
			set
			{
				m_variableColumnIndices = value;
			}
		}
		#endregion

		#region Protected Variables
		/// <summary>
		/// m_variableColumnIndices
		/// </summary>
		protected ArrayList m_variableColumnIndices;
		/// <summary>
		/// m_keyColumnIndex
		/// </summary>
		protected int m_keyColumnIndex;

		/// <summary>
		/// DataChanged Delegate
		/// </summary>
		/// <see cref="DataChanged"/>
		protected SafeDelegate m_DataChanged;

		/// <summary>
		/// SortColumnName
		///	<see cref="SortColumnName"/>
		/// </summary>
		protected string m_SortColumnName;

		/// <summary>
		/// Enumeration that represents the different results from calling EntityExists.
		/// </summary>
		public enum ExistanceTestResult
		{
			#region Values
			/// <summary>
			/// The entity exists
			/// </summary>
			Pass,			
			/// <summary>
			/// The entity does NOT exist
			/// </summary>
			Fail,			
			/// <summary>
			/// EntityExists is not supported for that type of object.
			/// This is the default behavior.
			/// </summary>
			NotSupported	
			#endregion
		}

		/// <summary>
		/// This event indicates the data source has changed.
		/// </summary>
		public event EventHandler DataChanged
		{
			// CombineUnique means adding the same handler twice still leaves a single
			// subscription.
			add { m_DataChanged = SafeDelegate.CombineUnique( m_DataChanged, value ); }
			remove { m_DataChanged = SafeDelegate.Remove( m_DataChanged, value ); }
		}
		#endregion
	}
}
