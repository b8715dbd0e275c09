using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// CustomerAutofillGridDriver is a AutofillGridDriver object that deals with Customer objects.
	/// </summary>
	public class CustomerAutofillGridDriver : AutofillGridDriver
	{
		/// <summary>
		/// CustomerAutofillGridDriver
		/// </summary>
		/// <param name="type">AutoFillSourceType</param>
		public CustomerAutofillGridDriver( AutoFillQueryManager.AutoFillSourceType type )
			: base( type )
		{
			// Static events hold only the relay, which refers weakly to this driver, so
			// the driver can be collected and finalized while subscribed.
			m_Relay = new WeakEntityEventRelay<CustomerAutofillGridDriver>( this, ( d, s, e ) => d.Customer_CustomerSaved( s, e ), ( d, s, e ) => d.Customer_CustomerDeleted( s, e ) );
			Customer.CustomerSaved += new SavedEventHandler( m_Relay.OnSaved );
			Customer.CustomerDeleted += new DeletedEventHandler( m_Relay.OnDeleted );
		}

		private readonly WeakEntityEventRelay<CustomerAutofillGridDriver> m_Relay;
		/// <summary>
		/// Finalizer
		/// </summary>
		~CustomerAutofillGridDriver()
		{
			// A new delegate on the same target and method is equal to the one added, so it
			// removes it.
			Customer.CustomerSaved -= new SavedEventHandler( m_Relay.OnSaved );
			Customer.CustomerDeleted -= new DeletedEventHandler( m_Relay.OnDeleted );
		}

		#region Event Handlers
		private void Customer_CustomerSaved( object sender, SavedEventArgs e )
		{
			// Raises DataChanged only when a listener is registered.
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}

		private void Customer_CustomerDeleted( object sender, DeletedEventArgs e )
		{
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}
		#endregion

	}
}
