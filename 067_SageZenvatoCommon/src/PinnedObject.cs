/*
 * Wraps a disposable object and, when pinned is true (the default), holds a normal GCHandle to it,
 * which keeps the object alive but does not fix its address. Disposal, whether explicit or from
 * the finalizer, disposes the wrapped object and frees the handle. This happens only for pinned
 * wrappers, and only the first time.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.Common
{
    public class PinnedObject<TypeName> : IDisposable where TypeName : IDisposable
    {
        public PinnedObject(TypeName obj) : this(obj, true) { }

        public PinnedObject(TypeName obj, bool pinned)
        {
            m_obj       = obj;
            m_pinned    = pinned;

            if (m_pinned)
            {
                m_handle = GCHandle.Alloc(m_obj, GCHandleType.Normal);
            }  
        }

        ~PinnedObject()
        {
            // The finalizer path also disposes the wrapped object, because the disposing flag is
            // not checked.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (m_pinned)
                {
                    m_obj.Dispose();
                    m_handle.Free();
                }
            }

            m_isDisposed = true;
        }

        public TypeName Instance
        {
            get { return m_obj; }
        }

        public bool Pinned
        {
            get { return m_pinned; }
        }

        // data members...
        private TypeName       m_obj           = default(TypeName);
        private GCHandle       m_handle        = new GCHandle();
        private bool           m_isDisposed    = false;
        private bool           m_pinned        = false;
    }
}
