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
			// Inventory item saves and deletes reach this driver through these static events.
			m_Subscription = new WeakSubscription( this );
			InventoryItem.InventoryItemSaved += new SavedEventHandler( m_Subscription.OnSaved );
			InventoryItem.InventoryItemDeleted += new DeletedEventHandler( m_Subscription.OnDeleted );
		}

		private readonly WeakSubscription m_Subscription;
		/// <summary>
		/// Finalizer
		/// </summary>
		~InventoryItemAutofillGridDriver()
		{
			// Removal matches by method and target, so a new delegate instance is enough.
			InventoryItem.InventoryItemSaved -= new SavedEventHandler( m_Subscription.OnSaved );
			InventoryItem.InventoryItemDeleted -= new DeletedEventHandler( m_Subscription.OnDeleted );
		}

		#region Event Handlers
		private void InventoryItem_InventoryItemSaved( object sender, SavedEventArgs e )
		{
			// A null m_DataChanged means no listener, so the event is dropped.
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}

		private void InventoryItem_InventoryItemDeleted( object sender, DeletedEventArgs e )
		{
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}
		#endregion

		private sealed class WeakSubscription
		{
			private readonly System.WeakReference m_Target;

			public WeakSubscription( InventoryItemAutofillGridDriver target )
			{
				m_Target = new System.WeakReference( target );
			}

			public void OnSaved( object sender, SavedEventArgs e )
			{
				InventoryItemAutofillGridDriver driver = m_Target.Target as InventoryItemAutofillGridDriver;
				if ( null != driver )
					driver.InventoryItem_InventoryItemSaved( sender, e );
			}

			public void OnDeleted( object sender, DeletedEventArgs e )
			{
				InventoryItemAutofillGridDriver driver = m_Target.Target as InventoryItemAutofillGridDriver;
				if ( null != driver )
					driver.InventoryItem_InventoryItemDeleted( sender, e );
			}
		}
	}
}
