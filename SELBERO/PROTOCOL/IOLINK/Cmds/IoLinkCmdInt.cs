using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.General;
using System.Runtime.InteropServices;
using CWGenericBase;

namespace SELBERO.PROTOCOL.IOLINK.Cmds
{
    /// <summary>
    /// IOLINK Command used to represent Integer values.
    /// 
    /// Hint:
    /// See also transactions ITransactionCallback
    /// </summary>
    [ComVisible(false)]
    public class IoLinkCmdInt : IoLinkBaseCmd
    {
        #region " Constructor "

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bo">the corresponding business object.</param>
        /// <param name="iolinkindex">iolink 16 bit index</param>
        /// <param name="var">The variable which will represent the int value</param>
        public IoLinkCmdInt(BaseBo bo, ushort iolinkindex, int var)
            : base(bo, iolinkindex, var)
        {
        }

        #endregion

        #region " IoLinkBaseCmd Overrides"

        /// <summary>
        /// Get the Command data for sending
        /// </summary>
        /// <param name="iolinksubindex">SubIndex</param>
        /// <returns>Command content.</returns>
        protected override byte[] GetCmdData(byte iolinksubindex)
        {
            byte[] cmdData = null;
            CWGenericDataType cwGenericDataType = null;

            cmdData = new byte[2];

            cwGenericDataType = GetObject(0);
            if (cwGenericDataType != null)
            {
                int value = cwGenericDataType.Int;
                cmdData[0] = ToolFunctions.HighByte(value);
                cmdData[1] = ToolFunctions.LowByte(value);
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
                cwGenericDataType = GetObject(0);
                if (cwGenericDataType != null)
                {
                    cwGenericDataType.Value = ToolFunctions.MakeWord(response[0], response[1]);
                    ret = true;
                }
            }

            return ret;
        }
        #endregion
    }
}
