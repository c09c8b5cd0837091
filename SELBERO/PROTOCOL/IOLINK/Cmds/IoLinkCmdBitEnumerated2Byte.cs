using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.General;
using System.Runtime.InteropServices;
using CWGenericBase;


namespace SELBERO.PROTOCOL.IOLINK.Cmds
{
    /// <summary>
    /// IOLINK Command used to represent the bit-enumerated values in the two byte register bank.
    /// 
    /// Hint:
    /// See also transactions ITransactionCallback
    /// </summary>
    [ComVisible(false)]
    public class IoLinkCmdBitEnumerated2Byte : IoLinkBaseCmd
    {
        #region " Constructor "

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bo">The corresponding business object.</param>
        /// <param name="iolinkindex">iolink 16 bit index</param>
        /// <param name="varbit0">Variable used to store the information of bit 0.</param>
        /// <param name="varbit1">Variable used to store the information of bit 1.</param>
        /// <param name="varbit2">Variable used to store the information of bit 2.</param>
        /// <param name="varbit3">Variable used to store the information of bit 3.</param>
        /// <param name="varbit4">Variable used to store the information of bit 4.</param>
        /// <param name="varbit5">Variable used to store the information of bit 5.</param>
        /// <param name="varbit6">Variable used to store the information of bit 6.</param>
        /// <param name="varbit7">Variable used to store the information of bit 7.</param>
        /// <param name="varbit8">Variable used to store the information of bit 8.</param>
        /// <param name="varbit9">Variable used to store the information of bit 9.</param>
        /// <param name="varbit10">Variable used to store the information of bit10</param>
        /// <param name="varbit11">Variable used to store the information of bit 11.</param>
        /// <param name="varbit12">Variable used to store the information of bit 12.</param>
        /// <param name="varbit13">Variable used to store the information of bit 13.</param>
        /// <param name="varbit14">Variable used to store the information of bit 14.</param>
        /// <param name="varbit15">Variable used to store the information of bit 15.</param>
        /// <param name="supportssubindex">Define if this parameter supports the usage of a subindex. If the application of the IODD are in conflict 
        /// with its declaration in the DeviceFunctions section, it ignored and the application means.</param>
        public IoLinkCmdBitEnumerated2Byte(BaseBo bo, ushort iolinkindex, int varbit0, int varbit1, int varbit2, int varbit3, int varbit4, int varbit5, int varbit6, int varbit7,
                                                                    int varbit8, int varbit9, int varbit10, int varbit11, int varbit12, int varbit13, int varbit14, int varbit15, bool supportssubindex = true)
            : base(bo, iolinkindex, supportssubindex, varbit0, varbit1, varbit2, varbit3, varbit4, varbit5, varbit6, varbit7,
                                        varbit8, varbit9, varbit10, varbit11, varbit12, varbit13, varbit14, varbit15)
        {
        }

        #endregion

        #region " IoLinkBaseCmd Overrides "

        /// <summary>
        /// Get the Command data for sending
        /// </summary>
        /// <param name="iolinksubindex">SubIndex</param>
        /// <returns>Command content.</returns>
        protected override byte[] GetCmdData(byte iolinksubindex)
        {
            byte[] cmdData = null;
            CWGenericDataType cwGenericDataType = null;

            if (iolinksubindex >= 1 && iolinksubindex <= 16)
            {
                if (SupportsSubIndex)
                {
                    cmdData = new byte[1];
                }
                else
                {
                    cmdData = new byte[2];
                }
            }
            else
            {
                cmdData = new byte[2];
                iolinksubindex = 0;
            }


            if (iolinksubindex == 0)
            {
                for (byte loop = 0; loop < 8; loop++)
                {
                    cwGenericDataType = GetObject(loop);
                    if (cwGenericDataType != null)
                    {
                        ToolFunctions.PutBit(ref cmdData[1], loop, (byte)cwGenericDataType.Int);
                    }
                }
                for (byte loop = 0; loop < 8; loop++)
                {
                    cwGenericDataType = GetObject(loop + 8);
                    if (cwGenericDataType != null)
                    {
                        ToolFunctions.PutBit(ref cmdData[0], loop, (byte)cwGenericDataType.Int);
                    }
                }
            }
            else
            {
                if (SupportsSubIndex)
                {
                    cwGenericDataType = GetObject(iolinksubindex - 1);
                    if (cwGenericDataType != null)
                    {
                        cmdData[0] = (byte)(cwGenericDataType.Int == 0 ? 0 : 1);
                    }
                }
                else
                {
                    for (byte loop = 0; loop < 8; loop++)
                    {
                        if (loop == (iolinksubindex - 1))
                        {
                            cwGenericDataType = GetObject(loop);
                        }
                        else
                        {
                            cwGenericDataType = GetObject(CWBaseDefinitions.DATASET.GLOBAL_DTM, loop);
                        }
                        if (cwGenericDataType != null)
                        {
                            ToolFunctions.PutBit(ref cmdData[1], loop, (byte)cwGenericDataType.Int);
                        }
                    }
                    for (byte loop = 0; loop < 8; loop++)
                    {
                        if ((loop + 8) == (iolinksubindex - 1))
                        {
                            cwGenericDataType = GetObject(loop + 8);
                        }
                        else
                        {
                            cwGenericDataType = GetObject(CWBaseDefinitions.DATASET.GLOBAL_DTM, loop + 8);
                        }
                        if (cwGenericDataType != null)
                        {
                            ToolFunctions.PutBit(ref cmdData[0], loop, (byte)cwGenericDataType.Int);
                        }
                    }

                }
            }

            return cmdData;
        }
        /// <summary>
        /// Set the response data to the source data.
        /// </summary>
        /// <param name="iolinksubindex">The subindex of the cmd data</param>
        /// <param name="response">byte array of the cmddata which are supported by the corresponding component type</param>
        /// <returns>true if the response data are in the correct format else false.</returns>
        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool ret = false;
            CWGenericDataType cwGenericDataType = null;

            if (response != null && response.Length >= 2)
            {
                for (byte loop = 0; loop < 8; loop++)
                {
                    cwGenericDataType = GetObject(loop);
                    if (cwGenericDataType != null)
                    {
                        cwGenericDataType.Value = ToolFunctions.GetBit(response[1], loop);
                    }
                }
                for (byte loop = 0; loop < 8; loop++)
                {
                    cwGenericDataType = GetObject(loop + 8);
                    if (cwGenericDataType != null)
                    {
                        cwGenericDataType.Value = ToolFunctions.GetBit(response[0], loop);
                    }
                }
                ret = true;
            }

            return ret;
        }

        #endregion
    }
}
