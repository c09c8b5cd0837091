// Stand-in for the communication side of the CodeWrights DTM base library (CWGenericBase): the
// communication module that keeps the frame's channel (IFdtCommunication), connects and disconnects
// through it and runs single transactions and transaction blocks with the DTM's XML converter; the
// transaction info, queue, block and callback types; the FDT calls of the DTM that reach the channel
// (SetCommunication, PrepareToReleaseCommunication, ReleaseCommunication, IDtmOnlineParameter, going
// online and offline); and the bases of a communication DTM's channel and communication module.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using CWBaseDefinitions;
using Jigfdt.Fdt100;

namespace CWGenericBase
{
    /// <summary>
    /// Receives the answers of the transactions it sent and the state changes of its blocks.
    /// </summary>
    public interface ITransactionCallback
    {
        void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState);
        void OnTransactionResponse(BaseTransactionInfo TInfo);
    }

    /// <summary>
    /// A connection that a channel holds for one of its child DTMs.
    /// </summary>
    public class BaseConnectInfo
    {
    }

    /// <summary>
    /// One transaction: the request frame the converter builds, the response frame the channel returns.
    /// </summary>
    public class BaseTransactionInfo
    {
        public BaseTransactionInfo()
            : this(null, Guid.NewGuid().ToString(), "")
        {
        }

        public BaseTransactionInfo(CWChannel channel, string invokeId, string commRef)
        {
            InvokeID = invokeId;
            CommRef = commRef;
            Type = TRANSACTION_TYPE.SINGLE_READ;
            CommError = COMMUNICATION_ERROR.eUndefined;
        }

        public COMMUNICATION_ERROR CommError { get; set; }

        public string InvokeID { get; set; }

        public string CommRef { get; set; }

        public string FieldbusFrameRequest { get; set; }

        public string FieldbusFrameResponse { get; set; }

        public TransactionBlock TBlock { get; internal set; }

        public TRANSACTION_TYPE Type { get; set; }
    }

    /// <summary>
    /// The transactions of a block, in the order they are sent.
    /// </summary>
    public class TransactionQueue
    {
        private readonly Queue<BaseTransactionInfo> m_Items = new Queue<BaseTransactionInfo>();

        public TransactionQueue()
        {
        }

        public void Enqueue(BaseTransactionInfo info)
        {
            lock (m_Items)
            {
                m_Items.Enqueue(info);
            }
        }

        public int Count
        {
            get
            {
                lock (m_Items)
                {
                    return m_Items.Count;
                }
            }
        }

        internal bool TryDequeue(out BaseTransactionInfo info)
        {
            lock (m_Items)
            {
                if (m_Items.Count == 0)
                {
                    info = null;
                    return false;
                }
                info = m_Items.Dequeue();
                return true;
            }
        }
    }

    /// <summary>
    /// Transactions sent one after another; its callback hears each answer and the block's state.
    /// </summary>
    public class TransactionBlock
    {
        private readonly TransactionQueue m_Transactions;
        private readonly ITransactionCallback m_Callback;
        private readonly TRANSACTION_TYPE m_Type;
        private readonly string m_InvokeId;
        private readonly string m_ProgressLabel;

        public TransactionBlock(TransactionQueue transactions, ITransactionCallback TCallback, TRANSACTION_TYPE type, TRANSACTION_PRIORITY nPriority, TBLOCK_ATTRIBUTES attributes, string invokeId, string strProgressLabel)
        {
            m_Transactions = transactions ?? new TransactionQueue();
            m_Callback = TCallback;
            m_Type = type;
            m_InvokeId = invokeId;
            m_ProgressLabel = strProgressLabel;
            NumberOfTransactions = m_Transactions.Count;
        }

        public TRANSACTION_TYPE Type { get { return m_Type; } }

        public string InvokeId { get { return m_InvokeId; } }

        public int NumberOfTransactions { get; internal set; }

        public int FinishedTransactions { get; internal set; }

        internal TransactionQueue Transactions { get { return m_Transactions; } }

        internal ITransactionCallback Callback { get { return m_Callback; } }

        internal string ProgressLabel { get { return m_ProgressLabel; } }

        /// <summary>A transaction of the block could not be sent or was answered with a communication error.</summary>
        internal bool Failed { get; set; }

        internal bool Cancelled { get; set; }

        /// <summary>Run by the communication module after the callback has heard the block's last state.</summary>
        internal Action<TBLOCK_STATE> Completed { get; set; }
    }

    /// <summary>
    /// The communication module of a DTM: receives the channel's answers (IFdtCommunicationEvents),
    /// connects, disconnects and runs the transactions. All answers, block states and the converter's
    /// response parsing reach the project on one worker thread of the module, one after another.
    /// </summary>
    public abstract class CWBaseComm : IFdtCommunicationEvents
    {
        private class PendingTransaction
        {
            internal BaseTransactionInfo Info;
            internal ITransactionCallback Callback;
            internal TransactionBlock Block;
        }

        private readonly object m_Sync = new object();
        private readonly PacConfiguration m_Configuration = new PacConfiguration();
        private CWBaseDTM m_Dtm;
        private CWBaseBusinessObject m_Bo;
        private CWTracer m_Tracer;
        private CWBaseXMLConverter m_XMLConverter;

        private string m_CommunicationReference = "";
        private string m_ConnectInvokeId;
        private string m_DisconnectInvokeId;
        private bool m_Online;
        private bool m_PrepareReleasePending;
        private int m_ConnectionCount;

        private readonly Dictionary<string, PendingTransaction> m_Pending = new Dictionary<string, PendingTransaction>();
        private readonly Queue<TransactionBlock> m_Blocks = new Queue<TransactionBlock>();
        private TransactionBlock m_ActiveBlock;

        private BlockingCollection<Action> m_Work;

        protected CWBaseComm()
        {
        }

        #region wiring (called by the DTM)

        internal void Attach(CWBaseDTM dtm, CWBaseBusinessObject bo)
        {
            m_Dtm = dtm;
            m_Bo = bo;
            m_Tracer = dtm != null ? dtm.Tracer : null;
        }

        internal void CallOnInitialized()
        {
            OnInitialized();
        }

        internal void CallOnRelease()
        {
            OnRelease();
            lock (m_Sync)
            {
                if (m_Work != null)
                {
                    m_Work.CompleteAdding();
                    m_Work = null;
                }
            }
        }

        /// <summary>The frame's channel (kept by CWBaseCommFDTCommEvents).</summary>
        internal virtual IFdtCommunication Channel
        {
            get { return null; }
            set { }
        }

        internal CWBaseXMLConverter XMLConverter
        {
            get { return m_XMLConverter; }
        }

        #endregion

        #region properties

        public CWBaseDTM DTMModule { get { return m_Dtm; } }

        public CWBaseBusinessObject BOModule { get { return m_Bo; } }

        public CWTracer Tracer { get { return m_Tracer; } }

        public PacConfiguration Configuration { get { return m_Configuration; } }

        /// <summary>The reference the channel gave at connect; "" while not connected.</summary>
        public string CommunicationReference
        {
            get
            {
                lock (m_Sync)
                {
                    return m_CommunicationReference;
                }
            }
        }

        public object BusAddress { get; set; }

        protected CWBaseXMLConverter SetXMLConverter
        {
            set
            {
                m_XMLConverter = value;
                if (value != null)
                {
                    value.CommModule = this;
                }
            }
        }

        #endregion

        #region hooks

        protected virtual void OnInitialized()
        {
        }

        protected virtual void OnRelease()
        {
        }

        protected void FDTStateChangeRequest(FDT_STATE state)
        {
            m_Dtm.SetState(state);
        }

        /// <summary>The transactions that check the device after connect (CWBaseDeviceComm).</summary>
        internal virtual bool QueryValidationTransactions(ref TransactionQueue queue, ref ITransactionCallback callback)
        {
            return false;
        }

        /// <summary>IDtmOnlineParameter upload (upload = true) or download (CWBaseDeviceComm).</summary>
        internal virtual bool OnlineParameterRequest(bool upload, string invokeId, string parameterPath)
        {
            return false;
        }

        #endregion

        #region transactions

        /// <summary>
        /// Sends one transaction; the callback hears its answer. False when it cannot be sent.
        /// </summary>
        public bool TransactionRequest(BaseTransactionInfo info, ITransactionCallback callback)
        {
            return info != null && Send(info, callback, null);
        }

        /// <summary>
        /// Queues a block: its transactions are sent one after another once the blocks before it ended.
        /// False when not connected.
        /// </summary>
        public bool TransactionRequest(TransactionBlock block)
        {
            int connection;
            lock (m_Sync)
            {
                if (block == null || !CanTransmit())
                {
                    return false;
                }
                connection = m_ConnectionCount;
                block.NumberOfTransactions = block.Transactions.Count;
            }
            Post(delegate { QueueBlock(block, connection); });
            return true;
        }

        private bool CanTransmit()
        {
            return m_CommunicationReference != "" && Channel != null && m_XMLConverter != null
                && (m_DisconnectInvokeId == null || m_Configuration.PerformTransactionsOnDisconnect);
        }

        private bool Send(BaseTransactionInfo info, ITransactionCallback callback, TransactionBlock block)
        {
            IFdtCommunication channel;
            CWBaseXMLConverter converter;
            string invokeId = info.InvokeID;

            lock (m_Sync)
            {
                if (!CanTransmit() || string.IsNullOrEmpty(invokeId) || m_Pending.ContainsKey(invokeId))
                {
                    return false;
                }
                channel = Channel;
                converter = m_XMLConverter;
                m_Pending[invokeId] = new PendingTransaction { Info = info, Callback = callback, Block = block };
            }

            bool sent = false;
            try
            {
                if (converter.ConvertTransactionRequest(info))
                {
                    sent = channel.TransactionRequest(invokeId, info.FieldbusFrameRequest);
                }
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }

            if (!sent)
            {
                lock (m_Sync)
                {
                    m_Pending.Remove(invokeId);
                }
            }
            return sent;
        }

        private void HandleTransactionResponse(string invokeId, string response)
        {
            PendingTransaction pending;
            CWBaseXMLConverter converter;
            lock (m_Sync)
            {
                if (invokeId == null || !m_Pending.TryGetValue(invokeId, out pending))
                {
                    return;
                }
                m_Pending.Remove(invokeId);
                converter = m_XMLConverter;
            }

            BaseTransactionInfo info = pending.Info;
            info.FieldbusFrameResponse = response;
            try
            {
                if (converter != null)
                {
                    converter.ConvertIFdtCommunicationEvent_OnTransactionResponse(info);
                }
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }

            if (pending.Block == null)
            {
                DeliverResponse(pending.Callback, info);
            }
            else if (!pending.Block.Cancelled)
            {
                TransactionBlock block = pending.Block;
                block.FinishedTransactions++;
                if (info.CommError != COMMUNICATION_ERROR.eUndefined)
                {
                    block.Failed = true;
                }
                DeliverResponse(block.Callback, info);
                ReportProgress(block, true);
                RunBlock(block);
            }
        }

        private void QueueBlock(TransactionBlock block, int connection)
        {
            bool accepted;
            lock (m_Sync)
            {
                accepted = connection == m_ConnectionCount && CanTransmit();
                if (accepted)
                {
                    m_Blocks.Enqueue(block);
                }
            }
            DeliverBlockState(block, TBLOCK_STATE.TBLOCK_WAITING);
            if (accepted)
            {
                StartNextBlock();
            }
            else
            {
                block.Cancelled = true;
                EndBlock(block, TBLOCK_STATE.CANCEL);
            }
        }

        private void StartNextBlock()
        {
            TransactionBlock block;
            lock (m_Sync)
            {
                if (m_ActiveBlock != null || m_Blocks.Count == 0)
                {
                    return;
                }
                block = m_Blocks.Dequeue();
                m_ActiveBlock = block;
            }
            DeliverBlockState(block, TBLOCK_STATE.START);
            ReportProgress(block, true);
            RunBlock(block);
        }

        /// <summary>
        /// Sends the block's next transaction, or ends the block when none is left.
        /// </summary>
        private void RunBlock(TransactionBlock block)
        {
            while (!block.Cancelled)
            {
                BaseTransactionInfo info;
                if (!block.Transactions.TryDequeue(out info))
                {
                    EndBlock(block, block.Failed ? TBLOCK_STATE.ERROR : TBLOCK_STATE.DONE);
                    return;
                }
                if (info == null)
                {
                    block.FinishedTransactions++;
                    continue;
                }

                info.TBlock = block;
                if (Send(info, block.Callback, block))
                {
                    return;
                }

                // not sent: the callback hears the transaction as failed
                bool connected;
                CWBaseXMLConverter converter;
                lock (m_Sync)
                {
                    connected = CanTransmit();
                    converter = m_XMLConverter;
                }
                info.CommError = connected ? COMMUNICATION_ERROR.eFieldBusSpecific : COMMUNICATION_ERROR.eNoConnection;
                try
                {
                    if (converter != null)
                    {
                        converter.ConvertFailedTransactionResponse(info, info.CommError);
                    }
                }
                catch (Exception ex)
                {
                    TraceException(ex);
                }
                block.Failed = true;
                block.FinishedTransactions++;
                DeliverResponse(block.Callback, info);
                if (!connected)
                {
                    EndBlock(block, TBLOCK_STATE.ERROR);
                    return;
                }
            }
        }

        private void EndBlock(TransactionBlock block, TBLOCK_STATE state)
        {
            lock (m_Sync)
            {
                if (m_ActiveBlock == block)
                {
                    m_ActiveBlock = null;
                }
            }
            ReportProgress(block, false);
            DeliverBlockState(block, state);
            if (block.Completed != null)
            {
                try
                {
                    block.Completed(state);
                }
                catch (Exception ex)
                {
                    TraceException(ex);
                }
            }
            StartNextBlock();
        }

        /// <summary>
        /// Takes the active and the queued blocks and the pending transactions of blocks (under m_Sync).
        /// </summary>
        private List<TransactionBlock> TakeBlocks()
        {
            List<TransactionBlock> blocks = new List<TransactionBlock>();
            if (m_ActiveBlock != null)
            {
                blocks.Add(m_ActiveBlock);
                m_ActiveBlock = null;
            }
            blocks.AddRange(m_Blocks);
            m_Blocks.Clear();
            foreach (TransactionBlock block in blocks)
            {
                block.Cancelled = true;
            }
            List<string> blockTransactions = new List<string>();
            foreach (KeyValuePair<string, PendingTransaction> pending in m_Pending)
            {
                if (pending.Value.Block != null)
                {
                    blockTransactions.Add(pending.Key);
                }
            }
            foreach (string invokeId in blockTransactions)
            {
                m_Pending.Remove(invokeId);
            }
            return blocks;
        }

        private void CancelBlocks(List<TransactionBlock> blocks)
        {
            foreach (TransactionBlock block in blocks)
            {
                TransactionBlock cancelled = block;
                Post(delegate { EndBlock(cancelled, TBLOCK_STATE.CANCEL); });
            }
        }

        private void DeliverResponse(ITransactionCallback callback, BaseTransactionInfo info)
        {
            if (callback != null)
            {
                try
                {
                    callback.OnTransactionResponse(info);
                }
                catch (Exception ex)
                {
                    TraceException(ex);
                }
            }
        }

        private void DeliverBlockState(TransactionBlock block, TBLOCK_STATE state)
        {
            if (block.Callback != null)
            {
                try
                {
                    block.Callback.OnTransactionBlockStateChange(block, state);
                }
                catch (Exception ex)
                {
                    TraceException(ex);
                }
            }
        }

        /// <summary>
        /// A block with a progress label shows its progress in the frame.
        /// </summary>
        private void ReportProgress(TransactionBlock block, bool show)
        {
            if (string.IsNullOrEmpty(block.ProgressLabel) || m_Dtm == null)
            {
                return;
            }
            short percent = 100;
            if (show && block.NumberOfTransactions > 0)
            {
                percent = (short)(block.FinishedTransactions * 100 / block.NumberOfTransactions);
            }
            try
            {
                m_Dtm.Events.OnProgress(block.ProgressLabel, percent, show);
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        #endregion

        #region connect and disconnect

        /// <summary>
        /// Sends the converter's connect request to the frame's channel (IDtmOnline.GoOnline).
        /// </summary>
        internal bool ConnectRequest()
        {
            IFdtCommunication channel;
            CWBaseXMLConverter converter;
            string invokeId = Guid.NewGuid().ToString();
            lock (m_Sync)
            {
                channel = Channel;
                converter = m_XMLConverter;
                if (channel == null || converter == null || m_CommunicationReference != ""
                    || m_ConnectInvokeId != null || m_DisconnectInvokeId != null)
                {
                    return false;
                }
                m_ConnectInvokeId = invokeId;
            }

            bool sent = false;
            try
            {
                string request = converter.ConnectRequest();
                m_Dtm.SetState(FDT_STATE.WAITING_ON_GOING_ONLINE_COMPLETED);
                sent = channel.ConnectRequest(this, invokeId, converter.ProtocolId(), request);
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }

            if (!sent)
            {
                lock (m_Sync)
                {
                    m_ConnectInvokeId = null;
                }
                m_Dtm.SetState(FDT_STATE.FDT_ST_SETCOMMPARAMETER);
            }
            return sent;
        }

        private void HandleConnectResponse(string invokeId, string response)
        {
            CWBaseXMLConverter converter;
            lock (m_Sync)
            {
                if (invokeId == null || invokeId != m_ConnectInvokeId)
                {
                    return;
                }
                m_ConnectInvokeId = null;
                converter = m_XMLConverter;
            }

            string commRef = "";
            bool connected = false;
            try
            {
                connected = converter != null && converter.ConvertIFdtCommunicationEvent_OnConnectResponse(response, ref commRef);
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
            if (!connected || string.IsNullOrEmpty(commRef))
            {
                m_Dtm.SetState(FDT_STATE.FDT_ST_SETCOMMPARAMETER);
                return;
            }

            lock (m_Sync)
            {
                m_CommunicationReference = commRef;
                m_ConnectionCount++;
            }

            // check the device before going online
            TransactionQueue queue = null;
            ITransactionCallback callback = null;
            bool validate = false;
            try
            {
                validate = QueryValidationTransactions(ref queue, ref callback) && queue != null;
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
            if (!validate)
            {
                GoneOnline();
                return;
            }

            TransactionBlock block = new TransactionBlock(queue, callback, TRANSACTION_TYPE.ACYCLIC, TRANSACTION_PRIORITY.NORMAL, TBLOCK_ATTRIBUTES.NORMAL, Guid.NewGuid().ToString(), "");
            int connection;
            lock (m_Sync)
            {
                connection = m_ConnectionCount;
            }
            block.Completed = delegate (TBLOCK_STATE state)
            {
                bool stillConnected;
                lock (m_Sync)
                {
                    stillConnected = connection == m_ConnectionCount && m_DisconnectInvokeId == null && m_CommunicationReference != "";
                }
                if (stillConnected)
                {
                    // the validator disconnects a device it refuses; an accepted one goes online
                    if (state == TBLOCK_STATE.DONE)
                    {
                        GoneOnline();
                    }
                    else
                    {
                        DisconnectRequest();
                    }
                }
            };
            QueueBlock(block, connection);
        }

        private void GoneOnline()
        {
            lock (m_Sync)
            {
                m_Online = true;
            }
            m_Dtm.SetState(FDT_STATE.ONLINE);
            m_Dtm.NotifyOnlineStateChanged(true);
        }

        /// <summary>
        /// Sends the converter's disconnect request to the channel; the module goes offline on its answer.
        /// </summary>
        public bool DisconnectRequest()
        {
            IFdtCommunication channel;
            CWBaseXMLConverter converter;
            List<TransactionBlock> cancelled;
            string invokeId = Guid.NewGuid().ToString();
            lock (m_Sync)
            {
                if (m_DisconnectInvokeId != null)
                {
                    return true;
                }
                if (m_CommunicationReference == "")
                {
                    return false;
                }
                channel = Channel;
                converter = m_XMLConverter;
                m_DisconnectInvokeId = invokeId;
                m_ConnectionCount++;
                cancelled = TakeBlocks();
            }

            string request = "";
            try
            {
                request = converter != null ? converter.DisconnectRequest() : "";
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
            m_Dtm.SetState(FDT_STATE.WAITING_ON_GOING_OFFLINE_COMPLETED);
            CancelBlocks(cancelled);

            bool sent = false;
            try
            {
                sent = channel != null && channel.DisconnectRequest(invokeId, request);
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
            if (!sent)
            {
                Post(delegate { GoneOffline(invokeId); });
            }
            return true;
        }

        private void GoneOffline(string invokeId)
        {
            bool wasOnline;
            bool prepareRelease;
            bool channelSet;
            lock (m_Sync)
            {
                if (invokeId == null || invokeId != m_DisconnectInvokeId)
                {
                    return;
                }
                m_DisconnectInvokeId = null;
                m_CommunicationReference = "";
                m_Pending.Clear();
                wasOnline = m_Online;
                m_Online = false;
                prepareRelease = m_PrepareReleasePending;
                m_PrepareReleasePending = false;
                channelSet = Channel != null;
            }
            if (channelSet)
            {
                m_Dtm.SetState(FDT_STATE.FDT_ST_SETCOMMPARAMETER);
            }
            if (wasOnline)
            {
                m_Dtm.NotifyOnlineStateChanged(false);
            }
            if (prepareRelease)
            {
                m_Dtm.NotifyPreparedToReleaseCommunication();
            }
        }

        /// <summary>
        /// IDtm.PrepareToReleaseCommunication: disconnects; the frame hears OnPreparedToReleaseCommunication when offline.
        /// </summary>
        internal bool PrepareToReleaseCommunication()
        {
            bool connected;
            lock (m_Sync)
            {
                connected = m_CommunicationReference != "";
                if (connected)
                {
                    m_PrepareReleasePending = true;
                }
            }
            if (!connected || !DisconnectRequest())
            {
                Post(delegate { m_Dtm.NotifyPreparedToReleaseCommunication(); });
            }
            return true;
        }

        /// <summary>
        /// IDtm.SetCommunication: keeps the frame's channel. False while connected.
        /// </summary>
        internal bool SetCommunication(IFdtCommunication communication)
        {
            lock (m_Sync)
            {
                if (communication == null || m_CommunicationReference != "" || m_ConnectInvokeId != null || m_DisconnectInvokeId != null)
                {
                    return false;
                }
                Channel = communication;
            }
            if (m_Dtm.CurrentState != FDT_STATE.FDT_ST_SETCOMMPARAMETER)
            {
                if (m_Dtm.CurrentState != FDT_STATE.FDT_ST_DISCONNECTDEVICE)
                {
                    m_Dtm.SetState(FDT_STATE.FDT_ST_DISCONNECTDEVICE);
                }
                m_Dtm.SetState(FDT_STATE.FDT_ST_SETCOMMPARAMETER);
            }
            return true;
        }

        /// <summary>
        /// IDtm.ReleaseCommunication: goes offline if still connected and drops the frame's channel.
        /// </summary>
        internal bool ReleaseCommunication()
        {
            string disconnectId = null;
            lock (m_Sync)
            {
                if (Channel == null)
                {
                    return false;
                }
            }
            if (DisconnectRequest())
            {
                lock (m_Sync)
                {
                    disconnectId = m_DisconnectInvokeId;
                }
                GoneOffline(disconnectId);
            }
            lock (m_Sync)
            {
                m_ConnectInvokeId = null;
                Channel = null;
            }
            m_Dtm.SetState(FDT_STATE.FDT_ST_DISCONNECTDEVICE);
            return true;
        }

        #endregion

        #region IFdtCommunicationEvents (the channel's answers)

        public void OnConnectResponse(string invokeId, string response)
        {
            Post(delegate { HandleConnectResponse(invokeId, response); });
        }

        public void OnDisconnectResponse(string invokeId, string response)
        {
            Post(delegate { GoneOffline(invokeId); });
        }

        public virtual void OnTransactionResponse(string invokeId, string response)
        {
            Post(delegate { HandleTransactionResponse(invokeId, response); });
        }

        public void OnAbort(string communicationReference)
        {
            Post(delegate
            {
                string abortId = Guid.NewGuid().ToString();
                List<TransactionBlock> cancelled;
                lock (m_Sync)
                {
                    if (m_CommunicationReference == "" || m_CommunicationReference != communicationReference)
                    {
                        return;
                    }
                    m_DisconnectInvokeId = abortId;
                    m_ConnectionCount++;
                    cancelled = TakeBlocks();
                }
                m_Dtm.SetState(FDT_STATE.WAITING_ON_GOING_OFFLINE_COMPLETED);
                CancelBlocks(cancelled);
                Post(delegate { GoneOffline(abortId); });
            });
        }

        #endregion

        #region worker thread

        private void Post(Action work)
        {
            lock (m_Sync)
            {
                if (m_Work == null)
                {
                    m_Work = new BlockingCollection<Action>();
                    BlockingCollection<Action> queue = m_Work;
                    Thread thread = new Thread(delegate () { Work(queue); });
                    thread.IsBackground = true;
                    thread.Name = "CWBaseComm";
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                }
                m_Work.Add(work);
            }
        }

        private void Work(BlockingCollection<Action> queue)
        {
            foreach (Action work in queue.GetConsumingEnumerable())
            {
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    TraceException(ex);
                }
            }
        }

        private void TraceException(Exception ex)
        {
            if (m_Tracer != null)
            {
                m_Tracer.Exception(TRACE_MODULE.TM_INTERFACE, ex);
            }
            else
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        #endregion
    }

    /// <summary>
    /// Communication module that keeps the frame's channel.
    /// </summary>
    public abstract class CWBaseCommFDTCommEvents : CWBaseComm
    {
        private IFdtCommunication _FdtCommunication;

        internal override IFdtCommunication Channel
        {
            get { return _FdtCommunication; }
            set { _FdtCommunication = value; }
        }
    }

    /// <summary>
    /// Communication module of a device DTM: checks the device after connect and serves the frame's
    /// upload and download requests (IDtmOnlineParameter).
    /// </summary>
    public abstract class CWBaseDeviceComm : CWBaseCommFDTCommEvents, ITransactionCallback
    {
        protected CWBaseDeviceComm(bool b)
        {
        }

        public virtual void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
        {
        }

        public virtual void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
        }

        protected virtual bool GetValidationTransactions(ref TransactionQueue TValidation, ref ITransactionCallback TCallback)
        {
            return false;
        }

        protected virtual void GetUploadTransactions(ref TransactionQueue TUpload, ref ITransactionCallback TCallback)
        {
        }

        protected virtual void GetDownloadTransactions(ref TransactionQueue TDownload, ref ITransactionCallback TCallback)
        {
        }

        /// <summary>
        /// Runs the upload transactions as an UPLOAD_TRANSFER block; false when not connected.
        /// </summary>
        protected virtual bool HandleIDtmOnlineParameter_UploadRequest(string invokeId, string parameterPath)
        {
            return Transfer(GetUploadTransactions, TRANSACTION_TYPE.UPLOAD_TRANSFER, invokeId, "Upload", DTMModule.NotifyUploadFinished,
                            delegate { HandleIDtmOnlineParameter_UploadRequestFailed(invokeId, parameterPath); });
        }

        protected virtual void HandleIDtmOnlineParameter_UploadRequestFailed(string invokeId, string parameterPath)
        {
        }

        /// <summary>
        /// Runs the download transactions as a DOWNLOAD_TRANSFER block; false when not connected.
        /// </summary>
        protected virtual bool HandleIDtmOnlineParameter_DownloadRequest(string invokeId, string parameterPath)
        {
            return Transfer(GetDownloadTransactions, TRANSACTION_TYPE.DOWNLOAD_TRANSFER, invokeId, "Download", DTMModule.NotifyDownloadFinished,
                            delegate { HandleIDtmOnlineParameter_DownloadRequestFailed(invokeId, parameterPath); });
        }

        protected virtual void HandleIDtmOnlineParameter_DownloadRequestFailed(string invokeId, string parameterPath)
        {
        }

        private delegate void TransactionsOf(ref TransactionQueue queue, ref ITransactionCallback callback);

        /// <summary>Runs the transactions as one block, then finished(success); none run: failed(), finished(false).</summary>
        private bool Transfer(TransactionsOf transactions, TRANSACTION_TYPE type, string invokeId, string label, Action<bool> finished, Action failed)
        {
            if (CommunicationReference == "")
            {
                return false;
            }
            TransactionQueue queue = null;
            ITransactionCallback callback = null;
            transactions(ref queue, ref callback);
            bool started = false;
            if (queue != null && queue.Count > 0 && callback != null)
            {
                TransactionBlock block = new TransactionBlock(queue, callback, type, TRANSACTION_PRIORITY.NORMAL, TBLOCK_ATTRIBUTES.NORMAL, invokeId, label);
                block.Completed = delegate (TBLOCK_STATE state) { finished(state == TBLOCK_STATE.DONE); };
                started = TransactionRequest(block);
            }
            if (!started)
            {
                failed();
                finished(false);
            }
            return true;
        }

        internal override bool QueryValidationTransactions(ref TransactionQueue queue, ref ITransactionCallback callback)
        {
            return GetValidationTransactions(ref queue, ref callback);
        }

        internal override bool OnlineParameterRequest(bool upload, string invokeId, string parameterPath)
        {
            return upload ? HandleIDtmOnlineParameter_UploadRequest(invokeId, parameterPath)
                          : HandleIDtmOnlineParameter_DownloadRequest(invokeId, parameterPath);
        }
    }

    /// <summary>
    /// Communication module of a communication DTM (the side its channels use).
    /// </summary>
    public abstract class CWBaseCommunicationComm : CWBaseComm
    {
        protected CWBaseCommunicationComm(bool b)
        {
        }
    }

    /// <summary>
    /// Converts between the DTM's transactions and the channel's protocol XML; the project derives its converter.
    /// </summary>
    public abstract class CWBaseXMLConverter
    {
        protected CWBaseXMLConverter()
        {
        }

        /// <summary>The communication module the converter is installed in.</summary>
        public CWBaseComm CommModule { get; internal set; }

        public virtual string ProtocolId()
        {
            return "";
        }

        /// <summary>XML for IFdtCommunication.ConnectRequest.</summary>
        public virtual string ConnectRequest()
        {
            return "";
        }

        /// <summary>XML for IFdtCommunication.DisconnectRequest.</summary>
        public virtual string DisconnectRequest()
        {
            return "";
        }

        /// <summary>
        /// Reads the channel's connect answer: true with the communication reference of its
        /// ConnectResponse, false when it holds a CommunicationError or no reference.
        /// </summary>
        public virtual bool ConvertIFdtCommunicationEvent_OnConnectResponse(string response, ref string CommRef)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(response);
                if (doc.SelectSingleNode("//*[local-name()='CommunicationError']") != null)
                {
                    return false;
                }
                XmlNode node = doc.SelectSingleNode("//*[local-name()='ConnectResponse']/@*[local-name()='communicationReference']");
                if (node != null && node.Value != "")
                {
                    CommRef = node.Value;
                    return true;
                }
            }
            catch (XmlException)
            {
            }
            return false;
        }

        public virtual bool ConvertIFdtCommunicationEvent_OnTransactionResponse(BaseTransactionInfo info)
        {
            return true;
        }

        /// <summary>Builds info.FieldbusFrameRequest; false = nothing to send.</summary>
        public virtual bool ConvertTransactionRequest(BaseTransactionInfo TInfo)
        {
            return false;
        }

        public virtual bool ConvertFailedTransactionResponse(BaseTransactionInfo TInfo, COMMUNICATION_ERROR error)
        {
            return false;
        }

        public virtual string ConvertConnectResponse(bool bResult, BaseConnectInfo CInfo)
        {
            return "";
        }

        public virtual string ConvertDisconnectResponse(bool bResult, BaseConnectInfo CInfo)
        {
            return "";
        }

        public virtual BaseTransactionInfo ConvertTransactionRequest(CWChannel channel, string invokeId, string fieldbusFrame)
        {
            return null;
        }

        public virtual bool ConvertTransactionResponse(BaseTransactionInfo info)
        {
            return false;
        }

        public virtual string GetCommRefInTransaction(string strXMLTransactionDoc)
        {
            return "";
        }
    }

    /// <summary>
    /// Channel of a communication DTM. This stand-in hosts no child connections: GetCommInfo and
    /// GetCommCallback find none.
    /// </summary>
    public abstract class CWChannel
    {
        private readonly CWBaseDTM m_Dtm;
        private readonly CWBaseComm m_Comm;
        private readonly CWBaseBusinessObject m_Bo;

        protected CWChannel(string name, CWBaseDTM dtm, CWBaseComm comm, CWBaseBusinessObject bo, bool b, params string[] protocols)
        {
            m_Dtm = dtm;
            m_Comm = comm;
            m_Bo = bo;
        }

        public CWBaseDTM DTMModule { get { return m_Dtm; } }

        public CWBaseComm CommModule { get { return m_Comm; } }

        public CWBaseBusinessObject BOModule { get { return m_Bo; } }

        protected CWTracer Tracer { get { return m_Dtm != null ? m_Dtm.Tracer : null; } }

        public CWBaseXMLConverter XMLConverter { get { return m_Comm != null ? m_Comm.XMLConverter : null; } }

        protected virtual void Dispose(bool Disposing)
        {
        }

        protected virtual bool Handle_OnConnectResponse(bool bResult, BaseConnectInfo CInfo)
        {
            return bResult;
        }

        protected virtual bool HandleIFdtCommunication_TransactionRequest(string invokeId, string fieldbusFrame)
        {
            return false;
        }

        protected virtual bool HandleIFdtChannelSubTopology_ScanRequest(string invokeId)
        {
            return false;
        }

        protected virtual bool HandleIFdtChannelScan_ScanRequest(string invokeId, string request)
        {
            return false;
        }

        protected BaseConnectInfo GetCommInfo(string commRef)
        {
            return null;
        }

        protected IFdtCommunicationEvents GetCommCallback(string commRef)
        {
            return null;
        }
    }

    /// <summary>
    /// The DTM's FDT calls that reach its communication module.
    /// </summary>
    public abstract partial class CWBaseDTM : IDtmOnlineParameter, IDtmOnline
    {
        public bool SetCommunication(IFdtCommunication communication)
        {
            return CommModule != null && CommModule.SetCommunication(communication);
        }

        /// <summary>
        /// Goes offline; the frame hears OnPreparedToReleaseCommunication once the channel is no longer used.
        /// </summary>
        public virtual bool PrepareToReleaseCommunication()
        {
            if (CommModule != null)
            {
                return CommModule.PrepareToReleaseCommunication();
            }
            NotifyPreparedToReleaseCommunication();
            return true;
        }

        public bool ReleaseCommunication()
        {
            return CommModule != null && CommModule.ReleaseCommunication();
        }

        public bool UploadRequest(string invokeId, string parameterPath)
        {
            return CommModule != null && CommModule.OnlineParameterRequest(true, invokeId, parameterPath);
        }

        public bool DownloadRequest(string invokeId, string parameterPath)
        {
            return CommModule != null && CommModule.OnlineParameterRequest(false, invokeId, parameterPath);
        }

        /// <summary>
        /// Connects through the frame's channel; online once the device is checked.
        /// </summary>
        public bool GoOnline()
        {
            return CommModule != null && CommModule.ConnectRequest();
        }

        internal void NotifyOnlineStateChanged(bool online)
        {
            FrameEvents?.OnOnlineStateChanged(SystemTag, online);
        }

        internal void NotifyPreparedToReleaseCommunication()
        {
            FrameEvents?.OnPreparedToReleaseCommunication(SystemTag);
        }

        internal void NotifyUploadFinished(bool success)
        {
            FrameEvents?.OnUploadFinished(SystemTag, success);
        }

        internal void NotifyDownloadFinished(bool success)
        {
            FrameEvents?.OnDownloadFinished(SystemTag, success);
        }
    }
}
