using System;
using System.Runtime.InteropServices;

namespace Sage.Sync.Meldevik.Helpers
{
    /// <summary>
    /// Wraps one COM adapter, identified by ProgId, created on first use and released on Dispose.
    /// </summary>
    internal class COMInvokeSync : IDisposable
    {
        #region "Constructors"

        /// <summary>Initializes a new instance of the <see cref="COMInvokeSync"/> class.</summary>
        /// <param name="progId">The program identifier.</param>
        public COMInvokeSync(string progId)
        {
            ProgId = progId;
        }

        /// <summary>Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="COMInvokeSync"/> is reclaimed by garbage collection.</summary>
        ~COMInvokeSync()
        {
            // Passing false skips the COM release, since the release only runs when disposing is
            // true.
            Dispose(false);
        }
        #endregion

        #region "Private Members"

        private dynamic m_comObject;
        #endregion

        #region "Properties"

        /// <summary>Gets the program identifier.</summary>
        public string ProgId { get; private set; }

        /// <summary>Gets the com object.</summary>
        private dynamic Instance
        {
            get
            {
                // Lazy creation: construction never touches COM, so a bad ProgId only surfaces on
                // the first call.
                if (m_comObject == null)
                {
                    try
                    {
                        // Type.GetTypeFromProgID returns null for an unknown ProgId, and
                        // CreateInstance then throws; both cases end in the wrapped exception
                        // below.
                        m_comObject = Activator.CreateInstance(Type.GetTypeFromProgID(ProgId));
                    }
                    catch (Exception ex)
                    {
                        throw new ApplicationException("Failed to create client sync adapter com object.", ex);
                    }
                }

                return m_comObject;
            }
        }
        #endregion

        #region "Public Methods"

        /// <summary>Gets the sync version information for the specified data type.</summary>
        /// <param name="strType">The data type.</param>
        /// <param name="strUserDefined">The user defined data.</param>
        /// <param name="version">The sync version.</param>
        /// <returns>True if remove/from replication; otherwise false.</returns>
        /// <exception cref="ApplicationException">
        /// Getting sync version failed.
        /// </exception>
        public bool GetVersion(string strType, string strUserDefined, out int version)
        {
            // Set before the call because out parameters must be assigned even if the COM call
            // throws.
            version = -1;
            bool comObjectResult = false;

            try
            {
                // Dynamic dispatch: the adapter must expose GetVersion with a matching signature
                // at run time, or the binder throws and the exception is wrapped.
                comObjectResult = Instance.GetVersion(strType, strUserDefined, out version);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Getting sync version failed.", ex);
            }

            return comObjectResult;
        }

        /// <summary>Gets the serialized data for the specified data type.</summary>
        /// <param name="strType">The data type.</param>
        /// <param name="strCompanyId">The company GUID.</param>
        /// <param name="strUserDefined">The user defined data.</param>
        /// <param name="strData">The serialized data.</param>
        /// <returns>True if remove/from replication; otherwise false.</returns>
        /// <exception cref="ApplicationException">
        /// Calling DataOut failed.
        /// </exception>
        public bool DataOut(string strType, string strCompanyId, string strUserDefined, out string strData)
        {
            // Assigned first for the same reason as version above; on failure the caller receives
            // the exception, not this value.
            strData = string.Empty;
            bool comObjectResult = false;
            try
            {
                comObjectResult = Instance.DataOut(strType, strCompanyId, strUserDefined, out strData);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Calling DataOut failed.", ex);
            }

            return comObjectResult;
        }

        /// <summary>Saves the serialized data for the specified data type.</summary>
        /// <param name="strType">The type.</param>
        /// <param name="strCompanyId">The company GUID.</param>
        /// <param name="strUserDefined">The user defined data.</param>
        /// <param name="strData">The serialized data.</param>
        /// <returns>True if remove/from replication; otherwise false.</returns>
        /// <exception cref="ApplicationException">
        /// Calling DataIn failed.
        /// </exception>
        public bool DataIn(string strType, string strCompanyId, string strUserDefined, string strData)
        {
            bool comObjectResult = false;
            try
            {
                // Any COM or binding failure, including creating the adapter, is reported as this
                // ApplicationException with the cause kept as InnerException.
                comObjectResult = Instance.DataIn(strType, strCompanyId, strUserDefined, strData);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Calling DataIn failed.", ex);
            }

            return comObjectResult;
        }
        #endregion

        #region "IDisposable Support"

        /// <summary>Releases unmanaged and - optionally - managed resources.</summary>
        /// <param name="disposing">true to release both managed and unmanaged resources;
        /// false to release only unmanaged resources.</param>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_comObject != null)
                {
                    // FinalReleaseComObject is limited to real COM objects, because it throws for
                    // other objects.
                    if (Marshal.IsComObject(m_comObject))
                    {
                        Marshal.FinalReleaseComObject(m_comObject);
                    }

                    // Cleared so a later use of Instance creates a fresh object rather than
                    // touching a released one.
                    m_comObject = null;
                }
            }
        }

        /// <summary>Releases unmanaged resources and performs other cleanup operations before releasing
        /// unmanaged resources.</summary>
        public void Dispose()
        {
            // Only the explicit Dispose releases the COM object.
            Dispose(true);
        }
        #endregion
    }
}
