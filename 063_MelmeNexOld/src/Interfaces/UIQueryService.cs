#region Using Directives
using System;
using System.Collections.Generic;
using MelmeNex.Old.Utilities;
using System.Threading;
using System.Linq;

using MelmeNex.Old.Interfaces;
#endregion

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The UIQueryService class in responsible for evaluating SystemUIQueries
    /// based on provided Context information and system properties.
    /// </summary>
    public class UIQueryService : ServiceBase, IQueryService
    {
        public enum UIQueryType
        { 
            FieldValue
        }

        private const string CLASSIFICATION = "UIQuery";

		/// <summary>
		/// # of milliseconds to wait when querying one of our fields
		/// </summary>
		private const Int64 TIMEOUT_LENGTH = 7000;

		/// <summary>
		/// Only valid during an Evaluate call. It is set at the start and cleared in a finally
		/// block.
		/// </summary>
		protected QueryFieldInstanceType m_currentQuery;

        private static UIQueryService ms_instance = new UIQueryService();

        private UIQueryService()
        {
        }

        /// <summary>
        /// Provides access to the singleton instance of the UIQueryService.
        /// </summary>
        public static UIQueryService Instance
        {
            get { return ms_instance; }
        }

        #region QueryFieldInstanceType Class
        /// <summary>
        /// Turns the asynchronous child-window read into a blocking call by waiting on an
        /// AutoResetEvent.
        /// </summary>
        protected class QueryFieldInstanceType
        {
            public ITopLevelWindowIdentification CurrentTopLevelSubclass { get; set; }
            private IFieldWindowIdentification m_fieldSubclass;
            private object m_queryResult;
            /// <summary>
            /// Starts unsignaled. Being auto-reset, each Set releases exactly one wait.
            /// </summary>
            private AutoResetEvent m_resetEvent = new AutoResetEvent(false);

            public object QueryFieldValue(string fieldName)
            {
                object result = null;

                if (CurrentTopLevelSubclass != null)
                {
                    // The callback may run on another thread. It stores the value and then
                    // signals.
                    CurrentTopLevelSubclass.RequestChildWindowForRead(fieldName, CurrentTopLevelSubclass.WindowIdentifier, FieldReadRequestCallback);
                    // Waits at most 5000 ms, and the wait result is not checked. On timeout the
                    // result is whatever m_queryResult holds, which is null if the callback never
                    // ran.
                    m_resetEvent.WaitOne(5000);
                    result = m_queryResult;
                }

                return result;
            }

            protected void FieldReadRequestCallback(IFieldWindowIdentification childWindow, IFieldWindowReader reading)
            {
                m_fieldSubclass = childWindow;
                // The value is stored before Set, so the released waiter reads it.
                m_queryResult = reading.GetControlValue();
                m_resetEvent.Set();
            }
        }
        #endregion

        /// <summary>
        /// Performs the actual query determined by the passed in UIQueryType.
        /// </summary>
        protected virtual object PerformQuery(UIQueryData query)
        {
            object queryResult = null;

            // Determine which type of UIQuery was requested:
            switch (query.QueryType)
            {
                case UIQueryType.FieldValue:
					if ( m_currentQuery != null )
					{
						// Uses the first identifier whose HostWindowId matches the current
						// top-level window. If none matches, the result is null.
						var matchedIdentifier = query.WindowIdentifiers.FirstOrDefault(wi => wi.HostWindowId == m_currentQuery.CurrentTopLevelSubclass.WindowIdentifier);

						if (matchedIdentifier != null)
						{
							queryResult = QueryFieldValue(matchedIdentifier.ControlId);
						}
					}
					break;
            }

            return queryResult;
        }

        /// <summary>
        /// Performs the herculean task of querying a field for its value.
        /// </summary>
        /// <param name="fieldName">The field's local control name.</param>
        protected virtual object QueryFieldValue(string fieldName)
        {
            object queryResult = null;

            if (m_currentQuery != null)
            { 
                queryResult = m_currentQuery.QueryFieldValue(fieldName);
            }

            return queryResult;
        }

        #region IQueryService Members

        /// <SUMMARY>
        /// Gets or sets the classification that can be worked with instances of this service. Classification
        /// relates to the type of action data.
        /// </SUMMARY>
        public string Classification 
        {
            get { return CLASSIFICATION; }
            // The classification is fixed. Any attempt to set it logs a warning and throws.
            set 
            {
                string errMsg = "Not allowed to set UIQueryService.Classification.";
                IPALogger.Instance.Warn(LogFile.LogCategory.Engine, errMsg);
                throw new InvalidOperationException(errMsg);
            }
        }

        public IQueryData PrepareQueryData(object queryData)
        {
            UIQueryData uiqd = null;

            if (queryData is string)
            {
                uiqd = (UIQueryData)DeserializeActionData(queryData as string, typeof(UIQueryData));
            }
            else
            {
                uiqd = queryData as UIQueryData;
            }

            if (uiqd == null)
            {
                string errMsg = "queryData parameter should be a valid UIQueryData object (or a serialized version of one)";
                IPALogger.Instance.Warn(LogFile.LogCategory.Engine, errMsg);
                throw new ArgumentException(errMsg);
            }

            return uiqd;
        }

        /// <summary>
        /// Evaluates the SystemUIQueryAction and returns a result, if any. If no results are found, then a NullObject
        /// instance is returned.
        /// </summary>
        public object Evaluate(object queryData, IList<Parameter> parameters)
        {
            // A bare object stands for "no result", so Evaluate never returns null. Callers must
            // treat a plain object as empty.
            object result = new object();

            try
            {
                m_currentQuery = new QueryFieldInstanceType();

                // Only an actual UIQueryData is evaluated. Strings are not run through
                // PrepareQueryData here, so they yield the empty object.
                if (queryData is UIQueryData)
                {
                    UIQueryData uiqd = queryData as UIQueryData;

                    // Figure out which TLW we're dealing with (or if there's no TLW specified they should
					// expect to get the value of a field on any of their TLWs)
					if ( uiqd.WindowIdentification is ITopLevelWindowIdentification )
					{
						m_currentQuery.CurrentTopLevelSubclass = (uiqd.WindowIdentification as ITopLevelWindowIdentification);
					}
					else if ( uiqd.WindowIdentification is IFieldWindowIdentification )
					{
						// For a field, the query runs against the top-level window that owns it.
						m_currentQuery.CurrentTopLevelSubclass = (uiqd.WindowIdentification as IFieldWindowIdentification).TopWindowIdentification;
					}

                    if (m_currentQuery.CurrentTopLevelSubclass != null)
                    {
                        object qResult = PerformQuery(uiqd);
                        if (qResult != null)
                        {
                            result = qResult;
                        }
					}
					else
					{
						IPALogger.Instance.Warn(LogFile.LogCategory.Engine, "Could not evaluate UIQuery, did not have a valid TopLevelIdentification");
					}
                }
            }
            finally
            {
                // Cleared even on an exception, so no stale window carries over into the next
                // call.
                m_currentQuery = null;
            }

            return result;
        }

        #endregion
    }
}
