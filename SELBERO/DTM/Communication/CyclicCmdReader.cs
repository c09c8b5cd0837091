/*
 * Polls one or more commands repeatedly on a background thread while the DTM is online. The
 * constructor subscribes to each command's read responses and to DTM state changes. Reaching
 * ONLINE starts the thread; COMMUNICATION_SET_VALUES or going offline clears m_Online, so the
 * thread stops at its next check. Each round sends one read transaction per command as a batch,
 * and the next round waits until every invoke ID of that batch has been answered. m_LockObject
 * guards the shared flags, counters and pending list between the worker thread, response callbacks
 * and callers, and a countdown can limit polling to a number of completed batches.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using CWGenericBase;
using CWBaseDefinitions;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.General;

namespace SELBERO.DTM.Communication
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CyclicCmdReader : BaseClass
    {
        private CWBaseDTM m_Dtm = null;
        private List<BaseCmd> m_CmdList = new List<BaseCmd>();

        private object m_LockObject = new object();
        private bool m_Online = false;
        /// <summary>
        /// Invoke IDs of the batch still waiting for a response; a new batch is built only when
        /// this list is empty.
        /// </summary>
        private List<String> m_CmdInvokeIdList = new List<String>();
        /// <summary>
        /// Number of open windows reported through OnActiveXChange; polling runs only while it is
        /// above zero, unless m_AbortConnectionOnTimeout is set.
        /// </summary>
        private int m_GuiCount = 0;
        private bool m_DownloadActive = false;
        private bool m_AbortConnectionOnTimeout = false;
        /// <summary>
        /// Completed batches left before polling disables itself; zero means no limit.
        /// </summary>
        private int m_CountDown = 0;

        /// <summary>
        /// Milliseconds between batch starts; m_SleepTime is the loop's tick, so the timing is only
        /// as fine as one tick.
        /// </summary>
        private int m_TimerIntervall = 100;
        private int m_SleepTime = 10;

        private Thread m_CommThread = null;

        private bool m_Enabled = true;
        
        /// <summary>
        /// cmd is polled first, followed by any cmds, and each gets OnCmdReadResponse attached.
        /// Exceptions are traced and swallowed, which can leave the object only partly set up.
        /// </summary>
        public CyclicCmdReader(CWBaseDTM dtm, BaseCmd cmd, int timerintervall, bool abortconnectionontimeout, params BaseCmd[] cmds) :
            base(dtm.Tracer)
        {
            try
            {
                Tracer.TraceIn();

                m_Dtm = dtm;

                m_CmdList.Add(cmd);

                cmd.OnCmdReadResponse += new DelegateOnCmdReadResponse(OnCmdReadResponse);
     
                if (cmds != null)
                {
                    foreach (BaseCmd currentcmd in cmds)
                    {
                        m_CmdList.Add(currentcmd);
                        currentcmd.OnCmdReadResponse += new DelegateOnCmdReadResponse(OnCmdReadResponse);
                    }
                }

                // State changes drive the worker thread and the window count subscription; see
                // OnStateChange.
                m_Dtm.Delegates.DelegateStateChanged += new DelegateStateChanged(OnStateChange);

                m_TimerIntervall = timerintervall;
                m_AbortConnectionOnTimeout = abortconnectionontimeout;

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE_PARTNER, ex);
            }
        }

        /// <summary>
        /// With disposing set, the worker thread is aborted under the lock and the subscriptions
        /// made by the constructor and OnStateChange are removed. Both paths drop the thread and
        /// DTM references.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            bool success = false;

            try
            {
                Tracer.TraceIn();

                if (disposing)
                {
                    lock (m_LockObject)
                    {
                        if (m_CommThread != null)
                        {
                            m_CommThread.Abort();
                        }
                    }

                    foreach (BaseCmd cmd in m_CmdList)
                    {
                        cmd.OnCmdReadResponse -= new DelegateOnCmdReadResponse(OnCmdReadResponse);
                    }

                    m_CmdList.Clear();

                    if (m_Dtm != null)
                    {
                        m_Dtm.Delegates.DelegateStateChanged -= new DelegateStateChanged(OnStateChange);
                        m_Dtm.ActiveX.RemoveDelegate(new DelegateActiveXChange(OnActiveXChange));
                    }
                }

                m_CommThread = null;
                m_Dtm = null;

                success = true;

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE_PARTNER, ex);
            }

            return success;
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // thread stuff
        ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        private void ThreadExecutor()
        {
            // Worker loop that runs every m_SleepTime ms. It decides under the lock whether to
            // build a batch, sends the batch outside the lock, and then records the start time. It
            // ends when m_Online is false or the thread is aborted; other exceptions are dropped
            // and the loop keeps going.
            try
            {
                PerformanceTime performancetime = null;

                while (true)
                {
                    try
                    {
                        bool sendRequest = false;
                        bool terminateThread = false;
                        List<TransactionInfo> infolist = new List<TransactionInfo>();
                        CWBaseComm communicationComm = null;

                        if (performancetime == null)
                        {
                            sendRequest = true;
                        }
                        else
                        {
                            // With no timing yet, no batch has been sent, so the first pass sends
                            // at once. With the defaults, 100 - 10 gives 90 ms, and the 10 ms
                            // sleep puts batch starts about 100 ms apart.
                            sendRequest = performancetime.TimeElapstMS >= m_TimerIntervall - m_SleepTime;
                        }

                        if (sendRequest)
                        {
                            sendRequest = false;
                            
                            lock (m_LockObject)
                            {
                                // Going offline ends the thread and forgets any unanswered batch,
                                // so a later ONLINE starts with an empty pending list.
                                if (!m_Online)
                                {
                                    terminateThread = true;
                                    m_CmdInvokeIdList.Clear();
                                }
                                else if (m_Enabled)
                                {
                                    if ((m_DownloadActive == false) && (IsDisposed == false))
                                    {
                                        // Polling needs at least one open window, unless the
                                        // reader was built with abortconnectionontimeout set.
                                        if ((m_GuiCount > 0) || m_AbortConnectionOnTimeout)
                                        {
                                            // A batch still waiting for responses blocks the next
                                            // one, so at most one batch of this reader is
                                            // outstanding.
                                            if ((m_CmdInvokeIdList.Count == 0) &&
                                                (m_Dtm != null) &&
                                                (m_Dtm.CommModule != null))
                                            {
                                                communicationComm = m_Dtm.CommModule;

                                                foreach (BaseCmd currentCmd in m_CmdList)
                                                {
                                                    TransactionInfo info = currentCmd.GetReadTransaction(communicationComm.CommunicationReference);

                                                    info.CyclicTransaction = true;

                                                    infolist.Add(info);
                                                    // IDs are recorded before sending, so a response
                                                    // that arrives at once can already be matched in
                                                    // OnCmdReadResponse.
                                                    m_CmdInvokeIdList.Add(info.InvokeID);
                                                }

                                                sendRequest = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (terminateThread)
                        {
                            break;
                        }

                        // Requests are sent outside the lock, so a slow send does not hold up
                        // response callbacks or state changes.
                        if (sendRequest)
                        {
                            BaseBo boModule = m_Dtm.BOModule as BaseBo;

                            if (boModule != null)
                            {
                                foreach (TransactionInfo info in infolist)
                                {
                                    // One refused request marks the whole batch as failed.
                                    if (communicationComm.TransactionRequest(info, boModule) == false)
                                    {
                                        sendRequest = false;
                                    }
                                }
                            }
                            else
                            {
                                sendRequest = false;
                            }

                            lock (m_LockObject)
                            {
                                // A failed batch clears the pending list so the next tick retries
                                // at once, without waiting for the interval. The timer restarts
                                // only after a fully sent batch.
                                if (sendRequest == false)
                                {
                                    m_CmdInvokeIdList.Clear();
                                }
                                else
                                {
                                    if (performancetime == null)
                                    {
                                        performancetime = new PerformanceTime();
                                    }
                                    performancetime.SetStart();
                                }
                            }
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        // nothing to do, the thread was aborted. 
                        break;
                    }
                    catch (Exception)
                    {
                    }

                    // This tick also sets how quickly the loop notices that m_Online has been
                    // cleared.
                    Thread.Sleep(m_SleepTime);
                }
            }
            catch (ThreadAbortException)
            {
                // nothing to do, the thread was aborted. 
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Matches responses to the current batch by invoke ID and ignores responses to other
        /// requests or to a cleared batch. When the last ID of the batch returns and a countdown is
        /// running, one batch is counted off. For example, StartCountDownRead(3) lets three
        /// complete batches through and then disables polling.
        /// </summary>
        private void OnCmdReadResponse(Object source, BaseTransactionInfo info, bool success)
        {
            lock (m_LockObject)
            {
                if ((info != null) && (m_CmdInvokeIdList.Contains(info.InvokeID)))
                {
                    m_CmdInvokeIdList.Remove(info.InvokeID);
                    if ((m_CmdInvokeIdList.Count == 0) && (m_CountDown > 0))
                    {
                        --m_CountDown;

                        if (m_CountDown == 0)
                        {
                            // The setter takes m_LockObject again, which the same thread may do,
                            // so here EnabledChanged is raised while this lock is still held.
                            Enabled = false;
                        }
                    }
                }
            }
        }

        private void OnStateChange(FDT_STATE oldState, FDT_STATE newState)
        {
            try
            {
                Tracer.TraceIn();

                switch (newState)
                {
                    case FDT_STATE.INITIALIZED:
                        // The window count subscription is added each time the DTM returns to
                        // INITIALIZED from a disconnect or uninitialized state.
                        if ((oldState == FDT_STATE.DISCONNECT) ||
                            (oldState == FDT_STATE.DISCONNECTED) ||
                            (oldState == FDT_STATE.UNINITIALIZE))
                        {
                            m_Dtm.ActiveX.AddDelegate(new DelegateActiveXChange(OnActiveXChange));
                        }
                        break;

                    case FDT_STATE.ONLINE:
                        lock (m_LockObject)
                        {
                            // Prevents a second thread from starting while the first is still
                            // running.
                            if (m_Online == false)
                            {
                                m_Online = true;

                                m_CommThread = new Thread(new ThreadStart(ThreadExecutor));
                                m_CommThread.Start();
                            }
                        }
                        break;

                    case FDT_STATE.COMMUNICATION_SET_VALUES:
                    case FDT_STATE.WAITING_ON_GOING_OFFLINE_COMPLETED:
                        lock (m_LockObject)
                        {
                            // The worker thread is not stopped here; on its next pass it sees
                            // m_Online false, clears the pending list and exits.
                            m_Online = false;
                            m_CommThread = null;
                        }
                        break;

                    default:
                        break;
                }

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE_PARTNER, ex);
            }
        }

        public void OnActiveXChange(bool bOpened, int functionId, string instanceId, int nInstances)
        {
            try
            {
                Tracer.TraceIn();

                lock (m_LockObject)
                {
                    if (bOpened == false)
                    {
                        // Clamped at zero, so extra close notices cannot leave the count negative
                        // and keep polling off after the next open.
                        --m_GuiCount;

                        if (m_GuiCount <= 0)
                        {
                            m_GuiCount = 0;
                        }
                    }
                    else
                    {
                        ++m_GuiCount;
                    }
                }
                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TRACE_MODULE_PARTNER, ex);
            }
        }
        
        /// <summary>
        /// While a download is active no new batches start; requests already sent are not affected.
        /// </summary>
        internal void Download(bool downloadflag)
        {
            lock (m_LockObject)
            {
                m_DownloadActive = downloadflag;
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // CountDown / Disable stuff
        ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public void StartCountDownRead(int countdownstart)
        {
            // Restarts polling for countdownstart completed batches. A value of zero or less means
            // unlimited polling, since OnCmdReadResponse counts down only while the value is above
            // zero.
            lock (m_LockObject)
            {
                m_CountDown = countdownstart;
                m_Enabled = true;
            }
        }

        public int CountDown
        {
            get
            {
                return m_CountDown;
            }
        }

        public bool Enabled
        {
            get
            {
                return m_Enabled;
            }

            set
            {
                // Disabling also drops the countdown and the pending batch, so re-enabling starts
                // a fresh batch on the next tick. The event fires only on an actual change, after
                // the setter releases its own lock.
                bool changed = false;
                lock (m_LockObject)
                {
                    if (m_Enabled != value)
                    {
                        changed = true;

                        m_Enabled = value;
                        
                        if ( ! m_Enabled)
                        {
                            m_CountDown = 0;
                            m_CmdInvokeIdList.Clear();
                        }
                    }
                }

                if (changed)
                {
                    OnEnabledChanged(new EventArgs());
                }
            }
        }

        public event EventHandler EnabledChanged;
        protected void OnEnabledChanged(EventArgs e)
        {
            if (EnabledChanged != null)
            {
                EnabledChanged(this, e);
            }
        }
    }
}
