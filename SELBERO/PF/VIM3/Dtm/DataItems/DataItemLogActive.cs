/*
 * Flag item that records whether trend logging is running. Its changes swap the visibility of the
 * log start and stop buttons. It can also block releasing communication until the user agrees to
 * stop logging.
 */
using System;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using CWBaseDefinitions;
using CWGenericBase;

namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemLogActive : DataItem<int>
    {
        private DtmBo m_Bo;

        public DataItemLogActive(Enum variable, DtmBo bo)
            : base(variable, 0, false)
        {
            // The flag is reset on disconnect, so logging never appears active after the
            // connection ends.
            this.ResetOfflineValueOnDisconnect = true;
            m_Bo = bo;
        }

        public override void OnItemChanged(bool frompersistentdata)
        {
            base.OnItemChanged(frompersistentdata);
            // Any nonzero value counts as active here: Start is hidden and Stop is shown.
            bool logactive = this.Value != 0;
            m_Bo.GetDataItem(VAR.ButtonLogStart).IsVisible = !logactive;
            m_Bo.GetDataItem(VAR.ButtonLogStop).IsVisible = logactive;
        }

        /// <summary>
        /// Prompts only when the value is exactly 1. Yes clears the flag and lets the release
        /// continue; No returns false and keeps the connection.
        /// </summary>
        public override bool PrepareToReleaseCommunication()
        {
            bool result = true;

            if (this.Value == 1)
            {
                String message = m_Bo.GetLangStringMsg(VAR.MsgLogActiveDisconnect.ToString(), "");
                MSGBOXBTN click = m_Bo.DTMModule.Dialog.FdtMessageBox(message, MSGBOXTYPE.MSGBOXQUEST, MSGBOXBTNGROUP.MSGBOXYESNO, MSGBOXBTN.MSGBOXNO);
                if (click == MSGBOXBTN.MSGBOXYES)
                {
                    // Stop more values to log
                    this.Value = 0;
                }
                else
                {
                    // Stay connected
                    result = false;
                }
            }

            // Ask base class too
            if (result)
            {
                // The base class is consulted only if logging did not veto the release.
                result = base.PrepareToReleaseCommunication();
            }

            return result;
        }
    }
}
