/*
 * Narrows the inventory item SDE's list to chosen item types. AddClassFilter and ResetClassFilter
 * change the shared type list, then ApplyFilter rebuilds the data source through CreateDataSource,
 * which turns that list into a filter sorted by item class and then description. The last type
 * added is kept apart so that LaunchEditScreen can tell the edit window which type it is editing.
 */
using System;
using System.ComponentModel;

using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.BusinessLogic.Filter;
using Sage.Zenvato.Common;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls
{
	[System.ComponentModel.DesignTimeVisible( true )]
	public class InventoryClassItemSDEControl : InventoryItemSDEControl
	{
		private InventoryItemTypeList m_inventoryItemTypeList;
		public InventoryClassItemSDEControl()
		{ }

		public InventoryClassItemSDEControl( InventoryItemTypeList inventoryItemTypeList )
		{
			m_inventoryItemTypeList = inventoryItemTypeList;
		}

		// all the InventoryItem types that can be used.
		private InventoryItemType m_inventoryItemType = InventoryItemType.NonStock;
		/// <summary>
		/// Each call adds to the existing type list rather than replacing it, and the last type
		/// added wins for LaunchEditScreen: adding Activity then Charge filters on both but
		/// launches with Charge.
		/// </summary>
		public void AddClassFilter( InventoryItemType ItemType )
		{
			if( m_inventoryItemTypeList == null )
			{
				m_inventoryItemTypeList = new InventoryItemTypeList();
			}
			m_inventoryItemTypeList.InventoryItemTypesToInclude.Add( ItemType );
			m_inventoryItemType = ItemType;
			ApplyFilter();
		}
		public void ResetClassFilter()
		{
			if( m_inventoryItemTypeList != null )
			{
				m_inventoryItemTypeList = null;
				ApplyFilter();
			}
		}
		/// <summary>
		/// Replaces the data source only when one is already set; if none is set, the new type list
		/// is used whenever CreateDataSource is next called.
		/// </summary>
		protected void ApplyFilter()
		{
			if( DataSource != null )
				DataSource = CreateDataSource();
		}
		/// <summary>
		/// With no type list the base list comes back unfiltered; otherwise the class sort goes in
		/// at position 0 and the description sort at position 1.
		/// </summary>
		protected override EntityList CreateDataSource()
		{
			MiniInventoryItemList list = base.CreateDataSource() as MiniInventoryItemList;
			if( m_inventoryItemTypeList != null )
			{
				InventoryItemFilter mif = new InventoryItemFilter();
				mif.InventoryItemsTypesToInclude = m_inventoryItemTypeList;
				list.Filter = mif;
				// insert this as the primary sort
				list.Filter.SortOrders.Insert( 0, new PropertySortOrder( MiniInventoryItemProperty.ItemClass, PropertySortDirection.Ascending ) );
				// next sort on description
				list.Filter.SortOrders.Insert( 1, new PropertySortOrder( MiniInventoryItemProperty.Description, PropertySortDirection.Ascending ) );
			}
			return list;
		}
		/// <summary>
		/// The type is passed as its integer value in string form, as the second argument after the
		/// ID.
		/// </summary>
		protected override void LaunchEditScreen( string ID, bool modal )
		{
			// Need to ad the inventory item type to the launch screen command so the window knows which type to edit.
			LaunchUnmanagedWindow.LaunchInventoryItemWindow( new string[]{ ID, Convert.ToString( Convert.ToInt32( m_inventoryItemType ) ) }, modal );
		}
	} // activity/charge class
}
