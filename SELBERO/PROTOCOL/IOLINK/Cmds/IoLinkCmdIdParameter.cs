/*
 * Decodes the IO-Link identification parameter block returned by the device into up to ten display
 * variables. These cover vendor and device ID in decimal and hex, protocol version, minimum and
 * master cycle times, process data input and output lengths, and SIO support. SetCmdData reads
 * fixed byte offsets from the response, each given by a CSUBINDEX constant. Each result goes into
 * the variable at the matching CVAR position, but only when that variable exists.
 */
using SELBERO.DTM.Cmds;
using System.Runtime.InteropServices;
using CWGenericBase;
using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.PROTOCOL.IOLINK.Cmds
{
    /// <summary>
    /// IOLINK Command used to represetn the IDentification Parameters.
    /// 
    /// Hint:
    /// See also transactions ITransactionCallback
    /// </summary>
    [ComVisible(false)]
    public class IoLinkCmdIdParameter : IoLinkBaseCmd
    {
        #region " Variables and Enums "

        /// <summary>
        /// Positions of the variables in the order the constructor passes them to the base class;
        /// GetObject takes these positions, and a position with no variable comes back null and is
        /// skipped.
        /// </summary>
        private const int CVARVENDORID = 0;
        private const int CVARVENDORIDHEX = 1;
        private const int CVARDEVICEID = 2;
        private const int CVARDEVICEIDHEX = 3;
        private const int CVARIOLINKPROTOCOLVERSION = 4;
        private const int CVARIOLINKMINCYLCETIME = 5;
        private const int CVARIOLINKMASTERCYLCETIME = 6;
        private const int CVARIOLINKDATAINPUT = 7;
        private const int CVARIOLINKDATAOUTPUT = 8;
        private const int CVARIOLINKSIOSUPPORT = 9;

        /// <summary>
        /// Byte offsets into the response array, so for example response[0x07] is read as the first
        /// vendor ID byte.
        /// </summary>
        private const byte CSUBINDEX_IOLINKMASTERCYLCETIME = 0x01;
        private const byte CSUBINDEX_IOLINKMINCYLCETIME = 0x02;
        private const byte CSUBINDEX_IOLINKPROTOCOLVERSION = 0x04;
        private const byte CSUBINDEX_IOLINKDATAINPUT = 0x05;
        private const byte CSUBINDEX_IOLINKDATAOUTPUT = 0x06;
        private const byte CSUBINDEX_VENDOR_ID1 = 0x07;
        private const byte CSUBINDEX_VENDOR_ID2 = 0x08;
        private const byte CSUBINDEX_DEVICE_ID1 = 0x09;
        private const byte CSUBINDEX_DEVICE_ID2 = 0x0A;
        private const byte CSUBINDEX_DEVICE_ID3 = 0x0B;
        private const byte CSUBINDEX_FUNCTION_ID1 = 0x0C;
        private const byte CSUBINDEX_FUNCTION_ID2 = 0x0D;

        #endregion

        #region " Constructor "

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bo">The corresponding business object</param>
        /// <param name="iolinkindex">iolink 16 bit index</param>
        /// <param name="varvendorid">Variable used to store the vendor id.</param>
        /// <param name="varvendoridhex">Variable used to store the vendor id hex value.</param>
        /// <param name="vardeviceid">Variable used to store the device id.</param>
        /// <param name="vardeviceidhex">Variable used to store the device id hex value.</param>
        /// <param name="variolinkprotocolversion">Variable used to store the iolink protocol version.</param>
        /// <param name="variolinkmincylcetime">Variable used to store the iolink minimum cycle time.</param>
        /// <param name="variolinkmastercylcetime">Variable used to store the iolink master cycle time.</param>
        /// <param name="variolinkdatainput">Variable used to store the iolink data-input length.</param>
        /// <param name="variolinkdataoutput">Variable used to store the iolink data-output length.</param>
        /// <param name="variolinksiosupport">Variable used to store the iolink SIO support.</param>
        public IoLinkCmdIdParameter(BaseBo bo, ushort iolinkindex,
                                        int varvendorid, int varvendoridhex, int vardeviceid, int vardeviceidhex, int variolinkprotocolversion,
                                        int variolinkmincylcetime, int variolinkmastercylcetime, int variolinkdatainput, int variolinkdataoutput,
                                        int variolinksiosupport)
            : base(bo, iolinkindex, varvendorid, varvendoridhex, vardeviceid, vardeviceidhex, variolinkprotocolversion,
                                        variolinkmincylcetime, variolinkmastercylcetime, variolinkdatainput, variolinkdataoutput,
                                        variolinksiosupport)
        {
        }

        #endregion

        #region " IoLinkBaseCmd Overrides "

        /// <summary>
        /// Set the response data to the source data.
        /// </summary>
        /// <param name="iolinksubindex">The subindex of the cmd data</param>
        /// <param name="response">byte array of the cmddata which are supported by the corresponding component type</param>
        /// <returns>true if the response data are in the correct format else false.</returns>
        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            // Scratch values shared by all fields; multiplyer and add are set in every switch
            // branch, so nothing carries over from the minimum to the master cycle time.
            bool ret = false;
            int value = 0;
            long longvalue = 0;
            string stringvalue = "";
            byte bytevalue = 0;
            float floatvalue = 0;
            float multiplyer = 1;
            float add = 0;

            CWGenericDataType cwGenericDataType = null;

            // At least 16 bytes are required; shorter or null input leaves every variable
            // unchanged and returns false, otherwise true is returned even when no variable
            // exists.
            if (response != null && response.Length >= 16)
            {
                ret = true;
                // The two vendor ID bytes form one word with the first as high byte, e.g. 0x01 and
                // 0x2A give 298, shown as "298" and "0x012A".
                value = ToolFunctions.MakeWord(response[CSUBINDEX_VENDOR_ID1], response[CSUBINDEX_VENDOR_ID2]);
                cwGenericDataType = GetObject(CVARVENDORID);
				if (cwGenericDataType != null)
					cwGenericDataType.Value = value.ToString();

                cwGenericDataType = GetObject(CVARVENDORIDHEX);
				if (cwGenericDataType != null)
					cwGenericDataType.Value = "0x" + value.ToString("X4");

                // Three device ID bytes form a 24-bit value with the first byte highest: 0x01,
                // 0x02, 0x03 give 0x010203 = 66051, and X6 pads the hex form to six digits.
                longvalue = ToolFunctions.MakeDWord(ToolFunctions.MakeWord(0, response[CSUBINDEX_DEVICE_ID1]), ToolFunctions.MakeWord(response[CSUBINDEX_DEVICE_ID2], response[CSUBINDEX_DEVICE_ID3]));
                cwGenericDataType = GetObject(CVARDEVICEID);
				if (cwGenericDataType != null)
					cwGenericDataType.Value = longvalue.ToString();

                cwGenericDataType = GetObject(CVARDEVICEIDHEX);
				if (cwGenericDataType != null)
					cwGenericDataType.Value = "0x" + longvalue.ToString("X6");

                cwGenericDataType = GetObject(CVARIOLINKPROTOCOLVERSION);
				if (cwGenericDataType != null)
				{
					// Each hex digit of the byte becomes one side of the dot, e.g. 0x11 gives "11"
					// and then "1.1"; X2 always yields two digits, so both Substring calls stay in
					// range.
					bytevalue = response[CSUBINDEX_IOLINKPROTOCOLVERSION];
					stringvalue = bytevalue.ToString("X2");
					stringvalue = stringvalue.Substring(0, 1) + "." + stringvalue.Substring(1, 1);
					cwGenericDataType.Value = stringvalue;
				}
                cwGenericDataType = GetObject(CVARIOLINKMINCYLCETIME);
                if (cwGenericDataType != null)
                {
                    bytevalue = response[CSUBINDEX_IOLINKMINCYLCETIME];

                    // The top two bits pick the time base and the low six bits the count: 0 gives
                    // count x 0.1, 1 gives 6.4 + count x 0.4, 2 gives 32 + count x 1.6, and 3
                    // falls to the default of count x 1. E.g. 0x4A has base 1 and count 10, giving
                    // 10.4, written as "10.4".
                    switch (ToolFunctions.GetBitRange(bytevalue, 6, 7))
                    {
                        case 0:
                            multiplyer = 0.1f;
                            add = 0;
                            break;

                        case 1:
                            add = 6.4f;
                            multiplyer = 0.4f;
                            break;

                        case 2:
                            add = 32;
                            multiplyer = 1.6f;
                            break;

                        default:
                            add = 0;
                            multiplyer = 1;
                            break;
                    }

                    // Masking with 0x3F drops the two base bits before scaling, so only the count
                    // is multiplied.
                    floatvalue = ((bytevalue & 0x3F) * multiplyer) + add;
                    cwGenericDataType.Value = floatvalue.ToString("0.0");
                }
                cwGenericDataType = GetObject(CVARIOLINKMASTERCYLCETIME);
                if (cwGenericDataType != null)
                {
                    bytevalue = response[CSUBINDEX_IOLINKMASTERCYLCETIME];

                    // Decoded the same way as the minimum cycle time, but from its own byte.
                    switch (ToolFunctions.GetBitRange(bytevalue, 6, 7))
                    {
                        case 0:
                            multiplyer = 0.1f;
                            add = 0;
                            break;

                        case 1:
                            add = 6.4f;
                            multiplyer = 0.4f;
                            break;

                        case 2:
                            add = 32;
                            multiplyer = 1.6f;
                            break;

                        default:
                            add = 0;
                            multiplyer = 1;
                            break;
                    }

                    floatvalue = ((bytevalue & 0x3F) * multiplyer) + add;

                    cwGenericDataType.Value = floatvalue.ToString("0.0");
                }

                cwGenericDataType = GetObject(CVARIOLINKDATAINPUT);
                if (cwGenericDataType != null)
                {
                    // With bit 7 clear the low five bits are the length itself; with it set they
                    // count units of eight, so 0x85 gives (5 + 1) x 8 = 48 while 0x05 gives 5.
                    if (ToolFunctions.GetBit(response[CSUBINDEX_IOLINKDATAINPUT], 7) == 0)
                    {
                        value = (byte)(response[CSUBINDEX_IOLINKDATAINPUT] & 0x1F);
                    }
                    else
                    {
                        value = ((response[CSUBINDEX_IOLINKDATAINPUT] & 0x1F) + 1) * 8;
                    }
                    cwGenericDataType.Value = value.ToString();
                }
                cwGenericDataType = GetObject(CVARIOLINKDATAOUTPUT);
                if (cwGenericDataType != null)
                {
                    // Same encoding as the input length, read from the output byte.
                    if (ToolFunctions.GetBit(response[CSUBINDEX_IOLINKDATAOUTPUT], 7) == 0)
                    {
                        value = (byte)(response[CSUBINDEX_IOLINKDATAOUTPUT] & 0x1F);
                    }
                    else
                    {
                        value = ((response[CSUBINDEX_IOLINKDATAOUTPUT] & 0x1F) + 1) * 8;
                    }
                    cwGenericDataType.Value = value.ToString();
                }

                cwGenericDataType = GetObject(CVARIOLINKSIOSUPPORT);
                if (cwGenericDataType != null)
                {
                    // SIO support is bit 6 (0x40) of the input length byte, stored as 0 or 1 as a
                    // byte value rather than as a string like the other fields.
                    bytevalue = (byte)((response[CSUBINDEX_IOLINKDATAINPUT] & 0x40) == 0 ? 0 : 1);
                    cwGenericDataType.Value = bytevalue;                    
                }
            }

            return ret;
        }

        #endregion
    }
}
