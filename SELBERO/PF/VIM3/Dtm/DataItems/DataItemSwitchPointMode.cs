/*
 * Device variable for a switch-point mode that controls whether the editors for switch point 1,
 * switch point 2 and the off delay are visible. The three targets are passed in, so one class can
 * serve several outputs.
 */
using System;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;

namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemSwitchPointMode : DataItem<int>
    {
        private DtmBo m_Bo;
        private VAR m_VarSp1;
        private VAR m_VarSp2;
        private VAR m_VarOffDelay;

        public DataItemSwitchPointMode(Enum enumitem, DtmBo bo, VAR varsp1, VAR varsp2, VAR varoffdelay)
            : base(enumitem, 0, true)
        {
            this.IsDeviceVariable = true;
            m_Bo = bo;
            m_VarSp1 = varsp1;
            m_VarSp2 = varsp2;
            m_VarOffDelay = varoffdelay;
        }

        /// <summary>
        /// Value 0 hides all three; 1 shows SP1 and the off delay; 2 shows all three. Any other
        /// nonzero value behaves like 1.
        /// </summary>
        public override void OnItemChanged(bool frompersistentdata)
        {
            base.OnItemChanged(frompersistentdata);
            m_Bo.GetDataItem(this.m_VarSp1).IsVisible = (this.Value != 0);
            m_Bo.GetDataItem(this.m_VarSp2).IsVisible = (this.Value == 2);
            m_Bo.GetDataItem(this.m_VarOffDelay).IsVisible = (this.Value != 0);
        }
    }
}
