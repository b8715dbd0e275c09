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
			// Static events hold a reference to this driver, so it stays reachable while
			// subscribed.
			Customer.CustomerSaved += new SavedEventHandler( Customer_CustomerSaved );
			Customer.CustomerDeleted += new DeletedEventHandler( Customer_CustomerDeleted );
		}
		/// <summary>
		/// Finalizer
		/// </summary>
		~CustomerAutofillGridDriver()
		{
			// A new delegate on the same target and method is equal to the one added, so it
			// removes it.
			Customer.CustomerSaved -= new SavedEventHandler( Customer_CustomerSaved );
			Customer.CustomerDeleted -= new DeletedEventHandler( Customer_CustomerDeleted );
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
