/*
 * Reads an overrun time and an overrun count from a 6-byte IO-Link response and stores them as
 * text in the two variables given at construction. These sit at positions 0 and 1 of the base
 * variable list.
 */
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.DTM.General;

namespace SELBERO.PF.VIM3.Dtm.Cmds
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IoLinkCmdMaintenanceMonitor : IoLinkBaseCmd
    {
        const int CVAROVERRUNTIME = 0;
        const int CVAROVERRUNCOUNT = 1;
        private int m_ResFactor = 1;

        public IoLinkCmdMaintenanceMonitor(BaseBo bo, ushort iolinkindex, int varoverruntime, int varoverruncount)
            : base(bo, iolinkindex, varoverruntime, varoverruncount)
        {
        }

        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool result = false;

            // Requires 6 bytes: bytes 0-3 hold the time and bytes 4-5 hold the count. When either
            // data item is null, that value is skipped but true is still returned.
            if ((response != null) && (response.Length >= 6))
            {
                CWGenericDataType data = null;

                data = this.GetObject(CVAROVERRUNTIME);
                if (data != null)
                {
                    // The time is shown as a decimal number followed by "h", with no further
                    // formatting, for example "120h".
                    data.Value = ToolFunctions.MakeDWord(ToolFunctions.MakeWord(response[0], response[1]), ToolFunctions.MakeWord(response[2], response[3])).ToString() + "h";
                }

                data = this.GetObject(CVAROVERRUNCOUNT);
                if (data != null)
                {
                    // The count is a 2-byte value written as plain decimal text with no unit.
                    data.Value = ToolFunctions.MakeWord(response[4], response[5]).ToString();
                }

                result = true;
            }

            return result;
        }

    }
}
