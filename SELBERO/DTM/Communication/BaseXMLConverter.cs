/*
 * Turns FDT communication responses, given as XML strings, into results for the device type
 * manager. When the base class rejects a connect response, the code looks for a communicationError
 * attribute and passes its text to OnConnectRequestFailed. If there is no such attribute it passes
 * "Unknown error", and if reading fails it passes the exception message. A transaction response is
 * loaded into an XmlFdtDocument and checked first by SetCommunicationError. It goes to the
 * subclass's DeviceConvertTransactionResponse only when no CommunicationError element is present.
 * TransactionInfo carries the response text in and the error code and ErrorInfo text out.
 */
using System;

using SELBERO.DTM.General;

using CWGenericBase;
using CWBaseDefinitions;

using System.Xml;
using System.Xml.XPath;

namespace SELBERO.DTM.Communication
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class BaseXMLConverter : CWBaseXMLConverter
    {
        /// <summary>
        /// Receives the failure text of a connect response that the base conversion rejected.
        /// </summary>
        public delegate void DelegateOnConnectRequestFailed(String reason);
        public event DelegateOnConnectRequestFailed OnConnectRequestFailed;

        public override bool ConvertIFdtCommunicationEvent_OnConnectResponse(String response, ref String CommRef)
        {
            bool success = false;

            // The base conversion decides success; the failure event is raised only when it
            // returns false and a handler is attached.
            success = base.ConvertIFdtCommunicationEvent_OnConnectResponse(response, ref CommRef);
            if ((!success)&&(OnConnectRequestFailed != null))
            {
                String reason = "Unknown error";

                try
                {
                    XmlSeeker seeker = new XmlSeeker(response);
                    // Reads the attribute of the CommunicationError element under the FDT root. If
                    // the response holds none, reason keeps "Unknown error"; a parse failure
                    // replaces reason with the exception message.
                    XmlNode node = seeker.SelectSingleNode("//x:FDT/fdt:CommunicationError/@communicationError");

                    if (node != null)
                    {
                        reason = node.Value;
                    }

                }
                catch (Exception ex)
                {
                    reason = ex.Message;
                }

                OnConnectRequestFailed(reason);
            }

            return success;
        }
        
        /// <summary>
        /// Sealed so every subclass keeps the error check ahead of its own parsing. Every path that
        /// completes returns true, and the outcome is reported through CommError and ErrorInfo. A
        /// baseinfo that is not a TransactionInfo gets eFieldBusSpecific with no error text.
        /// </summary>
        public sealed override bool ConvertIFdtCommunicationEvent_OnTransactionResponse(CWGenericBase.BaseTransactionInfo baseinfo)
        {
            TransactionInfo info = baseinfo as TransactionInfo;

            try
            {
                if (info != null)
                {
                    if (!String.IsNullOrEmpty(info.FieldbusFrameResponse))
                    {
                        XmlFdtDocument xmldoc = new XmlFdtDocument();

                        // LoadXml throws on malformed text; the catch below turns that into
                        // eFieldBusSpecific with the exception message in ErrorInfo.
                        xmldoc.LoadXml(info.FieldbusFrameResponse);

                        // Check CommunicationError
                        if (SetCommunicationError(info, xmldoc) == false)
                        {
                            // Device specific response
                            DeviceConvertTransactionResponse(info, xmldoc);
                        }
                    }
                    else
                    {
                        SetFatalCommunicationError(info, "ConvertIFdtCommunicationEvent_OnTransactionResponse: Empty FieldbusFrameResponse");
                    }
                }
                else
                {
                    baseinfo.CommError = COMMUNICATION_ERROR.eFieldBusSpecific;
                }
            }
            catch (Exception ex)
            {
                baseinfo.CommError = COMMUNICATION_ERROR.eFieldBusSpecific;

                if (info != null)
                {
                    info.ErrorInfo = "ConvertIFdtCommunicationEvent_OnTransactionResponse Exception: " + ex.Message;
                }
            }

            return true;
        }

        /// <summary>
        /// Called only when the response carries no CommunicationError element; implementations
        /// take the device data from xmldoc into info.
        /// </summary>
        protected abstract void DeviceConvertTransactionResponse(TransactionInfo info, XmlFdtDocument xmldoc);

        /// <summary>
        /// Returns true when the response must not be treated as device data. CommError is reset to
        /// eUndefined, then set from the communicationError attribute, or to eXMLError if the query
        /// throws. For example, communicationError="busy" gives eBusy and true, and an unrecognised
        /// value gives eXMLError and true. A document without the element leaves eUndefined and
        /// returns false.
        /// </summary>
        protected bool SetCommunicationError(TransactionInfo info, XmlFdtDocument xmldoc)
        {
            info.CommError = (COMMUNICATION_ERROR)COMMUNICATION_ERROR.eUndefined;

            XmlElement el = null;

            try
            {
                el = xmldoc.SelectSingleNode("//x:FDT/fdt:CommunicationError") as XmlElement;
            }
            catch (Exception ex)
            {
                info.CommError = COMMUNICATION_ERROR.eXMLError;
                info.ErrorInfo = "Exception: " + ex.Message;
            }

            if (el != null)
            {
                switch (XmlFdtDocument.GetAttributeValue(el, "communicationError", ""))
                {
                    case "abort":
                        info.CommError = COMMUNICATION_ERROR.eAbort;
                        break;
                    case "busy":
                        info.CommError = COMMUNICATION_ERROR.eBusy;
                        break;
                    case "invalidCommunicationReference":
                        info.CommError = COMMUNICATION_ERROR.eInvalidReference;
                        break;
                    case "noConnection":
                        info.CommError = COMMUNICATION_ERROR.eNoConnection;
                        break;
                    case "noParallelServices":
                        info.CommError = COMMUNICATION_ERROR.eNoParallelServices;
                        break;
                    case "noPendingRequest":
                        info.CommError = COMMUNICATION_ERROR.eNoPendingRequest;
                        break;
                    case "timeout":
                        info.CommError = COMMUNICATION_ERROR.eTimeOut;
                        break;
                    case "dtmSpecific":
                        info.CommError = COMMUNICATION_ERROR.eFieldBusSpecific;
                        break;
                    default: // = undefined. 
                        info.CommError = COMMUNICATION_ERROR.eXMLError;
                        break;
                }

                // The descriptor attribute becomes the error text, or an empty string when it is
                // missing.
                info.ErrorInfo = XmlFdtDocument.GetAttributeValue(el, "descriptor", "");
            }

            return info.CommError != COMMUNICATION_ERROR.eUndefined;
        }

        /// <summary>
        /// Used for responses that cannot be parsed at all, such as an empty FieldbusFrameResponse.
        /// </summary>
        protected void SetFatalCommunicationError(TransactionInfo info, String errorinfo)
        {
            info.CommError = COMMUNICATION_ERROR.eFieldBusSpecific;
            info.ErrorInfo = errorinfo;
        }
    }

    /// <summary>
    /// Transaction data extended with error text, connect data and a flag that CyclicCmdReader sets
    /// on its polling requests.
    /// </summary>
    public class TransactionInfo : BaseTransactionInfo
    {
        /// <summary>
        /// Starts empty, so code that appends to or shows the text needs no null check.
        /// </summary>
        public String ErrorInfo { get; set; } = "";

        public TransactionInfo()
        {
        }

        public TransactionInfo(CWChannel channel, String invokeId) : base(channel, invokeId, "")
        {
        }

        public BaseConnectInfo ConnectInfo { get; set; }
        
        public bool CyclicTransaction { get; set; }
    }
}
