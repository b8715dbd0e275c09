using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Controls
{
	#region InventoryItemGridDriver

	/// <summary>
	/// Implements an interface that allows the entity grids to get information about how to fill in 
	/// the grid with information from a given type.
	/// </summary>
	public class InventoryItemGridDriver : EntityGridDriver
	{
		#region Def inner classes
		////////////////////////////////////////////////////////////////////////////////////////////////
		public enum ItemDriverType
		{
			Activity,
			Charge,
			ActivityCharge,
		};
		#endregion Def
		private string m_inactiveCue;
		private bool m_usesFilter;
		private ItemDriverType m_driverType;
		private bool m_SuppressQtyOnHandCalc;

		#region Constructors

		public InventoryItemGridDriver()
		{
			m_inactiveCue = "<Inactive Item>";
			m_usesFilter = false;
			// The preference is read once at construction, so a change to it only takes effect for
			// drivers created afterwards.
			m_SuppressQtyOnHandCalc = MachineUserPreferences.GetValue( PreferenceGroup.TimeAndExpenses,
																	   Preference.TE_SET_SUPPRESS_QUANTITY_ON_HAND, false );
		}
		public InventoryItemGridDriver( ItemDriverType type )
			: this()
		{
			m_driverType = type;
			m_usesFilter = true;
		}
		#endregion Constructors
		#region interface implementation

		/// <summary>
		/// Tells the callee what to put in the grid.
		/// </summary>
		public override IBasicList GetDataSource()
		{
			// With no type filter (parameterless constructor) the list holds every inventory item
			// type; the item-type filter is only built for drivers created with an ItemDriverType.
			InventoryItemList list = new InventoryItemList();

			if( m_usesFilter )
			{
				InventoryItemTypeList typeList = new InventoryItemTypeList();
				// Each driver type adds its item types to the include list; ActivityCharge adds
				// both, so the list matches activity and charge items.
				switch( m_driverType )
				{
					case ItemDriverType.Activity:
						typeList.InventoryItemTypesToInclude.Add(InventoryItemType.Activity );
						break;
					case ItemDriverType.Charge:
						typeList.InventoryItemTypesToInclude.Add( InventoryItemType.Charge );
						break;
					case ItemDriverType.ActivityCharge:
						typeList.InventoryItemTypesToInclude.Add(InventoryItemType.Activity );
						typeList.InventoryItemTypesToInclude.Add( InventoryItemType.Charge );
						break;
				}
				InventoryItemFilter filter = new InventoryItemFilter();
				filter.InventoryItemsTypesToInclude = typeList;
				list.Filter = filter;
			}
			// Reloading keys on saved and deleted events keeps the grid in step when an item is
			// added or removed in another window.
			list.ReloadKeysOnSavedAndDeletedEvent = true;
			return list;
		}
		/// <summary>
		/// Enableds the callee to add to the default columns for company placement.
		/// </summary>
		public override void GenerateColumns( DataGridView grid )
		{
			if( grid == null )
				return;
			
			// Each call starts a fresh index list, so the single variable column is always at
			// VariableColumnIndices[0].
			VariableColumnIndices = new ArrayList();
			DataGridViewColumn col = CreateNewColumn();
			col.Width = 100;
			col.Name = col.DataPropertyName =  "ID";
			// The visible ID column is the default sort column.
			SortColumnName = col.Name;
			grid.Columns.Add( col );

			col = CreateNewColumn();
			col.Width = 100;
			col.DataPropertyName = col.Name = "RecordNumber";
			col.Visible = false;
			grid.Columns.Add( col );

			// The hidden RecordNumber column is the key column; its index must be taken right
			// after it is added, before any later columns shift the count.
			m_keyColumnIndex = grid.Columns.Count - 1;

			col = CreateNewColumn();
			col.Width = 160;
			col.DataPropertyName = col.Name = "Description";
			grid.Columns.Add( col );

			col = CreateNewColumn();
			col.Width = 87;
			col.DataPropertyName = col.Name = "IsInactive";
			grid.Columns.Add( col );

			// Get IsInactive cell style and align text under Header
			DataGridViewTextBoxColumn activeColumn = grid.Columns[ col.Name ] as DataGridViewTextBoxColumn;
			if( activeColumn != null )
			{
				// The inherited style is cloned so right alignment changes only this column and
				// not the shared grid style.
				DataGridViewCellStyle cellStyle = activeColumn.InheritedStyle.Clone();
				cellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

				// A non-textbox template is replaced so the style can be set through the cast
				// below without a null reference.
				if( activeColumn.CellTemplate as DataGridViewTextBoxCell == null )
					activeColumn.CellTemplate = new DataGridViewTextBoxCell();
				
				(activeColumn.CellTemplate as DataGridViewTextBoxCell).Style = cellStyle;
			}

			// The status column is the last column added, so its index is the column count minus
			// one.
			VariableColumnIndices.Add( grid.Columns.Count - 1 );
		}

		/// <summary>
		/// Defines what a variable column contains about a particular object's property.
		/// </summary>
		public override object GetVariableColumnValue( int index, object entity )
		{
			Zenvato.BusinessLogic.InventoryItem item = (Zenvato.BusinessLogic.InventoryItem) entity;
			if( item == null )
				return string.Empty;

			// Only the variable column gets a value; any other index falls through to an empty
			// string.
			if( index == (int) VariableColumnIndices[ 0 ] )
			{
				// An inactive item shows the inactive cue in place of its quantity, even when
				// quantity display is enabled.
				if( item.IsInactive )
				{
					return m_inactiveCue;
				}
				else if( ! m_SuppressQtyOnHandCalc )
				{
					// Quantity on hand is fetched per row through interop, which the suppress
					// preference lets a user turn off.
					return GeneralInterop.GetInventoryItemSDEQuantityOnHand( item.ID ).Trim();
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Defines the way to open a single view screen of the entity
		/// </summary>
		public override void LaunchScreen( object key, bool modal )
		{
			string Id = string.Empty;

			// A non-int key, or a record that is no longer found, leaves the ID empty and the
			// window is still opened with it.
			if( key is int )
			{
				try
				{
					Sage.Zenvato.BusinessLogic.InventoryItem item = new Sage.Zenvato.BusinessLogic.InventoryItem();
					item.Load( (int) key );
					Id = item.ID;
				}
				catch( Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException )
				{
				}
			}
			LaunchUnmanagedWindow.LaunchInventoryItemWindow( new string[] { Id }, modal );
		}
		
		/// <summary>
		/// Tells the caller if this key still exists.
		/// </summary>
		public override EntityGridDriver.ExistanceTestResult EntityExists( object key )
		{
			// The key is cast straight to int, so a key of another type throws here.
			if( Sage.Zenvato.BusinessLogic.InventoryItem.DoesInventoryItemExist( (int) key ) )
				return EntityGridDriver.ExistanceTestResult.Pass;

			return EntityGridDriver.ExistanceTestResult.Fail;
		}
		#endregion inteface implementation
	}

	#endregion InventoryItemGridDriver

	#region JobGridDriver

	/// <summary>
	/// Implements an interface that allows the entity grids to get information about how to fill in 
	/// the grid with information from a given type.
	/// </summary>
	public class JobGridDriver : EntityGridDriver
	{
		private string m_inactiveCue;

		#region Construction

		public JobGridDriver()
		{
			// The inactive cue comes from a numbered resource string read once per driver.
			m_inactiveCue = ResourceManager.Instance.GetString( 807, false );
		}
		#endregion Construction

		#region interface implementation

		/// <summary>
		/// Tells the callee what to put in the grid.
		/// </summary>
		public override IBasicList GetDataSource()
		{
			JobList list = new JobList();
			list.ReloadKeysOnSavedAndDeletedEvent = true;
			return list;
		}
		/// <summary>
		/// Enableds the callee to add to the default columns for company placement.
		/// </summary>
		public override void GenerateColumns( DataGridView grid )
		{
			if( grid == null )
				return;

			VariableColumnIndices = new ArrayList();
			DataGridViewColumn col = CreateNewColumn();
			col.Width = 100;
			col.Name = col.DataPropertyName = "ID";
			SortColumnName = col.Name;
			grid.Columns.Add( col );

			col = CreateNewColumn();
			col.Width = 100;
			col.DataPropertyName = col.Name = "RecordNumber";
			col.Visible = false;
			grid.Columns.Add( col );

			m_keyColumnIndex = grid.Columns.Count - 1;

			col = CreateNewColumn();
			col.Width = 160;
			col.DataPropertyName = col.Name = "Description";
			grid.Columns.Add( col );

			col = CreateNewColumn();
			col.Width = 82;
            // The dotted property path binds the column to the From date of the job's active date
            // range.
            col.DataPropertyName = col.Name = "ActiveDates.From";
			grid.Columns.Add( col );

			VariableColumnIndices.Add( grid.Columns.Count - 1 );
		}

		/// <summary>
		/// Defines what a variable column contains about a particular object's property.
		/// </summary>
		public override object GetVariableColumnValue( int index, object entity )
		{
			Job job = (Job) entity;
			if( job == null )
				return string.Empty;

			if( index == (int) VariableColumnIndices[ 0 ] )
			{
				// An inactive job shows the cue instead of its start date; an active job with no
				// start date shows an empty cell.
				if( job.IsInactive )
				{
					return m_inactiveCue;
				}
                else if( job.ActiveDates.From.HasValue )
				{
                    // The date is formatted with the current culture's short date pattern.
                    return job.ActiveDates.From.Value.ToShortDateString();
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Defines the way to open a single view screen of the entity
		/// </summary>
		public override void LaunchScreen( object key, bool modal )
		{
			string Id = string.Empty;

			if( key is int )
			{
				try
				{
					Job job = new Job();
					job.Load( (int) key );
					Id = job.ID;
				}
				catch( Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException )
				{
				}
			}
			LaunchUnmanagedWindow.LaunchJobWindow( new string[] { Id }, modal );
		}

		/// <summary>
		/// Tells the caller if this key still exists.
		/// </summary>
		public override EntityGridDriver.ExistanceTestResult EntityExists( object key )
		{
			if( Job.DoesJobExist( (int) key ) )
				return EntityGridDriver.ExistanceTestResult.Pass;

			return EntityGridDriver.ExistanceTestResult.Fail;
		}
		#endregion interface implementation
	}

	#endregion JobGridDriver
	#region PhaseGridDriver

	/// <summary>
	/// Implements an interface that allows the entity grids to get information about how to fill in 
	/// the grid with information from a given type.
	/// </summary>
	public class PhaseGridDriver : EntityGridDriver
	{
		private string m_inactiveCue;

		public PhaseGridDriver()
		{
			m_inactiveCue = ResourceManager.Instance.GetString( 15606, false );
		}

		#region interface implementation

		/// <summary>
		/// Tells the callee what to put in the grid.
		/// </summary>
		public override IBasicList GetDataSource()
		{
			PhaseList phaseList = new PhaseList();
			phaseList.ReloadKeysOnSavedAndDeletedEvent = true;
			return phaseList;
		}
		/// <summary>
		/// Enableds the callee to add to the default columns for company placement.
		/// </summary>
		public override void GenerateColumns( DataGridView grid )
		{
			if( grid == null )
				return;
			
			VariableColumnIndices = new ArrayList();
			DataGridViewColumn col = CreateNewColumn();
			col.Width = 100;
			col.Name = col.DataPropertyName =  "ID";
		    SortColumnName = col.Name;
			grid.Columns.Add( col );

			col = CreateNewColumn();
			col.Width = 100;
			col.DataPropertyName = col.Name = "RecordNumber";
			col.Visible = false;
			grid.Columns.Add( col );

			m_keyColumnIndex = grid.Columns.Count - 1;

			col = CreateNewColumn();
			col.Width = 160;
			col.DataPropertyName = col.Name = "Description";
			grid.Columns.Add( col );

			col = CreateNewColumn();
			col.Width = 94;
			col.DataPropertyName = col.Name = "IsInactive";
			grid.Columns.Add( col );

			VariableColumnIndices.Add( grid.Columns.Count - 1 );
		}

		/// <summary>
		/// Defines what a variable column contains about a particular object's property.
		/// </summary>
		public override object GetVariableColumnValue( int index, object entity )
		{
			Phase phase = (Phase) entity;
			if( phase == null )
				return string.Empty;

			// Phases show text in the variable column only when inactive; active phases leave it
			// blank.
			if( index == (int) VariableColumnIndices[ 0 ] )
			{
				if( phase.IsInactive )
				{
					return m_inactiveCue;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Defines the way to open a single view screen of the entity
		/// </summary>
		public override void LaunchScreen( object key, bool modal )
		{
			string Id = string.Empty;

			if( key is int )
			{
				try
				{
					Phase phase = new Phase();
					phase.Load( (int) key );
					Id = phase.ID;
				}
				catch( Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException )
				{
				}
			}
			LaunchUnmanagedWindow.LaunchPhasesWindow( new string[] { Id }, modal );
		}

		/// <summary>
		/// Tells the caller if this key still exists.
		/// </summary>
		public override EntityGridDriver.ExistanceTestResult EntityExists( object key )
		{
			if( Phase.DoesPhaseExist( (int) key ) )
				return EntityGridDriver.ExistanceTestResult.Pass;

			return EntityGridDriver.ExistanceTestResult.Fail;
		}
		#endregion interface implementation
	}
	#endregion PhaseGridDriver
	#region SalesRepGridDriver

	/// <summary>
	/// Implements an interface that allows the entity grids to get information about how to fill in 
	/// the grid with information from a given type.
	/// </summary>
	public class SalesRepGridDriver : EntityGridDriver
	{
		private string m_inactiveCue;

		#region Construction
		public SalesRepGridDriver()
		{
			m_inactiveCue = ResourceManager.Instance.GetString( 4914, false );  
		}
		#endregion Construction

		#region interface implementation

		/// <summary>
		/// Tells the callee what to put in the grid.
		/// </summary>
		public override IBasicList GetDataSource()
		{
			EmployeeList list = new EmployeeList();
			// The sales-rep filter narrows the employee list to sales reps.
			Sage.Zenvato.BusinessLogic.Filter.AMNotificationAwareSalesRepFilter filter = new Sage.Zenvato.BusinessLogic.Filter.AMNotificationAwareSalesRepFilter();
			list.Filter = filter;
			list.ReloadKeysOnSavedAndDeletedEvent = true;
			return list;
		}
		/// <summary>
		/// Enableds the callee to add to the default columns for company placement.
		/// </summary>
		public override void GenerateColumns( DataGridView grid )
		{
			if( grid == null )
				return;

			VariableColumnIndices = new ArrayList();
			DataGridViewColumn col = CreateNewColumn();
			col.Width = 100;
			col.Name = col.DataPropertyName = "ID";
		    SortColumnName = col.Name;
			grid.Columns.Add( col );

			col = CreateNewColumn();
			col.Width = 100;
			col.DataPropertyName = col.Name = "RecordNumber";
			col.Visible = false;

			grid.Columns.Add( col );
			m_keyColumnIndex = grid.Columns.Count - 1;

			col = CreateNewColumn();
			col.Width = 160;
			col.DataPropertyName = col.Name = "EmployeeName";
			grid.Columns.Add( col );

			col = CreateNewColumn();
			col.Width = 160;
			col.DataPropertyName = col.Name = "Address1";
			grid.Columns.Add( col );

			VariableColumnIndices.Add( grid.Columns.Count - 1 );
		}

		/// <summary>
		/// Defines what a variable column contains about a particular object's property.
		/// </summary>
		public override object GetVariableColumnValue( int index, object entity )
		{
			Employee emp = (Employee) entity;
			if( emp == null )
				return string.Empty;

			if( index == (int) VariableColumnIndices[ 0 ] )
			{
				// An inactive rep shows the cue in the Address1 column instead of the address.
				if( emp.Inactive )
				{
					return m_inactiveCue;
				}
				return emp.Address1;
			}
			return string.Empty;
		}

		/// <summary>
		/// Defines the way to open a single view screen of the entity
		/// </summary>
		public override void LaunchScreen( object key, bool modal )
		{
			string Id = string.Empty;

			if( key is int )
			{
				try
				{
					Employee emp = new Employee();
					emp.Load( (int) key );
					Id = emp.ID;
				}
				catch( Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException )
				{
				}
			}
			LaunchUnmanagedWindow.LaunchEmployeeWindow( new string[] { Id }, modal );
		}

		/// <summary>
		/// Tells the caller if this key still exists.
		/// </summary>
		public override EntityGridDriver.ExistanceTestResult EntityExists( object key )
		{
			if( Employee.DoesEmployeeExist( (int) key ) )
				return EntityGridDriver.ExistanceTestResult.Pass;

			return EntityGridDriver.ExistanceTestResult.Fail;
		}
		#endregion interface implementation
	}

	#endregion SalesRepGridDriver
	
}
