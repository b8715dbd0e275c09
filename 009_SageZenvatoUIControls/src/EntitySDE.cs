using System;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Filter;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Controls;

using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Base class for those SDEs with because they consist of 
	/// records that share fundamental attributes: ID and Description.
	/// For example: This class is the base class for Employee and
	/// ARCreditCard.
	/// </summary>
	public abstract class EntitySDE : VirtualSDE
	{
		/// <summary>
		/// Used in those EntitySDE classes that share fundamental attributes
		/// such as: ID and Description.
		/// Its raison is to allow the EntityList and the derived EntitySDE 
		/// to sort C# properties modified by the user.
		/// </summary>
		/// <param name="propertyName">The name of the property that was clicked on.</param>
		/// <returns>A friendly named enum that description that property.</returns>
		protected abstract Enum EnumFromPropertyName( string propertyName );

		/// <summary>
		/// If this EntitySDE uses an EntityList as its datasource,
		/// then this method can be used to create the correct type
		/// of EntityList to populate that datasource.
		/// </summary>
		/// <returns>An EntityList for EntitySDE automation</returns>
		protected abstract EntityList CreateDataSource();

		/// <summary>
		/// When building a list of EntitySDE, you generally want to be ignorant
		/// of inactive entities.  But what if you want to EDIT? an EntitySDE?  
		/// EditEntitySDE is a tool chests the EntityList for the ability to retrieve an 
		/// inactive entity that is currently out of scope of the list.  This method is 
		/// used to retrieve the ID of entity based on a supplied description (string).
		/// If the entity cannot be found, then this method should return an empty string.
		/// </summary>
		/// <param name="entry"></param>
		/// <returns>Returns the ID of the entity with the Description of entry.</returns>
		protected abstract string GetExistingID( string entry );

		/// <summary>
		/// Used to test if user's entry is a valid item.
		/// </summary>
		/// <param name="entry"></param>
		/// <returns>True if the item is valid</returns>
		protected abstract bool ItemExistsInDatabase( string entry );

		/// <summary>
		/// The inactive cue is shared by every SDE and loaded once by the static constructor.
		/// </summary>
		protected static readonly string s_inactiveCue;
		private bool m_designTime;

		static EntitySDE()
		{
			s_inactiveCue = ResourceManager.Instance.GetString( "SDE.InactiveCue", false );
          
		}

		/// <summary>
		/// Basic constructor
		/// </summary>
		/// <param name="dateTemplate"></param>
		public EntitySDE( Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity dateTemplate )
		{
			// listen for list change requests (used for search columns)
			m_list.SortRequested += new VirtualGridControllerSortEventHandler( m_list_SortRequested );
			// tell list what type it is
			m_list.DataObjectTemplate = dateTemplate;
			// set virtual control validation settings
			base.ControlValidationMode = ValidationMode.ThroughCodeOnly;
			// get design time mode at creation time
			m_designTime = BaseUserControl.IsDesignMode;
		}

		/// <summary>
		/// Defaults to true, so leaving the control clears the list cache unless a caller turns
		/// this off.
		/// </summary>
		private bool m_reloadOnLeave = true;
		public bool ReloadOnLeave
		{
			get { return m_reloadOnLeave; }
			set { m_reloadOnLeave = value; }
		}

		#region Dispose
		// override the dispose to detach from events
		protected override void Dispose( bool disposing )
		{
			// The IsDisposed check keeps a second Dispose call from detaching events or calling
			// the base twice.
			if( ! IsDisposed )
			{
				if( disposing )
				{
					// detach all events
					m_list.SortRequested -= new VirtualGridControllerSortEventHandler( m_list_SortRequested );
					// Handlers are detached before the control goes so the filter and list stop
					// calling into a disposed control.
					AttachToEntityListEvents( this.DataSource as EntityList, false );

					// make sure not listening for save and deletes
					EntityList list = this.DataSource as EntityList;
					if( list != null )
						list.ReloadKeysOnSavedAndDeletedEvent = false;
				}
				base.Dispose( disposing );
			}
		}
		#endregion Dispose

		#region Properties

		/// <summary>
		/// if the datasource is an EntityList then handle saved and deleted events
		/// </summary>
		public override IBasicList DataSource
		{
			get { return base.DataSource; }
			set
			{
				// The old list's filter event is detached before switching, so a replaced list no
				// longer triggers reloads here.
				AttachToEntityListEvents( this.DataSource as EntityList, false );

				if( value is EntityList )
				{
					EntityList list = value as EntityList;
					list.ReloadKeysOnSavedAndDeletedEvent = true;
					// The count is not fetched from the keys when the list is assigned to this
					// control.
					list.RetrieveKeysForCount = false;
					// hook globaloption change events
					AttachToEntityListEvents( list, true );
				}
				base.DataSource = value;
			}
		}

		/// <summary>
		/// When ComboBox drops--Search dialog opens up.  If the datagridview SDE producing the ComboBox, resides in 
		/// a tabcontrol page, having ControlValidationMode.Automatic causes the ComboBox to exit edit mode when switching
		/// tabs.  EntitySDE hides this propery and indicates that it should be used for those SDE which DO NOT use ComboBoxes.
		/// </summary>
		[System.ComponentModel.Category("Focus")]
		[System.ComponentModel.DefaultValue(ValidationMode.ThroughCodeOnly)]
		[System.ComponentModel.Description("Behavior of the control when validation fails")]
		public override ValidationMode ControlValidationMode
		{
			get { return base.ControlValidationMode; }
			set { base.ControlValidationMode = value; }
		}
		#endregion Properties

		protected void AttachToEntityListEvents( EntityList source, bool attach )
		{
			if( source != null )
			{
				AMNotificationAwareInactiveFilter filter = source.Filter as AMNotificationAwareInactiveFilter;
				if( filter != null )
				{
					if( attach )
					{
						filter.HideInactiveGlobalOptionChanged += new EventHandler(filter_HideInactiveGlobalOptionChanged);
					}
					else
					{
						filter.HideInactiveGlobalOptionChanged -= new EventHandler(filter_HideInactiveGlobalOptionChanged);
					}
				}
			}
		}

		// handler for filter setting change events
		private void filter_HideInactiveGlobalOptionChanged(object sender, EventArgs e)
		{
			ForceReload();
		}

		// For auto generating sort expressions
		private void m_list_SortRequested( object sender, VirtualGridControllerSortEventArgs e )
		{
			EntityList el = this.DataSource as EntityList;
			// if there is a filter clear the sort then add the new one..
			if( ! e.handled && el != null && el.Filter != null )
			{
				// Existing sort orders are cleared first so the new definition replaces them
				// rather than stacking under them.
				if( el.Filter.HasSortOrder )
					el.Filter.SortOrders.Clear();

				foreach( System.Collections.Generic.KeyValuePair<System.ComponentModel.PropertyDescriptor, PropertySortDirection> st in e.SortDefinition )
				{
					// Each clicked property name is mapped to the derived class's property enum,
					// which the filter sorts by.
					Enum sortEnum = EnumFromPropertyName( st.Key.Name );
					el.Filter.SortOrders.Add( new PropertySortOrder( sortEnum, st.Value ) );
				}
				// force the datasource to update by forcing a cache clear
				ForceReload();
				// make it so nobody else acts on this sort
				e.handled = true;
			}
		}
		/// <summary>
		/// Bascially runs a typed query on the entity list type for the given ID.  
		/// This method is ignorant of a document list's inclusion/exclusion.
		/// </summary>
		/// <param name="entry">The entry to test for 'existance'</param>
		/// <returns>True if query found at least 1 record.</returns>
		protected override bool ItemExists( string entry )
		{
			return ItemExistsInDatabase( entry );
		}
		protected override void OnValidatingPreProcess(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidatingPreProcess(e);
		}

		/// <summary>
		/// Tests if the user entered value required setting new list
		/// Will update the the entry to match current record.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLeave(EventArgs e)
		{
				// if dirty reset CurrentValue
			if( this.Modified )
			{
				// A modified entry that matches an existing record, including an inactive one
				// outside the list, is replaced by that record's ID; no match keeps the typed
				// text.
				string __foundID = GetExistingID( this.Text );
				if ( !string.IsNullOrEmpty(__foundID) )
				{
					dirtyText = __foundID;
				}
			}

			// Reload runs after the ID lookup so the lookup sees the entry as typed.
			if( ReloadOnLeave )
			{
				ForceReload();
			}
			base.OnLeave(e);
		}

		/// <summary>
		/// Makes sure the datasource gets reloaded, if it is a list
		/// </summary>
		protected void ForceReload()
		{
			// get the underlying list and clear it
			EntityList el = this.DataSource as EntityList;
			if( el != null )
				el.Clear( true );
		}

		/// <summary>
		/// Will assign an appropriate datasource if needed.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// No list is created in the designer, and a DataSource already set by a caller is
			// kept.
			if( ! m_designTime && this.DataSource == null )
			{
				this.DataSource = CreateDataSource();
			}
		}

		/// <summary>
		/// Overridden so dirtyText can be updated so when GetConvertedValue() is called an updated
		/// record number can be returned (and possibly a different value for ID).
		/// This fixes a fault in 8.0 and 9.x when running from the Time Slips environment.
		/// </summary>
		public override object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			// if dirty reset CurrentValue
			if (this.Modified)
			{
				// Same ID lookup as on leave, so the grid's formatted value carries the current
				// record's ID.
				string existingID = GetExistingID(this.Text);
                if (!string.IsNullOrEmpty(existingID))
				{
					dirtyText = existingID;
				}
			}
			return base.GetEditingControlFormattedValue(context);
		}

	}//class: EntitySDE
}
