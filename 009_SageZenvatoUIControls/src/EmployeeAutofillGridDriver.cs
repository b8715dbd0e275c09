/*
 * Turns the static Employee saved and deleted events into this driver's DataChanged event, while
 * the rows themselves still come from the base autofill query. The constructor subscribes a weak
 * relay, the finalizer removes the same relay methods, and the two handlers raise DataChanged with
 * the driver as sender.
 */
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// EmployeeAutofillGridDriver is a AutofillGridDriver object that deals with Employee objects.
	/// </summary>
	public class EmployeeAutofillGridDriver : AutofillGridDriver
	{
		/// <summary>
		/// EmployeeAutofillGridDriver
		/// </summary>
		/// <param name="type">AutoFillSourceType</param>
		public EmployeeAutofillGridDriver( AutoFillQueryManager.AutoFillSourceType type )
			: base( type )
		{
			// register event handlers
			m_Relay = new WeakEntityEventRelay<EmployeeAutofillGridDriver>( this, ( d, s, e ) => d.Employee_EmployeeSaved( s, e ), ( d, s, e ) => d.Employee_EmployeeDeleted( s, e ) );
			// A new delegate over the same relay method is equal to this one, so the finalizer can
			// remove it later.
			Employee.EmployeeSaved += new SavedEventHandler( m_Relay.OnSaved );
			Employee.EmployeeDeleted += new DeletedEventHandler( ( m_Relay.OnDeleted ) );
		}

		private readonly WeakEntityEventRelay<EmployeeAutofillGridDriver> m_Relay;
		/// <summary>
		/// Finalizer
		/// </summary>
		~EmployeeAutofillGridDriver()
		{
			// The finalizer runs even when construction failed before m_Relay was set, for example
			// if the base constructor threw; reading OnSaved from a null relay would then throw.
			if ( null == m_Relay )
				return;
			Employee.EmployeeSaved -= new SavedEventHandler( m_Relay.OnSaved );
			Employee.EmployeeDeleted -= new DeletedEventHandler( ( m_Relay.OnDeleted ) );
		}

		#region Event Handlers
		/// <summary>
		/// Reached only through the relay, while the driver is still alive.
		/// </summary>
		private void Employee_EmployeeSaved( object sender, SavedEventArgs e )
		{
			// Skipped when nothing is subscribed to DataChanged; listeners get the driver, not the
			// saved employee, as sender.
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}

		private void Employee_EmployeeDeleted( object sender, DeletedEventArgs e )
		{
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}
		#endregion
	}
}
