/*
 * Packs two byte-sized data objects into the request payload for one IO-Link index and copies a
 * two-byte response back into them. GetCmdData serves either the whole index (two bytes) or
 * subindex 1 or 2 (one byte). SetCmdData always expects both bytes.
 */
using System;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using System.Runtime.InteropServices;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM;
using SELBERO.PROTOCOL.IOLINK.IODD;

namespace SELBERO.PF.UDCGS.Cmds
{
    [ComVisible(false)]
    public class IoLinkCmd2Bytes : IoLinkBaseCmd
    {
        /// <summary>
        /// Positions handed to GetObject for the first and second byte of the index.
        /// </summary>
        private const int CVARBYTE1 = 0;
        private const int CVARBYTE2 = 1;

        /// <summary>
        /// Both enum values reach the base as integers; the first is passed as its own argument and
        /// the second inside a one-element array.
        /// </summary>
        public IoLinkCmd2Bytes(BaseBo bo, ushort iolinkindex, Enum varbyte1, Enum varbyte2)
            : base(bo, iolinkindex, Convert.ToInt32(varbyte1), new int[] { Convert.ToInt32(varbyte2) })
        {
        }

        protected override byte[] GetCmdData(byte iolinksubindex)
        {
            byte[] cmddata = null;

            CWGenericBase.CWGenericDataType cwdataitem = null;
            int x = 0;
            
            // Subindex 1 or 2 addresses a single byte. Any other value, 0 or 3 for example, is
            // treated as the whole index: it gets a two-byte buffer and is reset to 0 so both
            // blocks below run.
            if (iolinksubindex >= 1 && iolinksubindex <= 2)
                cmddata = new byte[1];
            else
            {
                cmddata = new byte[2];
                iolinksubindex = 0;
            }

            if (iolinksubindex == 0 || iolinksubindex == 1)
            {
                cwdataitem = GetObject(CVARBYTE1);
                // x advances only when a byte is written. With subindex 0 and no first object, the
                // second value lands at position 0 and position 1 stays 0.
                if (cwdataitem != null)
                    cmddata[x++] = (byte)cwdataitem.Int;
            }

            if (iolinksubindex == 0 || iolinksubindex == 2)
            {
                cwdataitem = GetObject(CVARBYTE2);
                if (cwdataitem != null)
                    cmddata[x++] = (byte)cwdataitem.Int;
            }

            return cmddata;
        }

        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool ret = false;
            // The subindex is not consulted here. Byte 0 goes to the first object and byte 1 to
            // the second. A null or shorter response changes nothing and returns false.
            if (response != null && response.Length >= 2)
            {
                CWGenericBase.CWGenericDataType cwdataitem = null;
                cwdataitem = GetObject(CVARBYTE1);
                if (cwdataitem != null)
                    cwdataitem.Value = response[0];
                cwdataitem = GetObject(CVARBYTE2);
                if (cwdataitem != null)
                    cwdataitem.Value = response[1];
                ret = true;
            }

            return ret;
        }
    }
}
