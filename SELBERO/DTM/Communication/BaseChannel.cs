/*
 * Base class for channels that relay fieldbus transactions and scans between the frame container
 * and the communication module. A transaction request is turned into a TransactionInfo by the
 * channel's XML converter, given its connect info and passed to CommModule together with one
 * shared response handler. That handler, OnTransactionResponse, later converts the reply and
 * passes it to the callback registered for the same comm reference. Scan requests of both kinds
 * end in StartScan, which returns false unless a subclass overrides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Dtm;
using SELBERO.DTM.General;
using Jigfdt.Fdt100;

namespace SELBERO.DTM.Communication
{
    /// <summary>
    /// This class is the base channel without any IO Link implementaion.
    /// </summary>
    public abstract class BaseChannel : CWGenericBase.CWChannel
    {
        #region variables

        /// <summary>
        /// Created once in the constructor, so every request hands CommModule the same delegate
        /// instance; Dispose sets it to null.
        /// </summary>
        private Action<TransactionInfo> m_ResponseDelegate;

        private List<string> m_SupportedProtocols;

        #endregion

        #region constructors

        public BaseChannel(string name, CommDTM dtm, params string[] supportedprotocols) : base(name, dtm, dtm.CommModule, dtm.BOModule, false, supportedprotocols)
        {
            m_ResponseDelegate = new Action<TransactionInfo>(OnTransactionResponse);
            // Holds the protocols passed to the constructor; index 0 is the protocol for the
            // parameterless scan, and the list is also the allow-list for bus categories in scan
            // requests.
            m_SupportedProtocols = new List<string>(supportedprotocols);
        }

        #endregion

        #region functions

        protected override void Dispose(bool Disposing)
        {
            m_ResponseDelegate = null;
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Both scan handlers return this result directly, so without an override every scan
        /// request reports false.
        /// </summary>
        protected virtual bool StartScan(string invokeid, string protocolid)
        {
            return false;
        }

        #endregion

        #region properties

        /// <summary>
        /// Casts the base module to the concrete type on each access; a base module of another type
        /// throws InvalidCastException here.
        /// </summary>
        public new CommunicationComm CommModule => (CommunicationComm)base.CommModule;

        public new BaseBo BOModule => (BaseBo)base.BOModule;

        public new CommDTM DTMModule => (CommDTM)base.DTMModule;

        /// <summary>
        /// A plain bool, so it starts false and the parameterless scan returns false until a
        /// subclass sets it.
        /// </summary>
        protected bool SupportFdt12Scan { get; set; }

        #endregion

        #region impl_CWCommChannel

        protected override bool Handle_OnConnectResponse(bool bResult, CWGenericBase.BaseConnectInfo CInfo)
        {
            return base.Handle_OnConnectResponse(bResult, CInfo);
        }

        protected override bool HandleIFdtCommunication_TransactionRequest(string invokeId, string fieldbusFrame)
        {
            var bRetVal = false;

            // With any other converter type the request is refused and CommModule is never called.
            if (XMLConverter is BaseXMLConverter)
            {
                // "as" turns a result of another type into null, which makes the request fail.
                var info = XMLConverter.ConvertTransactionRequest(this, invokeId, fieldbusFrame) as TransactionInfo;
                bRetVal = (info != null);
                if (bRetVal == true)
                {
                    var cInfo = GetCommInfo(info.CommRef);
                    info.ConnectInfo = cInfo;
                    // The return value only says whether the request was accepted; the reply
                    // arrives later through m_ResponseDelegate.
                    bRetVal = CommModule.TransactionRequest(info, m_ResponseDelegate);
                }
            }

            return bRetVal;
        }

        protected override bool HandleIFdtChannelSubTopology_ScanRequest(string invokeId)
        {
            var bret = false;
            try
            {
                Tracer.TraceIn();

                if (SupportFdt12Scan)
                {
                    // With an empty protocol list this index throws; the catch below logs it and
                    // the method returns false.
                    bret = StartScan(invokeId, m_SupportedProtocols[0]);
                }

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so TraceOut is skipped and the caller just
                // gets false.
                Tracer.Exception(CWGenericBase.TRACE_MODULE.CHANNEL, ex);
            }
            return bret;
        }

        protected override bool HandleIFdtChannelScan_ScanRequest(string invokeId, string request)
        {
            var bret = false;
            try
            {
                Tracer.TraceIn();


                var document = new XmlFdtDocument();
                document.LoadXml(request);
                // If there is no ScanMode element the method returns false without scanning.
                var node = document.SelectSingleNode("//x:FDT/x:ScanMode") as System.Xml.XmlElement;
                if (node != null)
                {
                    // A missing attribute gives "", which matches only if "" is among the
                    // supported protocols.
                    var protocol = XmlFdtDocument.GetAttributeValue(node, "fdt:busCategory", "");
                    // Matching ignores case, so a busCategory of "ABC" matches a supported entry
                    // "abc", and StartScan gets the request's spelling.
                    if (m_SupportedProtocols.Contains(protocol, StringComparer.OrdinalIgnoreCase))
                    {
                        bret = StartScan(invokeId, protocol);
                    }
                }
                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.CHANNEL, ex);
            }
            return bret;
        }

        protected virtual void OnTransactionResponse(TransactionInfo info)
        {
            // If no callback is registered for this comm reference, the response is dropped
            // without being converted.
            var commcallback = GetCommCallback(info.CommRef);
            if (commcallback != null)
            {
                // The frame is forwarded only if the converter reports success.
                if (XMLConverter.ConvertTransactionResponse(info))
                {
                    commcallback.OnTransactionResponse(info.InvokeID, info.FieldbusFrameResponse);
                }
            }
        }
        #endregion
    }
}
