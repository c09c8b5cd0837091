/*
 * Moves two one-byte switch settings, point logic and evaluation mode, between data objects and an
 * IO-Link record. GetCmdData returns one byte for subindex S0 or S1. For any other subindex it
 * returns a 6-byte full record, of which only the first two bytes are filled. SetCmdData reads
 * bytes 0 and 1 from a response of at least 6 bytes.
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
    public class IoLinkCmdSwitchConfig : IoLinkBaseCmd
    {
        /// <summary>
        /// The slot numbers follow the order in which the constructor hands varlogic and
        /// varswitchmode to the base class.
        /// </summary>
        const Int32 CVARLOGIC = 0;
        const Int32 CVARSWICHMODE = 1;
        public IoLinkCmdSwitchConfig(BaseBo bo, ushort iolinkindex, int varlogic, int varswitchmode)
            : base(bo, iolinkindex, varlogic, varswitchmode)
        {
        }

        /// <summary>
        /// 整体读6mA: 0x5C B100 MDC1 - RW - T1
        /// 读Logic : 0x5C B100 MDC1 - RW - S0
        /// 读Mode : 0x5C B100 MDC1 - RW - S1
        /// </summary>
        /// <param name="iolinksubindex"></param>
        /// <returns></returns>
        protected override byte[] GetCmdData(byte iolinksubindex)
        {
            byte[] placeholder = null;
            CWGenericDataType obj;
            int i = 0;
            // S0 and S1 get a single byte; every other subindex becomes T1 with 6 bytes, and bytes
            // 2–5 stay zero.
            switch (iolinksubindex)
            {
                case (byte)IoLinkSubIndex.S0:
                case (byte)IoLinkSubIndex.S1:
                    placeholder = new Byte[1];
                    break;
                default:
                    placeholder = new Byte[6];
                    iolinksubindex = (byte)IoLinkSubIndex.T1;
                    break;
            }

            if ((iolinksubindex == (byte)IoLinkSubIndex.T1) || (iolinksubindex == (byte)IoLinkSubIndex.S0))
            {
                obj = GetObject(CVARLOGIC);
                if (obj != null)
                {
                    // The cast keeps only the low 8 bits of the integer, so 257 would be sent as
                    // 1.
                    placeholder[i++] = (byte)obj.Int;
                }
            }

            if ((iolinksubindex == (byte)IoLinkSubIndex.T1) || (iolinksubindex == (byte)IoLinkSubIndex.S1))
            {
                obj = GetObject(CVARSWICHMODE);
                if (obj != null)
                {
                    placeholder[i++] = (byte)obj.Int;
                }
            }
            return placeholder;
        }

        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool br = false;

            // The subindex is ignored here: at least 6 bytes are required, and only the first two
            // are read.
            if ((response != null) && (response.Length >= 6))
            {
                CWGenericDataType obj = null;
                //01 (8Bit) Switch point logic *)
                //S0=0 Window evaluation
                //S0=1 Hysteresis evaluation
                obj = GetObject(CVARLOGIC);
                if (obj != null)
                {
                    // The raw byte is stored as the object's value with no mapping.
                    obj.Value = response[0];
                }

                //02 (8Bit) Evaluation mode
                //S1=0 Zero potential (switch off above SP2)
                //S1=1 Normally open operation (switch on above SP2)
                obj = GetObject(CVARSWICHMODE);
                if (obj != null)
                {
                    obj.Value = response[1];
                }
                br = true;
            }
            return br;
        }
    }
}
