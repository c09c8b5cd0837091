/*
 * Decodes a 4-byte counter from an IO-Link response into VarTimeSinceMaintenanceReset, shown as
 * decimal text followed by "h".
 */
using System;
using SELBERO.DTM.BusinessObject;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.DTM.General;

namespace SELBERO.PF.VIM3.Dtm.Cmds
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IoLinkCmdOperatingTimeSinceMaintenance : IoLinkBaseCmd
    {
        public IoLinkCmdOperatingTimeSinceMaintenance(BaseBo bo, ushort iolinkindex)
            : base(bo, iolinkindex, 1)
        {
        }

        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool result = false;

            // Only bytes 0-3 are used. Responses shorter than 4 bytes are rejected with false.
            if ((response != null) && (response.Length >= 4))
            {
                this.GetDataItem<String>(VAR.VarTimeSinceMaintenanceReset).ValueOnline = ToolFunctions.MakeDWord(ToolFunctions.MakeWord(response[0], response[1]), ToolFunctions.MakeWord(response[2], response[3])).ToString() + "h";

                result = true;
            }

            return result;
        }

    }
}
