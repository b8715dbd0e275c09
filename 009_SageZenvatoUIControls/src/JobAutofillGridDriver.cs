using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// JobAutofillGridDriver is a AutofillGridDriver object that deals with Job objects.
	/// </summary>
	public class JobAutofillGridDriver : AutofillGridDriver
	{
		/// <summary>
		/// JobAutofillGridDriver
		/// </summary>
		/// <param name="type">AutoFillSourceType</param>
		public JobAutofillGridDriver( AutoFillQueryManager.AutoFillSourceType type )
			: base( type )
		{
			// Job saves and deletes become DataChanged on this driver.
			// A relay holding a weak reference is subscribed so the static events do not keep this driver alive.
			m_Relay = new WeakEntityEventRelay<JobAutofillGridDriver>( this, ( d, s, e ) => d.Job_JobSaved( s, e ), ( d, s, e ) => d.Job_JobDeleted( s, e ) );
			Job.JobSaved += new SavedEventHandler( m_Relay.OnSaved );
			Job.JobDeleted += new DeletedEventHandler( ( m_Relay.OnDeleted ) );
		}

		private readonly WeakEntityEventRelay<JobAutofillGridDriver> m_Relay;
		/// <summary>
		/// Finalizer
		/// </summary>
		~JobAutofillGridDriver()
		{
			// Unsubscribes the handlers added in the constructor.
			Job.JobSaved -= new SavedEventHandler( m_Relay.OnSaved );
			Job.JobDeleted -= new DeletedEventHandler( ( m_Relay.OnDeleted ) );
		}

		#region Event Handlers
		private void Job_JobSaved( object sender, SavedEventArgs e )
		{
			// Raises DataChanged only when there is a listener.
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}

		private void Job_JobDeleted( object sender, DeletedEventArgs e )
		{
			if ( null != this.m_DataChanged )
				m_DataChanged.Invoke( new object[] { this, e } );
		}
		#endregion
	}
}
