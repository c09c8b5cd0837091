/*
 * Packs up to eight variables into one IO-Link byte, with the nth variable at bit n, and unpacks a
 * one-byte response into them again. A write for a single subindex sends either that variable
 * alone as 0 or 1 or, when the device lacks subindex access, a full byte that combines the changed
 * bit with the nominal values of the others.
 */
using System.Runtime.InteropServices;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.General;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.PROTOCOL.IOLINK.Communication;

namespace SELBERO.PROTOCOL.IOLINK.Cmds
{
    [ComVisible(false)]
    public class IoLinkCmdBitEnumerated1Byte : IoLinkBaseCmd
    {
        /// <summary>
        /// The parameter order is the bit order, so the base GetIoLinkSubIndex maps these variables
        /// to subindexes 1 to 8.
        /// </summary>
        public IoLinkCmdBitEnumerated1Byte(BaseBo bo, ushort iolinkindex, int varbit0, int varbit1 , int varbit2 , int varbit3 , int varbit4 , int varbit5 , int varbit6 , int varbit7,bool supportssubindex=true  )
            :base(bo,iolinkindex,supportssubindex,varbit0,varbit1,varbit2,varbit3,varbit4,varbit5,varbit6,varbit7)
		{
		}

        protected override byte[] GetCmdData(byte iolinksubindex)
        {
            byte[] data = null;
            CWGenericDataType var = null;
            // Any subindex outside 1 to 8 is treated as a whole-byte request.
            if (iolinksubindex >= 1 && iolinksubindex <= 8)
            {
                data = new byte[1];
            }
            else
            {
                data = new byte[1];
                iolinksubindex = 0;
            }

            // Whole byte: each variable found is written at its bit, and missing ones leave their
            // bit 0.
            if (iolinksubindex == 0)
            {
                for (byte cnt = 0; cnt < 8; cnt++)
                {
                    var = GetObject(cnt);
                    if (var != null)
                    {
                        ToolFunctions.PutBit(ref data[0], cnt, (byte)var.Int);
                    }
                }
            }
            else if (SupportsSubIndex == true)
            {
                // Subindex k selects variable k-1, which is sent alone as 0 or 1, so a nonzero
                // value of 5 still sends 1.
                var = GetObject(iolinksubindex - 1);   

                if (var != null)
                {
                    data[0] = (byte)(var.Int == 0 ? 0 : 1);
                }
            }
            else
            {
                // The device only takes the whole byte, so the chosen bit comes from the current
                // dataset and every other bit from NOMINAL. For example, subindex 2 takes bit 1
                // from the current values.
                for (byte cnt = 0; cnt < 8; cnt++)
                {
                    if (cnt == iolinksubindex - 1)
                    {
                        var = GetObject(cnt);
                    }
                    else
                    {
                        var = GetObject(DATASET.NOMINAL, cnt);
                    }
                    if (var != null)
                    {
                        ToolFunctions.PutBit(ref data[0], cnt, (byte)var.Int);
                    }

                }
            }

            return data;
        }

        /// <summary>
        /// Decodes all eight bits from the first byte whatever the subindex, and returns true
        /// whenever a byte is present, even if no variable was found.
        /// </summary>
        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool res = false;
            if (response != null && response.Length >= 1)
            {
                CWGenericDataType var = null;

                for (byte cnt = 0; cnt < 8; cnt++)
                {
                    var = GetObject(cnt);
                    if (var != null)
                    {
                        var.Value = ToolFunctions.GetBit(response[0], cnt);
                    }

                }
                res = true;
            }

            return res;
        }
    }
}
