/*
 * Raises DataChanged on a vendor autofill driver whenever a vendor is saved or deleted. A
 * WeakEntityEventRelay stands between the static Vendor events and the driver, the finalizer
 * detaches it, and the handlers forward each event with the driver as sender.
 */
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// VendorAutofillGridDriver is a AutofillGridDriver object that deals with Vendor objects.
	/// </summary>
	public class VendorAutofillGridDriver : AutofillGridDriver
	{
		/// <summary>
		/// VendorAutofillGridDriver
		/// </summary>
		/// <param name="type">AutoFillSourceType</param>
		public VendorAutofillGridDriver( AutoFillQueryManager.AutoFillSourceType type )
			: base( type )
		{
			// Both callbacks take the driver d as a parameter; capturing this here would let the
			// static events keep the driver reachable and the finalizer would never run.
			m_Relay = new WeakEntityEventRelay<VendorAutofillGridDriver>( this, ( d, s, e ) => d.Vendor_VendorSaved( s, e ), ( d, s, e ) => d.Vendor_VendorDeleted( s, e ) );
			Vendor.VendorSaved += new SavedEventHandler( m_Relay.OnSaved );
			Vendor.VendorDeleted += new DeletedEventHandler( m_Relay.OnDeleted );
		}

		private readonly WeakEntityEventRelay<VendorAutofillGridDriver> m_Relay;
		/// <summary>
		/// Finalizer
		/// </summary>
		~VendorAutofillGridDriver()
		{
			// m_Relay is null if construction stopped before it was assigned; the finalizer still
			// runs then, so the unsubscribe is skipped.
			if ( null != m_Relay )
			{
				Vendor.VendorSaved -= new SavedEventHandler( m_Relay.OnSaved );
				Vendor.VendorDeleted -= new DeletedEventHandler( m_Relay.OnDeleted );
			}
		}

		#region Event Handlers
		/// <summary>
		/// Called by the relay only while its weak reference still resolves to this driver.
		/// </summary>
		private void Vendor_VendorSaved( object sender, SavedEventArgs e )
		{
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}

		private void Vendor_VendorDeleted( object sender, DeletedEventArgs e )
		{
			// Same forwarding as for saves: with no listeners nothing is raised.
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}
		#endregion
	}
}
