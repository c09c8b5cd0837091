/*
 * Moves two scaled 32-bit switch points between data objects and an IO-Link record. GetCmdData
 * encodes one point for subindex S0 or S1, or both in an 8-byte record for any other subindex.
 * SetCmdData decodes both from a response of at least 8 bytes. m_ResFactor multiplies each point
 * before sending and divides it after receiving. The encoding matches the threshold field of the
 * maintenance command.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using CWGenericBase;

using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.PROTOCOL.IOLINK.CommonTypes;
using SELBERO.PROTOCOL.IOLINK.IOLinkDevices;

namespace SELBERO.PF.VIM3.Dtm.Cmds
{
    [ComVisible(false)]
    public class IoLinkCmdSwitchPoints : IoLinkBaseCmd
    {
        /// <summary>
        /// The slot numbers follow the order in which the constructor hands varswitchpoint1 and
        /// varswitchpoint2 to the base class.
        /// </summary>
        const Int32 CVARSWITCHPOINT1 = 0;
        const Int32 CVARSWITCHPOINT2 = 1;

        /// <summary>
        /// With factor 100, a point of 3.5 is sent as 350 (0x0000015E), as the bytes 00 00 01 5E.
        /// </summary>
        int m_ResFactor = 1;

        public IoLinkCmdSwitchPoints(BaseBo bo, ushort iolinkindex, int resfactor, int varswitchpoint1, int varswitchpoint2)
            : base(bo, iolinkindex, varswitchpoint1, varswitchpoint2)
        {
            m_ResFactor = resfactor;
        }

        /// <summary>
        /// 整体读8mA: 0x58 B0200 MDC1 - RW - T1
        /// 读sp1 : 0x58 B0200 MDC1 - RW - S0
        /// 读sp2 : 0x58 B0200 MDC1 - RW - S1
        /// </summary>
        /// <param name="iolinksubindex"></param>
        /// <returns></returns>
        protected override byte[] GetCmdData(byte iolinksubindex)
        {
            byte[] placeholder = null;
            CWGenericDataType obj;
            int i = 0;
            // S0 and S1 each get 4 bytes; every other subindex becomes T1 with 8 bytes holding
            // both points.
            switch (iolinksubindex)
            {
                case (byte)IoLinkSubIndex.S0:
                case (byte)IoLinkSubIndex.S1:
                    placeholder = new Byte[4];
                    break;
                default:
                    placeholder = new Byte[8];
                    iolinksubindex = (byte)IoLinkSubIndex.T1;
                    break;
            }

            if ((iolinksubindex == (byte)IoLinkSubIndex.T1) || (iolinksubindex == (byte)IoLinkSubIndex.S0))
            {
                obj = GetObject(CVARSWITCHPOINT1);
                if (obj != null)
                {
                    // The value is rounded away from zero, then written as high word and low word,
                    // each high byte first.
                    long resvalue = (int)Math.Round(obj.Float * m_ResFactor, MidpointRounding.AwayFromZero);
                    int wordValue = ToolFunctions.HighWord(resvalue);
                    placeholder[i++] = ToolFunctions.HighByte(wordValue);
                    placeholder[i++] = ToolFunctions.LowByte(wordValue);
                    wordValue = ToolFunctions.LowWord(resvalue);
                    placeholder[i++] = ToolFunctions.HighByte(wordValue);
                    placeholder[i++] = ToolFunctions.LowByte(wordValue);
                }
            }

            if ((iolinksubindex == (byte)IoLinkSubIndex.T1) || (iolinksubindex == (byte)IoLinkSubIndex.S1))
            {
                obj = GetObject(CVARSWITCHPOINT2);
                if (obj != null)
                {
                    // In the full record point 2 follows point 1 at offset 4; when S1 is asked for
                    // alone, i is still 0 and point 2 starts at offset 0.
                    long resvalue = (int)Math.Round(obj.Float * m_ResFactor, MidpointRounding.AwayFromZero);
                    int wordValue = ToolFunctions.HighWord(resvalue);
                    placeholder[i++] = ToolFunctions.HighByte(wordValue);
                    placeholder[i++] = ToolFunctions.LowByte(wordValue);
                    wordValue = ToolFunctions.LowWord(resvalue);
                    placeholder[i++] = ToolFunctions.HighByte(wordValue);
                    placeholder[i++] = ToolFunctions.LowByte(wordValue);
                }
            }
            return placeholder;
        }

        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool br = false;

            // The subindex is not checked: both points are always decoded, and a null or shorter
            // response returns false.
            if ((response != null) && (response.Length >= 8))
            {
                CWGenericDataType obj = null;
                //01-04 (32Bit MDCn) Switch point 1
                obj = GetObject(CVARSWITCHPOINT1);
                if (obj != null)
                {
                    // This reverses the encoding: 00 00 01 5E with factor 100 reads back as 3.5.
                    obj.Value = ((float)ToolFunctions.MakeDWord(
                        ToolFunctions.MakeWord(response[0], response[1]),
                        ToolFunctions.MakeWord(response[2], response[3]))) / m_ResFactor;
                }

                //05-08 (32Bit MDCn) Switch point 2
                obj = GetObject(CVARSWITCHPOINT2);
                if (obj != null)
                {
                    obj.Value = ((float)ToolFunctions.MakeDWord(
                        ToolFunctions.MakeWord(response[4], response[5]),
                        ToolFunctions.MakeWord(response[6], response[7]))) / m_ResFactor;
                }
                // True once the length check passes, even if an object is missing.
                br = true;
            }
            return br;
        }
    }
}
