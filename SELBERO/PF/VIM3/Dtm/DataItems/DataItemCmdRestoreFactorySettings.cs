/*
 * Button-style data item that restores factory settings after the user confirms. Clicking it shows
 * a yes/no question, and only Yes sends the restore command through StartCmd. When the base class
 * reports the command done, an information box confirms success; failures use the message set in
 * ErrorMsgId.
 */
using System;
using SELBERO.DTM.BusinessObject;
using CWGenericBase;
using CWBaseDefinitions;
using SELBERO.DTM.General;
using SELBERO.DTM.DataItems;
using SELBERO.PROTOCOL.IOLINK.Communication;


namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemCmdRestoreFactorySettings : DataItemCmd
    {
        public DataItemCmdRestoreFactorySettings(Enum enumitem, DtmBo bo)
            : base(enumitem, bo, DtmConsts.CCMD_RESTOREFACTORYSETTINGS)
        {
            // Read-only in offline mode, so the restore command is only offered while connected.
            this.ReadOnlyOffline = enumReadOnlyHandling.ReadOnlyInOfflienMode;
            this.ErrorMsgId = VAR.MsgRestoreFactorySettingsFail.ToString();
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();

            String message = this.Bo.GetLangStringMsg(VAR.MsgRestoreFactorySettings.ToString(), "");
            // No is the default button, so dismissing the dialog without choosing Yes does not
            // reset the device.
            MSGBOXBTN result = ((CWBaseBusinessObject)Bo).DTMModule.Dialog.FdtMessageBox(message, MSGBOXTYPE.MSGBOXQUEST, MSGBOXBTNGROUP.MSGBOXYESNO, MSGBOXBTN.MSGBOXNO);
            if (result == MSGBOXBTN.MSGBOXYES)
            {
                StartCmd();
            }
        }

        /// <summary>
        /// Calls the base handler first, then shows the success message box with a single OK
        /// button.
        /// </summary>
        protected override void OnCmdDone(IOLinkWriteTransactionInfo info)
        {
            base.OnCmdDone(info);
            ((CWBaseBusinessObject)Bo).DTMModule.Dialog.FdtMessageBox(Bo.GetLangString(VAR.MsgRestoreFactorySettingsSuccess.ToString(), ""), MSGBOXTYPE.MSGBOXINFO, MSGBOXBTNGROUP.MSGBOXOK);
        }

    }
}
