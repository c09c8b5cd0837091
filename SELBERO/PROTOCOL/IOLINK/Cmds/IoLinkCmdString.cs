using System;
using System.Text;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using CWGenericBase;
using System.Runtime.InteropServices;
using SELBERO.DTM.General;

namespace SELBERO.PROTOCOL.IOLINK.Cmds
{
    /// <summary>
    /// IOLINK Command used to represent string values.
    /// 
    /// Hint:
    /// See also transactions ITransactionCallback
    /// </summary>
    [ComVisible(false)]
    public class IoLinkCmdString : IoLinkBaseCmd
    {
        #region " Variables "

        private int m_Datalength;
        #region " Constructors "

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bo">the corresponding business object.</param>
        /// <param name="iolinkindex">iolink 16 bit index</param>
        /// <param name="var">The variable which will represent the string value</param>
        public IoLinkCmdString(BaseBo bo, ushort iolinkindex, int var)
            : base(bo, iolinkindex, var)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bo">the corresponding business object.</param>
        /// <param name="datalength">The mandatory length of the data</param>
        /// <param name="iolinkindex">iolink 16 bit index</param>
        /// <param name="var">The variable which will represent the string value</param>
        public IoLinkCmdString(BaseBo bo, int datalength, ushort iolinkindex, int var)
            : base(bo, iolinkindex, var)
        {
            m_Datalength = datalength;
        }
        #endregion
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

            cwGenericDataType = GetObject(0);
            if (cwGenericDataType != null)
            {
                cmdData = Encoding.UTF8.GetBytes(cwGenericDataType.String);
                if (m_Datalength > 0)
                {
                    byte[] tmpdata = cmdData;
                    cmdData = new byte[m_Datalength];
                    for (int loop = 0; loop < (tmpdata.Length < m_Datalength ? tmpdata.Length : m_Datalength); loop++)
                    {
                        cmdData[loop] = tmpdata[loop];
                    }
                    for (int loop = tmpdata.Length; loop < m_Datalength; loop++)
                    {
                        cmdData[loop] = (byte)'\x20';
                    }
                }
                else
                {
                    if (cmdData.Length == 0)
                        cmdData = Encoding.UTF8.GetBytes("\x00");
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

            if (response != null)
            {
                cwGenericDataType = GetObject(0);
                if (cwGenericDataType != null)
                {
                    if (m_Datalength == 0)
                    {
                        cwGenericDataType.Value = Encoding.UTF8.GetString(response);
                    }
                    else
                    {
                        cwGenericDataType.Value = Encoding.UTF8.GetString(response).TrimEnd();
                    }
                    ret = true;
                }
            }
            return ret;
        }
        #endregion
    }
}
