/*
 * Maps one variable onto a single signed IO-Link byte, addressed by index, by index and subindex,
 * or by process-data direction, with two's-complement conversion both ways.
 */
using System.Runtime.InteropServices;
using SELBERO.DTM.BusinessObject;
using CWGenericBase;
using SELBERO.PROTOCOL.IOLINK.Communication;

namespace SELBERO.PROTOCOL.IOLINK.Cmds
{
    [ComVisible(false)]
    public class IoLinkCmdSignedByte : IoLinkBaseCmd
    {
        public IoLinkCmdSignedByte(BaseBo bo, ushort iolinkindex, int var)
            : base(bo, iolinkindex, var)
        {        
		}
        public IoLinkCmdSignedByte(BaseBo bo, ushort iolinkindex, byte iolinksubindex, int var)
            : base(bo, iolinkindex, iolinksubindex, var)
        {
		}
        public IoLinkCmdSignedByte(BaseBo bo, enumIOLinkDirection direction, int var)
            : base(bo, direction, var)
        {
        }

        protected override byte[] GetCmdData(byte iolinksubindex)
        {
            byte[] data = null;
            CWGenericDataType var = null;

            data = new byte[1];

            var = GetObject(0);

            if (var != null)
            {
                // Casting through sbyte keeps the two's-complement pattern, so -1 is sent as 0xFF.
                data[0] = (byte)(sbyte)var.Int;

            }
            return data;
        }

        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool res = false;
            if (response != null && response.Length >= 1)
            {
                CWGenericDataType var = null;

                var = GetObject(0);
                if (var != null)
                {
                    // Reading back through sbyte restores the sign, so 0xFF becomes -1 and 0x80
                    // becomes -128.
                    var.Value = (sbyte)response[0];
                    res = true;
                }

            }

            return res;
        }

    }
}
