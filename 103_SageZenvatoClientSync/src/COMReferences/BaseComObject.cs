using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.ClientSync.COMReferences
{
	/// <summary>
	/// A base class that provides a common Dispose() mechanism for any derived COM-based classes.
	/// </summary>
	/// <remarks>
	/// The implementation is based on MSDN recommendation on the implementation of IDisposable interface.
	/// 
	/// NOTE: This class is not meant to be used outside of the VC Client Integration code.
	/// </remarks>
	/// <seealso cref="http://msdn.microsoft.com/en-us/library/b1yfkh5e.aspx">
	/// </seealso>
	internal class BaseComObject : IDisposable
	{
		#region Initialization

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="progId">The program id of an interop assembly underneath this COM object</param>
		public BaseComObject(string progId)
		{
			// The progId is kept unchecked; a null or unknown id only fails later, on the first
			// read of Instance, wrapped in an ApplicationException.
			m_progId = progId;
		} // constructor

		// This destructor will run only if the Dispose method does not get called.
		// It gives it a chance to clean up.
		~BaseComObject()
		{
			Dispose(false);
		} // destructor

		#endregion

		#region Dispose

		/// <summary>
		/// Disposes of all underlying COM objects and releases their references.
		/// 
		/// This version THROWS NO EXCEPTIONS.
		/// </summary>
		/// <param name="disposing">true indicates that the caller is explicitly disposing of 
		/// all managed / unmanaged resources. false indicates that the caller is implicitly
		/// disposing.</param>
		/// <remarks>
		/// See <a href="http://msdn.microsoft.com/en-us/library/0s7x5d5z.aspx">here</a> for
		/// more details.
		/// </remarks>
		protected virtual void Dispose(bool disposing)
		{
			// Only an explicit Dispose releases the COM reference; from the finalizer the RCW may
			// already be collected, so nothing is touched there.
			if (disposing == true)
			{
				// check if it is not null, only then we should attempt to dispose of it
				if (null != m_comObject)
				{
					// release before potential exception while disposing can prevent disposal of this
					// object
					if (Marshal.IsComObject(m_comObject))
					{
						// This drops one RCW reference now rather than waiting for the GC; after
						// it the instance must not be used through this wrapper.
						Marshal.ReleaseComObject(m_comObject);
					}

					// always clear the reference
					m_comObject = null;
				}
			}

			// since we're manually managing the cleanup of the underlying COM
			// object, we don't need finalization
		} // Dispose()

		/// <summary>
		/// Disposes of all underlying COM objects and releases their references.
		/// 
		/// This version THROWS NO EXCEPTIONS.
		/// </summary>
		public void Dispose()
		{
			// let our derived classes cleanup their references
			Dispose(true);

			// remove the object from the finalization queue as well since manual 
			// cleanup is taking place
			GC.SuppressFinalize(this);
		} // Dispose()

		#endregion


		#region Properties

		/// <summary>
		/// Gets the underlying COM object.
		/// </summary>
		/// <value>
		/// The underlying COM object or null if it is unable to obtain a handle to it. 
		/// Do not forget that a null value is a valid value to pass when calling instance methods.
		/// </value>
		protected object Instance
		{
			get
			{
				// lockObj is static, so every wrapper in the process waits on the same lock while
				// any one of them creates its component.
				lock (lockObj)
				{
					// we haven't instantiated the object yet
					if (null == m_comObject)
					{
						try
						{
							// Creation is deferred to first use, so constructing the wrapper never
							// starts the COM server.
							m_comObject = CreateObject();
						} // try
						catch (Exception ex)
						{
							// Any creation failure is rethrown with the progId in the message, and
							// m_comObject stays null, so the next read tries again.
							throw new ApplicationException(
								string.Format("Failed to create {0}.",
								m_progId),
								ex);
						} // catch
					} // if
				} // lock

				// return underlying instance
				return m_comObject;
			}
		} // prop Instance

		#endregion

		#region private methods
		/// <summary>
		/// Reason for existence : http://msdn.microsoft.com/en-us/library/bd5h0zz4.aspx
		/// Put the Type.GetTypeFromProgID into thread safe area. 
		/// </summary>
		protected virtual object CreateObject()
		{
			// Type.GetTypeFromProgID returns null for an unregistered id, which makes
			// CreateInstance throw; Instance wraps that failure.
			return Activator.CreateInstance(Type.GetTypeFromProgID(m_progId));
		} // CreateObject()
		#endregion
		#region Data members


		// the COM object we're sitting behind
		private object m_comObject;

		// the program id of an interop assembly underneath this COM object
		private string m_progId;

		// A lock object to go with the lock statement.
		static object lockObj = new object();

		#endregion
	} // class BaseComObject
} // namespace Sage.Zenvato.ClientSync.COMReferences
