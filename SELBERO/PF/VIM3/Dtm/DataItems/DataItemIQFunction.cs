/*
 * Device variable that selects the IQ function. Each change shows the editor for the value that
 * goes with the selection and hides the others.
 */
using System;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;

namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemIQFunction : DataItem<int>
    {
        private DtmBo m_Bo;

        public DataItemIQFunction(Enum enumitem, DtmBo bo)
            : base(enumitem, 0, true)
        {
            this.IsDeviceVariable = true;
            m_Bo = bo;
        }

        /// <summary>
        /// Runs for every change, including loads from persistent data. Value 11 shows VRMS, 12
        /// ARMS, 13 APeak, and 14 both temperature switch points; any other value hides all five.
        /// </summary>
        public override void OnItemChanged(bool frompersistentdata)
        {
            base.OnItemChanged(frompersistentdata);
            m_Bo.GetDataItem(VAR.VarIQFunctionVRMS).IsVisible = (this.Value == 11);
            m_Bo.GetDataItem(VAR.VarIQFunctionARMS).IsVisible = (this.Value == 12);
            m_Bo.GetDataItem(VAR.VarIQFunctionAPeak).IsVisible = (this.Value == 13);
            m_Bo.GetDataItem(VAR.VarIQFunctionTemperatureSP1).IsVisible = (this.Value == 14);
            m_Bo.GetDataItem(VAR.VarIQFunctionTemperatureSP2).IsVisible = (this.Value == 14);
        }
    }
}
