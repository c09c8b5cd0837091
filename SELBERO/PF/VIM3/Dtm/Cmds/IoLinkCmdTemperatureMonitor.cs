/*
 * Decodes a 9-byte monitor response into display strings: hours run over the limit, how many times
 * the limit was exceeded, and the maximum, minimum and current temperature. Only incoming data is
 * handled here, and each value is written straight to a named online data item.
 */
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;

using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.PROTOCOL.IOLINK.CommonTypes;
using SELBERO.PROTOCOL.IOLINK.IOLinkDevices;

namespace SELBERO.PF.VIM3.Dtm.Cmds
{
    /// <summary>
    /// get monitor data
    /// </summary>
    [ComVisible(false)]
    public class IoLinkCmdTemperatureMonitor : IoLinkBaseCmd
    {
        /// <summary>
        /// VAR.Invalid is passed as the only variable because results go to named data items, not
        /// GetObject slots.
        /// </summary>
        public IoLinkCmdTemperatureMonitor(BaseBo bo, ushort iolinkindex)
            : base(bo, iolinkindex, (int)VAR.Invalid)
        {
        }

        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool br = false;

            // Temperature bytes are read as signed values, so 0xF6 is shown as "-10°C"; a null
            // response or one under 9 bytes returns false.
            if ((response != null) && (response.Length >= 9))
            {
                //01-04 (32Bit) Exceeded operating hours
                GetDataItem<string>(VAR.VarExceededOperatingHours).ValueOnline = ToolFunctions.MakeDWord(
                    ToolFunctions.MakeWord(response[0], response[1]), ToolFunctions.MakeWord(response[2], response[3])).ToString() + "h";

                //05-06 (16Bit) Exceeded counter
                GetDataItem<string>(VAR.VarExceededCounter).ValueOnline = ToolFunctions.MakeWord(response[4], response[5]).ToString();

                //07 (8Bit) Maximum temperature
                GetDataItem<string>(VAR.VarMaxTemperature).ValueOnline = ((sbyte)response[6]).ToString() + "°C";

                //08 (8Bit) Minimum temperature
                GetDataItem<string>(VAR.VarMinTemperature).ValueOnline = ((sbyte)response[7]).ToString() + "°C";

                //09 (8Bit) Operating temperature
                GetDataItem<string>(VAR.VarOperatingTemperature).ValueOnline = ((sbyte)response[8]).ToString() + "°C";

                br = true;
            }
            return br;
        }
    }
}
