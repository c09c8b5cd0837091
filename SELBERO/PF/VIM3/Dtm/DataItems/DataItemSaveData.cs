/*
 * Button-style item that exports device data with ';' as the CSV separator.
 */
using System;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;

namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemSaveData : DataItem<int>
    {
        private DtmBo m_Bo;

        public DataItemSaveData(Enum variable, DtmBo bo)
            : base(variable, 0, false)
        {
            m_Bo = bo;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();

            ExportImportDeviceData data = new ExportImportDeviceData(m_Bo);
            data.CSVSeparator = ";";
            // Passes an empty file name to ExportToFile, and the boolean result is not checked.
            data.ExportToFile("");
        }
    }
}
