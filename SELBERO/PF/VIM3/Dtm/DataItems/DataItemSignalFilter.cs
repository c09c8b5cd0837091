/*
 * Device variable that copies its value into a second data item, given at construction, on every
 * change.
 */
using System;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using CWGenericBase;

namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemSignalFilter : DataItem<int>
    {
        private DtmBo m_Bo;
        private Enum m_MirrorItem;

        public DataItemSignalFilter(Enum enumitem, Enum mirroritem, DtmBo bo)
            : base(enumitem, 0, true)
        {
            this.IsDeviceVariable = true;
            m_Bo = bo;
            m_MirrorItem = mirroritem;
        }

        public override void OnItemChanged(bool frompersistentdata)
        {
            base.OnItemChanged(frompersistentdata);
            // Copies the value through ValueObject. This also runs when the value comes from
            // persistent data, so the mirror stays equal after loading.
            m_Bo.GetDataItem(this.m_MirrorItem).ValueObject = this.ValueObject;
        }

    }
}
