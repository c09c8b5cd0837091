/*
 * Decodes four 4-byte counters from a 16-byte IO-Link response: a power cycle count and three
 * uptimes given in seconds. The uptimes (maximum, average and current) are made readable by
 * GetTime, which formats a second count as days, hours, minutes and seconds.
 */
using System;
using SELBERO.DTM.BusinessObject;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.DTM.General;

namespace SELBERO.PF.VIM3.Dtm.Cmds
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IoLinkCmdPowerMonitor : IoLinkBaseCmd
    {

        /// <summary>
        /// Leading units that are zero are left out. Once a unit has been written, every smaller
        /// unit follows, even when it is zero. Examples: 3661 gives "1h 1min 1sec", 86400 gives "1d
        /// 0h 0min 0sec", and 0 gives "0sec".
        /// </summary>
        private String GetTime(Int64 seconds)
        {
            String time = "";

            TimeSpan span = TimeSpan.FromSeconds(seconds);

            // time is still empty at this point, so only a positive day count starts the string.
            if ((time != "") || (span.Days > 0))
            {
                time = (time != "" ? " " : "") + span.Days.ToString() + "d";
            }

            if ((time != "") || (span.Hours > 0))
            {
                time += (time != "" ? " " : "") + span.Hours.ToString() + "h";
            }

            if ((time != "") || (span.Minutes > 0))
            {
                time += (time != "" ? " " : "") + span.Minutes.ToString() + "min";
            }

            // Seconds are always appended, so the result is never empty.
            time += (time != "" ? " " : "") + span.Seconds.ToString() + "sec";

            return time;
        }

        public IoLinkCmdPowerMonitor(BaseBo bo, ushort iolinkindex)
            : base(bo, iolinkindex, 1)
        {
        }

        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool result = false;

            // Offsets are bytes 0-3 for cycles, 4-7 for maximum uptime, 8-11 for average uptime
            // and 12-15 for current uptime. Responses shorter than 16 bytes are rejected.
            if ((response != null) && (response.Length >= 16))
            {
                // The cycle count is plain decimal text and is not passed through GetTime.
                this.GetDataItem<String>(VAR.VarPowerCycles).ValueOnline = ToolFunctions.MakeDWord(ToolFunctions.MakeWord(response[0], response[1]), ToolFunctions.MakeWord(response[2], response[3])).ToString();
                this.GetDataItem<String>(VAR.VarMaxUptime).ValueOnline = this.GetTime(ToolFunctions.MakeDWord(ToolFunctions.MakeWord(response[4], response[5]), ToolFunctions.MakeWord(response[6], response[7])));
                this.GetDataItem<String>(VAR.VarAverageUptime).ValueOnline = this.GetTime(ToolFunctions.MakeDWord(ToolFunctions.MakeWord(response[8], response[9]), ToolFunctions.MakeWord(response[10], response[11])));
                this.GetDataItem<String>(VAR.VarUptime).ValueOnline = this.GetTime(ToolFunctions.MakeDWord(ToolFunctions.MakeWord(response[12], response[13]), ToolFunctions.MakeWord(response[14], response[15])));

                result = true;
            }

            return result;
        }

    }
}
