/*
 * String item whose UI change is read as the name of a VAR member and triggers a download of that
 * variable to the device.
 */
using System;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;
using CWBaseDefinitions;

namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemWriteValue : DataItem<string>
    {
        private DtmBo m_Bo;

        public DataItemWriteValue(Enum enumitem, DtmBo bo)
            : base(enumitem, "", false)
        {
            m_Bo = bo;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();

            // Names that cannot be parsed fall back to VAR.Invalid, and then nothing is
            // downloaded.
            VAR var = ToolFunctions.ParseEnum<VAR>(this.Value.ToString(), VAR.Invalid);
            if (var != VAR.Invalid)
            {
                // The enum member's integer value is the key that DownloadValue receives.
                m_Bo.DownloadValue((int)var);
            }
        }

    }
}
