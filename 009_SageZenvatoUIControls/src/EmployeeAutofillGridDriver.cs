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
			m_Forwarder = new WeakForwarder( this );
			Employee.EmployeeSaved += new SavedEventHandler( m_Forwarder.OnSaved );
			// The handlers forward Employee saves and deletes as DataChanged so the list can
			// refresh.
			Employee.EmployeeDeleted += new DeletedEventHandler( ( m_Forwarder.OnDeleted ) );
		}

		private readonly WeakForwarder m_Forwarder;

		private sealed class WeakForwarder
		{
			private readonly System.WeakReference m_Target;

			public WeakForwarder( EmployeeAutofillGridDriver target )
			{
				m_Target = new System.WeakReference( target );
			}

			public void OnSaved( object sender, SavedEventArgs e )
			{
				EmployeeAutofillGridDriver target = m_Target.Target as EmployeeAutofillGridDriver;
				if ( null == target )
					Detach();
				else
					target.Employee_EmployeeSaved( sender, e );
			}

			public void OnDeleted( object sender, DeletedEventArgs e )
			{
				EmployeeAutofillGridDriver target = m_Target.Target as EmployeeAutofillGridDriver;
				if ( null == target )
					Detach();
				else
					target.Employee_EmployeeDeleted( sender, e );
			}

			public void Detach()
			{
				Employee.EmployeeSaved -= new SavedEventHandler( OnSaved );
				Employee.EmployeeDeleted -= new DeletedEventHandler( OnDeleted );
			}
		}
		/// <summary>
		/// Finalizer
		/// </summary>
		~EmployeeAutofillGridDriver()
		{
			// A new delegate with the same method and target removes the one added in the
			// constructor.
			if ( null == m_Forwarder )
				return;
			Employee.EmployeeSaved -= new SavedEventHandler( m_Forwarder.OnSaved );
			Employee.EmployeeDeleted -= new DeletedEventHandler( ( m_Forwarder.OnDeleted ) );
		}

		#region Event Handlers
		private void Employee_EmployeeSaved( object sender, SavedEventArgs e )
		{
			// Raised only when something has subscribed to DataChanged.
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
