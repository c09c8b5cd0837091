using System;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.General;
using System.Runtime.InteropServices;
using CWGenericBase;

namespace SELBERO.PROTOCOL.IOLINK.Cmds
{
    /// <summary>
    /// IOLINK Command used to represent Long values.
    /// 
    /// Hint:
    /// See also transactions ITransactionCallback
    /// </summary>
    [ComVisible(false)]
    public class IoLinkCmdLong : IoLinkBaseCmd
    {

        #region " Constructor "
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bo">the corresponding business object.</param>
        /// <param name="iolinkindex">iolink 16 bit index</param>
        /// <param name="var">The variable which will represent the long value</param>
        public IoLinkCmdLong(BaseBo bo, ushort iolinkindex, int var)
            : base(bo, iolinkindex, var)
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

            cmdData = new byte[4];

            cwGenericDataType = GetObject(0);
            if (cwGenericDataType != null)
            {
                long lvalue = Convert.ToInt64(cwGenericDataType.String);
                int ivalue = 0;

                ivalue = ToolFunctions.HighWord(lvalue);
                cmdData[0] = ToolFunctions.HighByte(ivalue);
                cmdData[1] = ToolFunctions.LowByte(ivalue);

                ivalue = ToolFunctions.LowWord(lvalue);
                cmdData[2] = ToolFunctions.HighByte(ivalue);
                cmdData[3] = ToolFunctions.LowByte(ivalue);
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

            if (response != null && response.Length >= 4)
            {
                cwGenericDataType = GetObject(0);
                if (cwGenericDataType != null)
                {
                    cwGenericDataType.Value = ToolFunctions.MakeDWord(ToolFunctions.MakeWord(response[0], response[1]),
                                                                        ToolFunctions.MakeWord(response[2], response[3])).ToString();
                    ret = true;
                }
            }

            return ret;
        }

        #endregion

    }
}
