using System;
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
			// Vendor saves and deletes become DataChanged on this driver.
			m_Listener = new WeakVendorListener( this );
			Vendor.VendorSaved += new SavedEventHandler( m_Listener.OnSaved );
			Vendor.VendorDeleted += new DeletedEventHandler( m_Listener.OnDeleted );
		}

		private readonly WeakVendorListener m_Listener;
		/// <summary>
		/// Finalizer
		/// </summary>
		~VendorAutofillGridDriver()
		{
			// Unsubscribes the handlers added in the constructor.
			if ( null != m_Listener )
			{
				Vendor.VendorSaved -= new SavedEventHandler( m_Listener.OnSaved );
				Vendor.VendorDeleted -= new DeletedEventHandler( m_Listener.OnDeleted );
			}
		}

		#region Event Handlers
		private void Vendor_VendorSaved( object sender, SavedEventArgs e )
		{
			// Raises DataChanged only when there is a listener.
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}

		private void Vendor_VendorDeleted( object sender, DeletedEventArgs e )
		{
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}

		private sealed class WeakVendorListener
		{
			private readonly WeakReference m_Target;

			public WeakVendorListener( VendorAutofillGridDriver target )
			{
				m_Target = new WeakReference( target );
			}

			public void OnSaved( object sender, SavedEventArgs e )
			{
				VendorAutofillGridDriver target = m_Target.Target as VendorAutofillGridDriver;
				if ( null != target )
					target.Vendor_VendorSaved( sender, e );
			}

			public void OnDeleted( object sender, DeletedEventArgs e )
			{
				VendorAutofillGridDriver target = m_Target.Target as VendorAutofillGridDriver;
				if ( null != target )
					target.Vendor_VendorDeleted( sender, e );
			}
		}
		#endregion
	}
}
