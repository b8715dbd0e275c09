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
			// Static events hold only the subscriber, which refers weakly to this driver, so
			// the driver can be collected and finalized while subscribed.
			m_Subscriber = new WeakSubscriber( this );
			Customer.CustomerSaved += new SavedEventHandler( m_Subscriber.OnSaved );
			Customer.CustomerDeleted += new DeletedEventHandler( m_Subscriber.OnDeleted );
		}

		private readonly WeakSubscriber m_Subscriber;
		/// <summary>
		/// Finalizer
		/// </summary>
		~CustomerAutofillGridDriver()
		{
			// A new delegate on the same target and method is equal to the one added, so it
			// removes it.
			Customer.CustomerSaved -= new SavedEventHandler( m_Subscriber.OnSaved );
			Customer.CustomerDeleted -= new DeletedEventHandler( m_Subscriber.OnDeleted );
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

		private sealed class WeakSubscriber
		{
			private readonly System.WeakReference m_Target;

			public WeakSubscriber( CustomerAutofillGridDriver target )
			{
				m_Target = new System.WeakReference( target );
			}

			public void OnSaved( object sender, SavedEventArgs e )
			{
				CustomerAutofillGridDriver target = m_Target.Target as CustomerAutofillGridDriver;
				if ( null != target )
					target.Customer_CustomerSaved( sender, e );
			}

			public void OnDeleted( object sender, DeletedEventArgs e )
			{
				CustomerAutofillGridDriver target = m_Target.Target as CustomerAutofillGridDriver;
				if ( null != target )
					target.Customer_CustomerDeleted( sender, e );
			}
		}

	}
}
