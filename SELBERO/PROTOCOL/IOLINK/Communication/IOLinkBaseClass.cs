/*
 * Gives IO-Link helper classes a shared tracer and a dispose pattern. The public Dispose runs the
 * derived Dispose(true) only once, and marks the object disposed whatever that call returns. The
 * finalizer calls Dispose(false).
 */
namespace SELBERO.PROTOCOL.IOLINK.Communication
{
    using CWGenericBase;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public abstract class IOLinkBaseClass : IDisposable
    {
        private bool m_Disposed;
        private CWTracer m_Tracer;

        public IOLinkBaseClass(CWTracer tracer)
        {
            this.m_Tracer = tracer;
        }

        protected abstract bool Dispose(bool disposing);
        public void Dispose()
        {
            if (!this.m_Disposed)
            {
                // Finalization is suppressed only when the derived class returns true. If it
                // returns false, the finalizer will later call Dispose(false) as well.
                if (this.Dispose(true))
                {
                    GC.SuppressFinalize(this);
                }
                this.m_Disposed = true;
            }
        }
        ~IOLinkBaseClass()
        {
            this.Dispose(false);
        }
        /// <summary>
        /// Derived classes check this so that they do no work after the shared references have been
        /// released.
        /// </summary>
        internal bool IsDisposed
        {
            get { return this.m_Disposed; }
        }
        protected CWTracer Tracer
        {
            get { return this.m_Tracer; }
        }
    }
}
