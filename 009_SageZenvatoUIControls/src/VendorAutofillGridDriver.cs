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
			Vendor.VendorSaved += new SavedEventHandler( Vendor_VendorSaved);
			Vendor.VendorDeleted += new DeletedEventHandler( ( Vendor_VendorDeleted ) );
		}
		/// <summary>
		/// Finalizer
		/// </summary>
		~VendorAutofillGridDriver()
		{
			// Unsubscribes the handlers added in the constructor.
			Vendor.VendorSaved -= new SavedEventHandler( Vendor_VendorSaved );
			Vendor.VendorDeleted -= new DeletedEventHandler( ( Vendor_VendorDeleted ) );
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
		#endregion
	}
}
