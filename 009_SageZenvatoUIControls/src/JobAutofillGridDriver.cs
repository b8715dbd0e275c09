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
			m_Relay = new JobEventRelay( this );
			Job.JobSaved += new SavedEventHandler( m_Relay.Saved );
			Job.JobDeleted += new DeletedEventHandler( ( m_Relay.Deleted ) );
		}

		private readonly JobEventRelay m_Relay;

		private sealed class JobEventRelay
		{
			private readonly System.WeakReference m_Target;

			public JobEventRelay( JobAutofillGridDriver target )
			{
				m_Target = new System.WeakReference( target );
			}

			public void Saved( object sender, SavedEventArgs e )
			{
				JobAutofillGridDriver driver = m_Target.Target as JobAutofillGridDriver;
				if ( null != driver )
					driver.Job_JobSaved( sender, e );
			}

			public void Deleted( object sender, DeletedEventArgs e )
			{
				JobAutofillGridDriver driver = m_Target.Target as JobAutofillGridDriver;
				if ( null != driver )
					driver.Job_JobDeleted( sender, e );
			}
		}
		/// <summary>
		/// Finalizer
		/// </summary>
		~JobAutofillGridDriver()
		{
			// Unsubscribes the handlers added in the constructor.
			Job.JobSaved -= new SavedEventHandler( m_Relay.Saved );
			Job.JobDeleted -= new DeletedEventHandler( ( m_Relay.Deleted ) );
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
