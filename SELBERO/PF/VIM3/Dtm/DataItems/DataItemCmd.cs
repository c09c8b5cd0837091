/*
 * Sends one IO-Link system command to the device by writing its single command byte to the system
 * command index, then reports the result. StartCmd submits the write through DtmComm with this
 * item as the transaction callback. OnTransactionResponse matches the reply to this command and
 * passes it to the OnCmdDone or OnCmdFailed hook. Subclasses pick the command byte, replace
 * ErrorMsgId and override OnCmdDone, while m_CmdDone links the callback to StartCmd's optional
 * wait.
 */
using System;
using SELBERO.DTM.DataItems;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.PROTOCOL.IOLINK.Communication;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.General;
using CWGenericBase;

namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemCmd : DataItem<int>, ITransactionCallback
    {
        DtmBo m_Bo = null;
        byte m_CmdNumber = 0;
        /// <summary>
        /// Set by OnTransactionResponse once a matching reply arrives, and polled by StartCmd while
        /// it waits.
        /// </summary>
        bool m_CmdDone = false;

        protected string ErrorMsgId { get; set; } = VAR.MsgCmdFail.ToString();

        public DataItemCmd(Enum enumitem, DtmBo bo, byte cmdnumber) : base(enumitem, 0)
        {
            m_Bo = bo;
            m_CmdNumber = cmdnumber;
        }

        public DtmBo Bo { get { return m_Bo; } }

        protected bool StartCmd(bool waitflag = false)
        {
            bool retVal = false;
            byte[] data = new byte[1];


            // Cleared before sending so that a wait cannot end on the reply to an earlier command.
            m_CmdDone = false;
            data[0] = m_CmdNumber;
            retVal = (Bo.DTMModule.CommModule as DtmComm).TransactionRequest(SELBERO.PROTOCOL.IOLINK.Communication.IOLinkWriteTransactionInfo.MakeWriteTransaction(Bo.DTMModule.CommModule.CommunicationReference, DtmConsts.CINDEX_SYSTEMCOMMAND, 0, data), this);
            // Polls every 100 ms for about half a second. The return value is still the request
            // result, not whether the command finished.
            if (waitflag)
            {
                PerformanceTime pt = new PerformanceTime();

                pt.SetStart();
                while (!m_CmdDone && (pt.TimeElapstMS < 500))
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            return retVal;
        }

        protected virtual void OnCmdDone(IOLinkWriteTransactionInfo info)
        {
        }

        protected virtual void OnCmdFailed(IOLinkWriteTransactionInfo info)
        {
            string errstr = "";
            string errmsg = "";
            // With no communication error the device itself rejected the command, so its IO-Link
            // error code and additional code form the detail text.
            if (info.CommError == CWBaseDefinitions.COMM_ERRORS.NONE)
            {
                errstr = "ErrorCode: " + info.IoLinkErrorCode.ToString() + " AdditionalCode: " + info.IoLinkAdditionalCode.ToString();
            }
            else
            {
                errstr = info.CommError.ToString();
            }
            errmsg = Bo.GetLangStringMsg(ErrorMsgId, errstr);

            Bo.DTMModule.Events.OnErrorMessage(errmsg);
        }

        public void OnTransactionBlockStateChange(TransactionBlock TBlock, CWBaseDefinitions.TBLOCK_STATE blockState)
        {
        }

        public void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            if (TInfo is IOLinkWriteTransactionInfo)
            {
                IOLinkWriteTransactionInfo ti = TInfo as IOLinkWriteTransactionInfo;

                // Only replies to this item's own command are handled; a maintenance reset item,
                // for example, ignores an application reset reply on the same index.
                if ((ti.WriteIndex== DtmConsts.CINDEX_SYSTEMCOMMAND) && (ti.DataRequest[0]== m_CmdNumber))
                {
                    // Success needs both no communication error and an IO-Link error code of zero.
                    if ((ti.CommError == CWBaseDefinitions.COMM_ERRORS.NONE) && (ti.IoLinkErrorCode == 0x00))
                    {
                        OnCmdDone(ti);
                    }else
                    {
                        OnCmdFailed(ti);
                    }
                    m_CmdDone = true;
                }

            }
        }
    }
}
