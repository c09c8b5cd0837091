/*
 * Moves three maintenance settings between data objects and an IO-Link byte record: a scaled
 * 32-bit threshold followed by two unsigned 16-bit limits. GetCmdData builds the outgoing payload,
 * either one field chosen by subindex or the whole 8-byte record, and SetCmdData parses a full
 * record back into the same objects. Both methods reach the objects through GetObject with the
 * slot constants below. m_ResFactor multiplies the threshold on the way out and divides it on the
 * way in.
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
    public class IoLinkCmdMaintenanceConfig : IoLinkBaseCmd
    {
        /// <summary>
        /// The slot numbers follow the order in which the constructor hands varthreshold,
        /// varcountlimit and varoperatinglimit to the base class.
        /// </summary>
        const Int32 CVARTHRESHOLD = 0;
        const Int32 CVARCOUNTLIMIT = 1;
        const Int32 CVAROPERATINGLIMIT = 2;

        /// <summary>
        /// Scaling between the object's float and the integer on the wire; with factor 10, a
        /// threshold of 1.25 becomes 12.5 and is rounded away from zero to 13.
        /// </summary>
        int m_ResFactor = 1;

        public IoLinkCmdMaintenanceConfig(BaseBo bo, ushort iolinkindex, int resfactor, int varthreshold, int varcountlimit, int varoperatinglimit)
            : base(bo, iolinkindex, varthreshold, varcountlimit, varoperatinglimit)
        {
            m_ResFactor = resfactor;
        }

        /// <summary>
        /// 整体读4mA: 0x52 B0200 - RW - T1
        /// 读当前值: 0x52 B0200 - RW - S0
        /// 读下阈值: 0x52 B0200 - RW - S1
        /// 读上阈值: 0x52 B0200 - RW - S2
        /// </summary>
        /// <param name="iolinksubindex"></param>
        /// <returns></returns>
        protected override byte[] GetCmdData(byte iolinksubindex)
        {
            byte[] placeholder = null;
            CWGenericDataType obj;
            int i = 0;
            // S0 needs 4 bytes, S1 and S2 need 2 bytes each, and any other subindex gets the
            // 8-byte full record.
            switch (iolinksubindex)
            {
                case (byte)IoLinkSubIndex.S0:
                    placeholder = new Byte[4];
                    break;
                case (byte)IoLinkSubIndex.S1:
                case (byte)IoLinkSubIndex.S2:
                    placeholder = new Byte[2];
                    break;
                default:
                    placeholder = new Byte[8];
                    // Treating every unknown subindex as T1 makes all three blocks below run and
                    // fill the 8-byte buffer in order.
                    iolinksubindex = (byte)IoLinkSubIndex.T1;
                    break;
            }

            if ((iolinksubindex == (byte)IoLinkSubIndex.T1) || (iolinksubindex == (byte)IoLinkSubIndex.S0))
            {
                obj = GetObject(CVARTHRESHOLD);
                if (obj != null)
                {
                    // The rounded value is split into its high word and low word, each sent high
                    // byte first; for example 70000 (0x00011170) goes out as 00 01 11 70.
                    long resvalue = (int)Math.Round(obj.Float * m_ResFactor, MidpointRounding.AwayFromZero);
                    int wordValue = ToolFunctions.HighWord(resvalue);
                    placeholder[i++] = ToolFunctions.HighByte(wordValue);
                    placeholder[i++] = ToolFunctions.LowByte(wordValue);
                    wordValue = ToolFunctions.LowWord(resvalue);
                    placeholder[i++] = ToolFunctions.HighByte(wordValue);
                    placeholder[i++] = ToolFunctions.LowByte(wordValue);
                }
            }

            // The write position i only moves when an object is found, so each field lands right
            // after the last one written.
            if ((iolinksubindex == (byte)IoLinkSubIndex.T1) || (iolinksubindex == (byte)IoLinkSubIndex.S1))
            {
                obj = GetObject(CVARCOUNTLIMIT);
                if (obj != null)
                {
                    // The limit is held as text; Convert.ToUInt16 throws on text that is not a
                    // number from 0 to 65535.
                    UInt16 wordValue = System.Convert.ToUInt16(obj.String);
                    placeholder[i++] = ToolFunctions.HighByte(wordValue);
                    placeholder[i++] = ToolFunctions.LowByte(wordValue);
                }
            }

            if ((iolinksubindex == (byte)IoLinkSubIndex.T1) || (iolinksubindex == (byte)IoLinkSubIndex.S2))
            {
                obj = GetObject(CVAROPERATINGLIMIT);
                if (obj != null)
                {
                    UInt16 wordValue = System.Convert.ToUInt16(obj.String);
                    placeholder[i++] = ToolFunctions.HighByte(wordValue);
                    placeholder[i++] = ToolFunctions.LowByte(wordValue);
                }
            }
            return placeholder;
        }

        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool br = false;

            // The subindex is not checked here: a full 8-byte record is always expected, and a
            // null or shorter response returns false with no object changed.
            if ((response != null) && (response.Length >= 8))
            {
                CWGenericDataType obj = null;
                //01-04 (32Bit) Overrun threshold
                obj = GetObject(CVARTHRESHOLD);
                if (obj != null)
                {
                    // Bytes 0–3 are read high byte first and divided by the factor; 00 00 00 0D
                    // with factor 10 gives 1.3.
                    obj.Value = ((float)ToolFunctions.MakeDWord(
                        ToolFunctions.MakeWord(response[0], response[1]),
                        ToolFunctions.MakeWord(response[2], response[3]))) / m_ResFactor;
                }

                //05-06 (16Bit) Overrun count
                obj = GetObject(CVARCOUNTLIMIT);
                if (obj != null)
                {
                    // The count is stored back as decimal text, the same form GetCmdData parses.
                    obj.Value = ToolFunctions.MakeWordUInt(response[4], response[5]).ToString();
                }

                //07-08 (16Bit) Overrun time
                obj = GetObject(CVAROPERATINGLIMIT);
                if (obj != null)
                {
                    obj.Value = ToolFunctions.MakeWordUInt(response[6], response[7]).ToString();
                }

                // True once the length check passes, even if some objects were not found.
                br = true;
            }
            return br;
        }
    }
}
