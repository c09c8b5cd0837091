/*
 * Runs the maintenance reset command after a yes/no confirmation that defaults to No. On success
 * it reads back every entry of MaintenanceCmdList in one acyclic block, the same reads as the
 * maintenance refresh item, so the reset values are shown. A failure is reported through
 * DataItemCmd with the maintenance-reset error message.
 */
using System;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.PROTOCOL.IOLINK.Communication;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.General;
using CWGenericBase;
using CWBaseDefinitions;

namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemCmdMaintenanceReset : DataItemCmd
    {

        public DataItemCmdMaintenanceReset(Enum enumitem, DtmBo bo) : base(enumitem, bo, DtmConsts.CCMD_MAINTENANCERESET)
        {
            base.ReadOnlyOffline = enumReadOnlyHandling.ClearReadOnly;
            ErrorMsgId = VAR.MsgMaintenanceResetFail.ToString();
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();

            string msg = Bo.GetLangStringMsg(VAR.MsgMaintenanceReset.ToString());
            if (Bo.DTMModule.Dialog.FdtMessageBox(msg, MSGBOXTYPE.INFO, MSGBOXBTNGROUP.YESNO, MSGBOXBTN.NO) == MSGBOXBTN.YES)
            {
                StartCmd(false);
            }
        }

        /// <summary>
        /// Runs only after the device accepted the reset, so no online check is made here; the new
        /// GUID gives each read-back block its own identifier.
        /// </summary>
        protected override void OnCmdDone(IOLinkWriteTransactionInfo info)
        {
            base.OnCmdDone(info);

            TransactionQueue tq = new TransactionQueue();
            string commref = Bo.DTMModule.CommModule.CommunicationReference;

            foreach (var cmd in Bo.MaintenanceCmdList)
            {
                tq.Enqueue(cmd.GetReadTransaction(commref));
            }
            Bo.DTMModule.CommModule.TransactionRequest(new TransactionBlock(tq, Bo, CWBaseDefinitions.TRANSACTION_TYPE.ACYCLIC, CWBaseDefinitions.TRANSACTION_PRIORITY.NORMAL, CWBaseDefinitions.TBLOCK_ATTRIBUTES.NORMAL, System.Guid.NewGuid().ToString(), "Upload"));
        }
    }
}
