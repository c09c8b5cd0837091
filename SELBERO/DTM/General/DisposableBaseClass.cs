/*
 * Gives derived classes one Dispose(Boolean) override that the public Dispose runs at most once,
 * while the finalizer calls it with false.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.General
{
  [ComVisible(false)]
  public abstract class DisposableBaseClass : IDisposable
  {
    protected abstract Boolean Dispose(Boolean disposing);
    public DisposableBaseClass()
    {
    }

    ~DisposableBaseClass()
    {
      this.Dispose(false);
    }

    public void Dispose()
    {
      // Exchange sets the flag atomically, so repeated or concurrent calls clean up once;
      // finalization is skipped only when the override returns true.
      if (Interlocked.Exchange(ref m_Disposed, 1) == 0)
      {
        if (Dispose(true))
          GC.SuppressFinalize(this);
      }
    }

    /// <summary>
    /// Check disposal
    /// </summary>
    public Boolean IsDisposed
    {
      get { return (m_Disposed != 0); }
    }

    public Boolean IsDisposing
    {
      get { return m_Disposing; }
    }

    private int m_Disposed = 0;
    private bool m_Disposing = false;

  }
}
