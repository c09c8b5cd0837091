using System;

namespace SELBERO.BaseUI.General
{
    /// <summary>
    /// Base Class to simplify Dispose-Pattern
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class DisposableBaseClass : IDisposable
    {
        /// <summary>
        /// Protected internal dispose function for derived classes
        /// </summary>
        protected abstract bool Dispose(bool disposing);

        /// <summary>
        /// public constructor
        /// </summary>
        public DisposableBaseClass()
            : base()
        {
        }

        /// <summary>
        /// public Destructor
        /// </summary>
        ~DisposableBaseClass()
        {
            Dispose(false);
        }

        /// <summary>
        /// public dispose function
        /// </summary>
        public void Dispose()
        {
            if (m_Disposed == false)
            {
                m_Disposing = true;
                if (this.Dispose(true) == true)
                    System.GC.SuppressFinalize(this);
                m_Disposed = true;
            }
        }

        /// <summary>
        /// Informs about disposed state
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return m_Disposed;
            }
        }

        /// <summary>
        /// Informs about Dispose-Process
        /// </summary>
        public bool IsDisposing
        {
            get
            {
                return m_Disposing;
            }
        }

        //internal variables
        private bool m_Disposed;
        private bool m_Disposing;
    }
}
