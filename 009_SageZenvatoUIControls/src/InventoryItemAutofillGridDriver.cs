/*
 * Keeps an inventory-item autofill list current: each static InventoryItem save or delete is
 * passed, through a relay that holds this driver weakly, to a handler that raises DataChanged. The
 * constructor wires both events, the finalizer unhooks them, and the list itself is built by the
 * AutofillGridDriver query for the chosen source type.
 */
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// InventoryItemAutofillGridDriver is a AutofillGridDriver object that deals with InventoryItem objects.
	/// </summary>
	public class InventoryItemAutofillGridDriver : AutofillGridDriver
	{
		/// <summary>
		/// InventoryItemAutofillGridDriver
		/// </summary>
		/// <param name="type">AutoFillSourceType</param>
		public InventoryItemAutofillGridDriver( AutoFillQueryManager.AutoFillSourceType type )
			: base( type )
		{
			// The lambdas receive the driver as an argument instead of capturing this, so the
			// relay's delegates do not keep the driver reachable.
			m_Relay = new WeakEntityEventRelay<InventoryItemAutofillGridDriver>( this, ( d, s, e ) => d.InventoryItem_InventoryItemSaved( s, e ), ( d, s, e ) => d.InventoryItem_InventoryItemDeleted( s, e ) );
			InventoryItem.InventoryItemSaved += new SavedEventHandler( m_Relay.OnSaved );
			InventoryItem.InventoryItemDeleted += new DeletedEventHandler( m_Relay.OnDeleted );
		}

		/// <summary>
		/// Held for the driver's lifetime so the finalizer can unsubscribe the exact relay instance
		/// whose methods were added.
		/// </summary>
		private readonly WeakEntityEventRelay<InventoryItemAutofillGridDriver> m_Relay;
		/// <summary>
		/// Finalizer
		/// </summary>
		~InventoryItemAutofillGridDriver()
		{
			// Delegates compare equal by target and method, so these freshly built handlers remove
			// the ones added in the constructor.
			InventoryItem.InventoryItemSaved -= new SavedEventHandler( m_Relay.OnSaved );
			InventoryItem.InventoryItemDeleted -= new DeletedEventHandler( m_Relay.OnDeleted );
		}

		#region Event Handlers
		private void InventoryItem_InventoryItemSaved( object sender, SavedEventArgs e )
		{
			// The original event args are forwarded unchanged; only the sender becomes this
			// driver.
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}

		private void InventoryItem_InventoryItemDeleted( object sender, DeletedEventArgs e )
		{
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}
		#endregion
	}
}
