/*
 * Implements the dispose pattern: the public Dispose calls the subclass's Dispose(true) once,
 * marks the object disposed, and suppresses finalization only when the subclass returns true.
 * Otherwise the finalizer still calls Dispose(false).
 */
namespace SELBERO.GraphicEditor.Utils
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public abstract class BaseClass : IDisposable
    {
        private bool m_Disposed;

        public BaseClass()
        {
        }

        ~BaseClass()
        {
            Dispose(false);
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (!m_Disposed)
            {
                if (Dispose(true))
                    GC.SuppressFinalize(this);

                m_Disposed = true;
            }

        }
        #endregion
        public bool IsDisposed
        {
            get
            {
                return m_Disposed;
            }
        }
        protected abstract bool Dispose(bool disposing);
    }
}
