/*
 * Abstract device communication layer that turns the business object's command lists into queued
 * transaction blocks for upload, download and post-connect reads. Protocol helpers (XML converter
 * and connect validator) come from the overridable GetCommunicationHelpers. With a single
 * supported protocol they are built once, on the first running state; with several, the protocol
 * is re-detected on each offline state and the helpers are rebuilt when it changes. When the
 * validator reports success, the connect commands are read in one block. Request invoke ids are
 * tracked so callers can tell which upload or download is pending.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using CWGenericBase;
using CWBaseDefinitions;
using Jigfdt.Fdt100;

namespace SELBERO.DTM.Communication
{
    [ComVisible(false)]
    public abstract partial class DeviceComm : CWBaseDeviceComm
    {
        /// <summary>
        /// Created by GetCommunicationHelpers in OnStateChange; its ValidateFinished is subscribed
        /// there and unsubscribed before it is disposed, either on release or when the protocol
        /// changes.
        /// </summary>
        ConnectValidator m_ConnectValidator;
        /// <summary>
        /// Makes the single-protocol helper setup run only on the first transition to the running
        /// state.
        /// </summary>
        bool m_RunningStateReached = false;
        /// <summary>
        /// Cached result of the reflection lookup in FdtCommunication; cleared on every running or
        /// offline transition so it is read again.
        /// </summary>
        IFdtCommunication m_FdtCommunication;
        FieldInfo m_FdtCommunicationFieldInfo;

        public static string FactoryGetSupportedProtocolId(IFdtCommunication fdtcommunication)
        {
            string protocolid = "";

            try
            {
                // Takes the busCategory attribute of the first BusCategory node in the
                // supported-protocols XML; any exception, such as a missing node or attribute,
                // leaves the result as "".
                System.Xml.XmlNode xmlNode = new XmlSeeker(fdtcommunication.GetSupportedProtocols()).SelectSingleNode("//x:FDT/fdt:BusCategories/fdt:BusCategory");
                protocolid = (xmlNode as System.Xml.XmlElement).Attributes["busCategory"].Value;
            }
            catch (Exception) { }

            return protocolid;
        }

        #region instance variables
        /// <summary>
        /// GUID of the last post-connect read block, assigned in ConnectValidator_ValidateFinished.
        /// </summary>
        string m_InitalUploadBlockGuid = "";
        /// <summary>
        /// Invoke ids of the pending upload and download requests; "" when none, cleared on failure
        /// or through the Reset methods.
        /// </summary>
        string m_UploadRequestId = "";
        string m_DownloadRequestId = "";

        /// <summary>
        /// The first entry is the default protocol; more than one entry switches to protocol
        /// detection on each offline transition.
        /// </summary>
        List<string> m_SupportProtocolIdList = new List<string>();
        /// <summary>
        /// Stays "" in single-protocol mode, so there IsCmdSupported passes only commands whose own
        /// ProtocolId is empty.
        /// </summary>
        string m_CurrentProtocolId = "";
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceComm(params string[] supportedprotocolids)
            : base(false)
        {
            m_SupportProtocolIdList.AddRange(supportedprotocolids);
        }

        protected override void OnRelease()
        {
            try
            {
                Tracer.TraceIn();

                // Unsubscribes before disposing so the validator can no longer trigger
                // ConnectValidator_ValidateFinished; exceptions are traced, not rethrown.
                if (m_ConnectValidator != null)
                {
                    m_ConnectValidator.ValidateFinished -= new DelegateValidateFinished(ConnectValidator_ValidateFinished);
                    m_ConnectValidator.Dispose();
                    m_ConnectValidator = null;
                }

                base.OnRelease();

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TM_INTERFACE, ex);
            }
        }

        /// <summary>
        /// Gives OnStateChange a private way to assign the base converter.
        /// </summary>
        private new CWBaseXMLConverter SetXMLConverter { set { base.SetXMLConverter = value; } }

        /// <summary>
        /// Reads the private "_FdtCommunication" field of CWBaseCommFDTCommEvents by reflection,
        /// caching the FieldInfo; yields null if the field is absent or does not hold an
        /// IFdtCommunication.
        /// </summary>
        private IFdtCommunication FdtCommunication{
            get
            {
                if (m_FdtCommunication == null)
                {
                    if (m_FdtCommunicationFieldInfo == null)
                    {
                        m_FdtCommunicationFieldInfo = typeof(CWBaseCommFDTCommEvents).GetField("_FdtCommunication", BindingFlags.Instance | BindingFlags.NonPublic);
                    }
                    if (m_FdtCommunicationFieldInfo != null)
                    {
                        m_FdtCommunication = m_FdtCommunicationFieldInfo.GetValue(this) as IFdtCommunication;
                    }
                }

                return m_FdtCommunication;
            }
        }

        protected override bool GetValidationTransactions(ref TransactionQueue TValidation, ref ITransactionCallback TCallback)
        {
            bool bRetVal = false;

            try
            {
                Tracer.TraceIn();
                // Without a validator no validation queue is supplied and false is returned.
                if (m_ConnectValidator != null)
                {
                    TValidation = m_ConnectValidator.GetValidationTransactions();
                    TCallback = m_ConnectValidator;

                    bRetVal = true;
                }
                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TM_INTERFACE, ex);
            }

            return bRetVal;
        }

        protected override void GetUploadTransactions(ref TransactionQueue TUpload, ref ITransactionCallback TCallback)
        {
            TUpload = GetUploadTransactions();
            // The business object receives the responses of upload transactions, as it does for
            // downloads below.
            TCallback = BOModule;
        }

        protected override void GetDownloadTransactions(ref TransactionQueue TDownload, ref ITransactionCallback TCallback)
        {
            TDownload = GetDownloadTransactions();
            TCallback = BOModule;
        }

        protected override void OnInitialized()
        {
            try
            {
                Tracer.TraceIn();
                base.OnInitialized();
                PacDelegates delegates = DTMModule.Delegates;
                // Delegate.Combine appends OnStateChange so handlers already registered keep
                // running.
                delegates.DelegateStateChanged = (DelegateStateChanged)Delegate.Combine(delegates.DelegateStateChanged, new DelegateStateChanged(OnStateChange));
                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TM_INTERFACE, ex);
            }
        }

        /// <summary>
        /// Example with protocols ["A", "B"]: going offline while the communication reports "B"
        /// sets "B" and builds helpers for "B"; a later offline where nothing is reported falls
        /// back to "A" and rebuilds; reporting "B" while "B" is current changes nothing.
        /// </summary>
        private void OnStateChange(FDT_STATE oldState, FDT_STATE newState)
        {
            try
            {
                Tracer.TraceIn();

                switch (newState)
                {
                    case FDT_STATE.FDT_STATE_RUNNING:
                        // Clearing the cache makes FdtCommunication read the field again; only the
                        // offline branch below reads it.
                        m_FdtCommunication = null;

                        if (!m_RunningStateReached)
                        {
                            m_RunningStateReached = true;

                            // Zero or one supported protocols use the overload without a protocol
                            // id, which takes the first listed entry.
                            if (m_SupportProtocolIdList.Count <= 1)
                            {
                                CWBaseXMLConverter xmlconverter = null;
                                GetCommunicationHelpers(out xmlconverter, out m_ConnectValidator);
                                SetXMLConverter = xmlconverter;
                                if (m_ConnectValidator != null)
                                {
                                    m_ConnectValidator.ValidateFinished += new DelegateValidateFinished(ConnectValidator_ValidateFinished);
                                }
                            }
                        }
                        break;
                    case FDT_STATE.FDT_STATE_OFFLINE:
                        m_FdtCommunication = null;

                        if (m_SupportProtocolIdList.Count > 1)
                        {
                            string protocolid = "";
                            if (FdtCommunication != null)
                            {
                                protocolid = FactoryGetSupportedProtocolId(FdtCommunication);
                            }
                            if (string.IsNullOrEmpty(protocolid))
                            {
                                protocolid = m_SupportProtocolIdList[0];
                            }

                            if (protocolid != m_CurrentProtocolId)
                            {
                                m_CurrentProtocolId = protocolid;

                                // The old validator is detached and disposed before its
                                // replacement is created, so only the validator for the current
                                // protocol can start connect reads.
                                if (m_ConnectValidator != null)
                                {
                                    m_ConnectValidator.ValidateFinished -= new DelegateValidateFinished(ConnectValidator_ValidateFinished);
                                    m_ConnectValidator.Dispose();
                                    m_ConnectValidator = null;
                                }

                                CWBaseXMLConverter xmlconverter = null;

                                GetCommunicationHelpers(protocolid,out xmlconverter, out m_ConnectValidator);

                                SetXMLConverter = xmlconverter;
                                if (m_ConnectValidator != null)
                                {
                                    m_ConnectValidator.ValidateFinished += new DelegateValidateFinished(ConnectValidator_ValidateFinished);
                                }
                            }
                        }
                        break;
                }

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TM_INTERFACE, ex);
            }
        }

        protected override bool HandleIDtmOnlineParameter_UploadRequest(string invokeId, string parameterPath)
        {
            bool bRetVal = false;

            try
            {
                Tracer.TraceIn();

                // The id is stored before the base call and cleared again if the request could not
                // start, in which case a read-error message is raised.
                m_UploadRequestId = invokeId;
                bRetVal = base.HandleIDtmOnlineParameter_UploadRequest(invokeId, parameterPath);

                if (!bRetVal)
                {
                    m_UploadRequestId = "";

                    string error = General.ToolFunctions.GetLabel(DTMModule.Resource, "GLOBAL", "MsgReadError", "MsgReadError", "NO CONNECTION", true);
                    DTMModule.Events.OnErrorMessage(error);
                }

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TM_INTERFACE, ex);
            }

            return bRetVal;
        }

        protected override void HandleIDtmOnlineParameter_UploadRequestFailed(string invokeId, string parameterPath)
        {
            try
            {
                Tracer.TraceIn();

                m_UploadRequestId = "";

                string error = General.ToolFunctions.GetLabel(DTMModule.Resource, "GLOBAL", "MsgReadError", "MsgReadError", "START FAILED", true);
                DTMModule.Events.OnErrorMessage(error);

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TM_INTERFACE, ex);
            }
        }

        protected override bool HandleIDtmOnlineParameter_DownloadRequest(string invokeId, string parameterPath)
        {
            bool bRetVal = false;

            try
            {
                Tracer.TraceIn();

                m_DownloadRequestId = invokeId;

                // PrepareDownload must succeed before the base request runs; if it fails, false is
                // returned with no message and m_DownloadRequestId keeps invokeId.
                bRetVal = BOModule.PrepareDownload();
                if (bRetVal)
                {
                    bRetVal = base.HandleIDtmOnlineParameter_DownloadRequest(invokeId, parameterPath);
                    if (!bRetVal)
                    {
                        m_DownloadRequestId = "";

                        string error = General.ToolFunctions.GetLabel(DTMModule.Resource, "GLOBAL", "MsgWriteError", "MsgWriteError", "NO CONNECTION", true);
                        DTMModule.Events.OnErrorMessage(error);
                    }
                }

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TM_INTERFACE, ex);
            }

            return bRetVal;
        }

        protected override void HandleIDtmOnlineParameter_DownloadRequestFailed(string invokeId, string parameterPath)
        {
            try
            {
                Tracer.TraceIn();

                m_DownloadRequestId = "";

                string error = General.ToolFunctions.GetLabel(DTMModule.Resource, "GLOBAL", "MsgWriteError", "MsgWriteError", "START FAILED", true);
                DTMModule.Events.OnErrorMessage(error);

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(TRACE_MODULE.TM_INTERFACE, ex);
            }
        }

        protected virtual void GetCommunicationHelpers(out CWBaseXMLConverter xmlconverter, out ConnectValidator connectvalidator)
        {
            // Uses the first supported protocol.
            GetCommunicationHelpers(m_SupportProtocolIdList[0],out xmlconverter, out connectvalidator);
        }

        /// <summary>
        /// Base version supplies neither helper, so without an override GetValidationTransactions
        /// returns false and no post-connect reads occur.
        /// </summary>
        protected virtual void GetCommunicationHelpers(string protocolid, out CWBaseXMLConverter xmlconverter, out ConnectValidator connectvalidator)
        {
            xmlconverter = null;
            connectvalidator = null;
        }

        /// <summary>
        /// Hook called after every validation, successful or not, following any connect-read
        /// request.
        /// </summary>
        protected virtual void OnConnectValidateFinished(bool success)
        {
        }

        #region public methods

        /// <summary>
        /// Queues reads in three passes: priority commands, upload commands (marked TT_DYNAMIC),
        /// then connect commands, each filtered by the current protocol. Hashkey + "_" + Hashkey2
        /// deduplicates across passes, so if a priority and an upload command both have keys "A"
        /// and "1", only the priority read is queued.
        /// </summary>
        public TransactionQueue GetUploadTransactions()
        {
            TransactionQueue transactionqueue = new TransactionQueue();

            string commref = this.CommunicationReference;

            SELBERO.DTM.BusinessObject.BaseBo bomodule = BOModule;
            System.Collections.ArrayList uploadcmdlist = bomodule.UploadCmdList;
            System.Collections.ArrayList connectcmdlist = bomodule.ConnectCmdList;
            List<Cmds.BaseCmd> prioCmdlist = bomodule.PriorityCmdList;
            List<string> hashkeylist = new List<string>();

            foreach (Cmds.BaseCmd cmd in prioCmdlist)
            {
                if (cmd.IsCmdSupported(m_CurrentProtocolId) && !hashkeylist.Contains(cmd.Hashkey + "_" + cmd.Hashkey2))
                {
                    transactionqueue.Enqueue(cmd.GetReadTransaction(commref));
                    hashkeylist.Add(cmd.Hashkey + "_" + cmd.Hashkey2);
                }
            }

            for (int ii = 0; ii < uploadcmdlist.Count; ii++)
            {
                Cmds.BaseCmd cmd = (Cmds.BaseCmd)uploadcmdlist[ii];
                if (cmd.IsCmdSupported(m_CurrentProtocolId) && !hashkeylist.Contains(cmd.Hashkey + "_" + cmd.Hashkey2))
                {
                    TransactionInfo info = cmd.GetReadTransaction(commref);
                    info.Type = TRANSACTION_TYPE.TT_DYNAMIC;
                    transactionqueue.Enqueue(info);

                    hashkeylist.Add(cmd.Hashkey + "_" + cmd.Hashkey2);
                }
            }
            for (int ii = 0; ii < connectcmdlist.Count; ii++)
            {
                Cmds.BaseCmd cmd = (Cmds.BaseCmd)connectcmdlist[ii];
                if (cmd.IsCmdSupported(m_CurrentProtocolId) && !hashkeylist.Contains(cmd.Hashkey + "_" + cmd.Hashkey2))
                {
                    transactionqueue.Enqueue(cmd.GetReadTransaction(commref));
                    hashkeylist.Add(cmd.Hashkey + "_" + cmd.Hashkey2);
                }
            }

            return transactionqueue;
        }

        public TransactionQueue GetDownloadTransactions()
        {
            TransactionQueue transactionqueue = new TransactionQueue();

            SELBERO.DTM.BusinessObject.BaseBo bomodule = BOModule;
            // If the device variables do not validate, an empty queue is returned.
            if (bomodule.ValidateDeviceVariables())
            {
                string commref = this.CommunicationReference;

                System.Collections.ArrayList downloadcmdlist = bomodule.DownloadCmdList;
                System.Collections.ArrayList connectcmdlist = bomodule.ConnectCmdList;
                List<Cmds.BaseCmd> prioCmdlist = bomodule.PriorityCmdList;
                List<string> hashkeylist = new List<string>();

                // Priority reads are filtered only by IsValidForDeviceWrite, not by protocol.
                foreach (Cmds.BaseCmd cmd in prioCmdlist)
                {
                    if (cmd.IsValidForDeviceWrite && !hashkeylist.Contains(cmd.Hashkey + "_" + cmd.Hashkey2))
                    {
                        transactionqueue.Enqueue(cmd.GetReadTransaction(commref));
                        hashkeylist.Add(cmd.Hashkey + "_" + cmd.Hashkey2);
                    }
                }

                // Write transactions are not deduplicated and do not record their keys, so a
                // connect read with the same keys as a write is still queued after it.
                for (int ii = 0; ii < downloadcmdlist.Count; ii++)
                {
                    Cmds.BaseCmd cmd = (Cmds.BaseCmd)downloadcmdlist[ii];
                    if (cmd.IsValidForDeviceWrite && cmd.DownloadSupported && cmd.IsCmdSupported(m_CurrentProtocolId))
                    {
                        TransactionInfo info = cmd.GetWriteTransaction(commref);
                        info.Type = TRANSACTION_TYPE.TT_DOWNLOAD;
                        transactionqueue.Enqueue(info);
                    }
                }
                for (int ii = 0; ii < connectcmdlist.Count; ii++)
                {
                    Cmds.BaseCmd cmd = (Cmds.BaseCmd)connectcmdlist[ii];
                    if (cmd.IsValidForDeviceWrite && cmd.IsCmdSupported(m_CurrentProtocolId) && !hashkeylist.Contains(cmd.Hashkey + "_" + cmd.Hashkey2))
                    {
                        transactionqueue.Enqueue(cmd.GetReadTransaction(commref));
                        hashkeylist.Add(cmd.Hashkey + "_" + cmd.Hashkey2);
                    }
                }
            }
            return transactionqueue;
        }

        internal bool PerformUpload()
        {
            bool bRetVal = false;

            // Nothing is requested without a communication reference; GetUploadTransactions always
            // returns a queue, and every block gets a new GUID.
            if (this.CommunicationReference != "")
            {
                TransactionQueue t = GetUploadTransactions();
                SELBERO.DTM.BusinessObject.BaseBo bomodule = BOModule;

                if (t != null)
                    bRetVal = base.TransactionRequest(new TransactionBlock(t, bomodule, TRANSACTION_TYPE.TT_DYNAMIC, TRANSACTION_PRIORITY.TP_ACYCLIC_NORMAL, TBLOCK_ATTRIBUTES.NONE, Guid.NewGuid().ToString(), "Upload"));
            }

            return bRetVal;
        }

        internal bool PerformDownload()
        {
            bool bRetVal = false;

            if (this.CommunicationReference != "")
            {
                TransactionQueue t = GetDownloadTransactions();
                SELBERO.DTM.BusinessObject.BaseBo bomodule = BOModule;

                // PrepareDownload is called after the queue is built, and the block is requested
                // only if it succeeds.
                if (bomodule.PrepareDownload() && t != null)
                    bRetVal = base.TransactionRequest(new TransactionBlock(t, bomodule, TRANSACTION_TYPE.TT_DOWNLOAD, TRANSACTION_PRIORITY.TP_ACYCLIC_NORMAL, TBLOCK_ATTRIBUTES.NONE, Guid.NewGuid().ToString(), "Download"));
            }

            return bRetVal;
        }

        internal void ResetUploadRequestId()
        {
            m_UploadRequestId = "";
        }

        internal void ResetDownloadRequestId()
        {
            m_DownloadRequestId = "";
        }

        #endregion

        #region public properties

        /// <summary>
        /// Casts the base module to BaseBo; an unrelated module type throws InvalidCastException.
        /// </summary>
        public SELBERO.DTM.BusinessObject.BaseBo BOModule { get { return (SELBERO.DTM.BusinessObject.BaseBo)base.BOModule; } }

        public ConnectValidator ConnectValidator { get { return m_ConnectValidator; } }

        public string InitalUploadBlockGuid { get { return m_InitalUploadBlockGuid; } }

        public string UploadRequestId { get { return m_UploadRequestId; } }

        public string DownloadRequestId { get { return m_DownloadRequestId; } }

        public string CurrentProtocolId { get { return m_CurrentProtocolId; } }

        #endregion


        #region events

        private void ConnectValidator_ValidateFinished(object source, bool success)
        {

            // On success, reads of all connect commands supported by the current protocol go out
            // as one TT_ACYLIC block, without deduplication; its GUID is kept in
            // InitalUploadBlockGuid and the request result is ignored.
            if (success)
            {
                SELBERO.DTM.BusinessObject.BaseBo bomodule = BOModule;
                TransactionQueue transactionqueue = new TransactionQueue();
                foreach (Cmds.BaseCmd cmd in bomodule.ConnectCmdList)
                {
                    if (cmd.IsCmdSupported(m_CurrentProtocolId))
                        transactionqueue.Enqueue(cmd.GetReadTransaction(base.CommunicationReference));
                }
                m_InitalUploadBlockGuid = Guid.NewGuid().ToString();
                base.TransactionRequest(new TransactionBlock(transactionqueue, bomodule, TRANSACTION_TYPE.TT_ACYLIC, TRANSACTION_PRIORITY.TP_ACYCLIC_NORMAL, TBLOCK_ATTRIBUTES.NONE, m_InitalUploadBlockGuid, ""));
            }

            OnConnectValidateFinished(success);
        }

        #endregion
    }
}
