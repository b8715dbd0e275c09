/*
 * Exported XML elements are collected as strings, and the export can be stopped. AddNode stores
 * each string and raises ElementAdded, while Cancel makes later AddNode calls return false until
 * Clear resets the flag.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    [ComDefaultInterface(typeof(IExportAdapter))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("10AAEBD5-8C7C-4A5F-B7F8-C0F88E568B8C")]
    public class ptSimpleExportAdapter : IExportAdapter
    {
        public event VoidDelegate ElementAdded;

        private Exception m_AddNodeError;

        private StringCollection m_colNodes = new StringCollection();

        private bool m_cancel;

        protected virtual void OnElementAdded()
        {
            var handler = ElementAdded;
            if (handler != null)
            {
                handler();
            }
        }

        public Exception AddNodeError
        {
            get { return m_AddNodeError; }
            internal set { m_AddNodeError = value; }
        }

        public StringCollection NodeCollection
        {
            get { return m_colNodes; }
        }

        public void Cancel()
        {
            m_cancel = true;
        }


        public virtual void Clear()
        {
            if (m_colNodes != null)
            {
                m_colNodes.Clear();
            }

            m_cancel = false;
        }

        public virtual bool AddNode(string sXml)
        {
            // The error is cleared on every call, so AddNodeError reflects only the latest add.
            m_AddNodeError = null;

            try
            {
				m_colNodes.Add(sXml);
                OnElementAdded();
            }
            catch (Exception ex)
            {
                // If an ElementAdded handler throws, the string is already in the collection, and
                // the exception is kept rather than rethrown.
                m_AddNodeError = ex;
            }

            // Cancellation does not stop the add itself: the string is still stored, and false
            // only tells the caller to stop.
            return !m_cancel;
        }
    }
}
