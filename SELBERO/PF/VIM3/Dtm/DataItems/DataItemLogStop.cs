/*
 * Button-style item that stops trend logging by setting VarLogActive to 0.
 */
using System;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;

namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemLogStop : DataItem<int>
    {
        private DtmBo m_Bo;

        public DataItemLogStop(Enum variable, DtmBo bo)
            : base(variable, 0, false)
        {
            // Read-only offline, like the start button.
            this.ReadOnlyOffline = enumReadOnlyHandling.ReadOnlyInOfflienMode;
            m_Bo = bo;
        }


        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            DataItem<int> logactive = m_Bo.GetDataItem<int>(VAR.VarLogActive);
            // Only the flag is cleared. No file is open at this point, because the start item
            // closes its streams after writing the header.
            logactive.Value = 0;
        }
    }
}
