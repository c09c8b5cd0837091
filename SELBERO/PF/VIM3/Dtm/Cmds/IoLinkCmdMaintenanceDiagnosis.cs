/*
 * Maps bits 0 to 7 of the second response byte onto eight alarm flags, a time alarm and a count
 * alarm for each of MDC1 to MDC4. The flags are shown as integer online values.
 */
using SELBERO.DTM.BusinessObject;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.DTM.General;

namespace SELBERO.PF.VIM3.Dtm.Cmds
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IoLinkCmdMaintenanceDiagnosis : IoLinkBaseCmd
    {
        public IoLinkCmdMaintenanceDiagnosis(BaseBo bo, ushort iolinkindex)
            : base(bo, iolinkindex, 1)
        {
        }

        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool result = false;

            // At least two bytes are required, but only response[1] is read. Byte 0 is ignored.
            if ((response != null) && (response.Length >= 2))
            {
                // Bit order, as ToolFunctions.GetBit numbers it, is: even bits are time alarms and
                // odd bits are count alarms, with MDC1 at bits 0-1 up to MDC4 at bits 6-7.
                this.GetDataItem<int>(VAR.VarMDC1TimeAlarm).ValueOnline = ToolFunctions.GetBit(response[1], 0);
                this.GetDataItem<int>(VAR.VarMDC1CountAlarm).ValueOnline = ToolFunctions.GetBit(response[1], 1);
                this.GetDataItem<int>(VAR.VarMDC2TimeAlarm).ValueOnline = ToolFunctions.GetBit(response[1], 2);
                this.GetDataItem<int>(VAR.VarMDC2CountAlarm).ValueOnline = ToolFunctions.GetBit(response[1], 3);
                this.GetDataItem<int>(VAR.VarMDC3TimeAlarm).ValueOnline = ToolFunctions.GetBit(response[1], 4);
                this.GetDataItem<int>(VAR.VarMDC3CountAlarm).ValueOnline = ToolFunctions.GetBit(response[1], 5);
                this.GetDataItem<int>(VAR.VarMDC4TimeAlarm).ValueOnline = ToolFunctions.GetBit(response[1], 6);
                this.GetDataItem<int>(VAR.VarMDC4CountAlarm).ValueOnline = ToolFunctions.GetBit(response[1], 7);

                result = true;
            }

            return result;
        }

    }
}
