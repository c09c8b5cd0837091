/*
 * Lets the user trigger an application reset on the device. After a yes/no confirmation that
 * defaults to No, it sends the command through DataItemCmd without waiting. Once the device
 * accepts the command, it calls Bo.PerformUpload so the shown data is read again.
 */
using System;
using CWBaseDefinitions;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.BusinessObject;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.PROTOCOL.IOLINK.Communication;

namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemCmdApplicationReset : DataItemCmd
    {

        public DataItemCmdApplicationReset(Enum enumitem, DtmBo bo) : base(enumitem, bo, DtmConsts.CCMD_APPLICATIONRESET)
        {
            base.ReadOnlyOffline = enumReadOnlyHandling.ClearReadOnly;
            ErrorMsgId = VAR.MsgRestoreFactorySettingsFail.ToString();

        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();

            string msg = Bo.GetLangStringMsg(VAR.MsgApplicationReset.ToString());
            if (Bo.DTMModule.Dialog.FdtMessageBox(msg, MSGBOXTYPE.INFO, MSGBOXBTNGROUP.YESNO, MSGBOXBTN.NO) == MSGBOXBTN.YES)
            {
                // StartCmd returns at once; the outcome arrives later through OnCmdDone or
                // OnCmdFailed.
                StartCmd(false);
            }
        }

        protected override void OnCmdDone(IOLinkWriteTransactionInfo info)
        {
            base.OnCmdDone(info);
            {
                Bo.PerformUpload();
            }
        }
    }
}
