/*
 * Decodes a 12-byte IO-Link response into four device status strings, one for each 3-byte group.
 * Each string pairs the raw bytes with a text from the localized enumeration list of
 * VarDetailedDeviceStatus1. The response is handled by the SetCmdData override; the base command
 * only receives the business object, the IO-Link index and the constant 1.
 */
using System;
using System.Collections.Generic;
using SELBERO.DTM.BusinessObject;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.DTM.General;
using SELBERO.Language;

namespace SELBERO.PF.VIM3.Dtm.Cmds
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IoLinkCmdDeviceStatus : IoLinkBaseCmd
    {
        /// <summary>
        /// Cached enumeration entries that map status codes to texts. The list is filled on the
        /// first accepted response and reused by every later one, and all four status groups share
        /// it.
        /// </summary>
        private List<DianavLocEnumItem> m_EnumItems = null;

        public IoLinkCmdDeviceStatus(BaseBo bo, ushort iolinkindex)
            : base(bo, iolinkindex, 1)
        {
        }

        /// <summary>
        /// Returns false without touching any data item when the response is null or shorter than
        /// 12 bytes. Otherwise it sets all four status items and returns true.
        /// </summary>
        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool result = false;

            // Groups 1 to 4 use bytes 0-2, 3-5, 6-8 and 9-11, so byte 11 is the last one read.
            // Extra bytes beyond 12 are ignored.
            if ((response != null) && (response.Length >= 12))
            {
                if (m_EnumItems == null)
                {
                    // Only the enumeration of VarDetailedDeviceStatus1 is loaded, and it is used
                    // for all four groups.
                    m_EnumItems = this.Bo.DianavLoc.GetEnumItems(VAR.VarDetailedDeviceStatus1.ToString(), "", "GLOBAL");
                }

                // The code is built from three response bytes plus a zero byte, so it only ever
                // uses the low 24 bits. It is compared with each enumeration Id below.
                Int64 statuscode = ToolFunctions.MakeDWord(ToolFunctions.MakeWord(response[0], response[1]), ToolFunctions.MakeWord(response[2], (byte)0));

                String statusstring = "";
                // Takes the first entry whose Id matches the code. When no entry matches, the text
                // stays empty.
                foreach (DianavLocEnumItem item in m_EnumItems)
                {
                    if (item.Id == statuscode)
                    {
                        statusstring = item.Text;
                        break;
                    }
                }
                // The displayed value is "0x", the three raw bytes as formatted by
                // ConvertByteArrayToString, a space, and the matched text. An unknown code
                // therefore ends in a bare trailing space.
                statusstring = "0x" + ToolFunctions.ConvertByteArrayToString(response, 0, 3) + " " + statusstring;
                this.GetDataItem<String>(VAR.VarDetailedDeviceStatus1).ValueOnline = statusstring;


                // Second group, bytes 3 to 5, decoded the same way as the first.
                statuscode = ToolFunctions.MakeDWord(ToolFunctions.MakeWord(response[3], response[4]), ToolFunctions.MakeWord(response[5], (byte)0));

                statusstring = "";
                foreach (DianavLocEnumItem item in m_EnumItems)
                {
                    if (item.Id == statuscode)
                    {
                        statusstring = item.Text;
                        break;
                    }
                }
                statusstring = "0x" + ToolFunctions.ConvertByteArrayToString(response, 3, 3) + " " + statusstring;
                this.GetDataItem<String>(VAR.VarDetailedDeviceStatus2).ValueOnline = statusstring;


                // Third group, bytes 6 to 8.
                statuscode = ToolFunctions.MakeDWord(ToolFunctions.MakeWord(response[6], response[7]), ToolFunctions.MakeWord(response[8], (byte)0));

                statusstring = "";
                foreach (DianavLocEnumItem item in m_EnumItems)
                {
                    if (item.Id == statuscode)
                    {
                        statusstring = item.Text;
                        break;
                    }
                }
                statusstring = "0x" + ToolFunctions.ConvertByteArrayToString(response, 6, 3) + " " + statusstring;
                this.GetDataItem<String>(VAR.VarDetailedDeviceStatus3).ValueOnline = statusstring;


                // Fourth group, bytes 9 to 11.
                statuscode = ToolFunctions.MakeDWord(ToolFunctions.MakeWord(response[9], response[10]), ToolFunctions.MakeWord(response[11], (byte)0));

                statusstring = "";
                foreach (DianavLocEnumItem item in m_EnumItems)
                {
                    if (item.Id == statuscode)
                    {
                        statusstring = item.Text;
                        break;
                    }
                }
                statusstring = "0x" + ToolFunctions.ConvertByteArrayToString(response, 9, 3) + " " + statusstring;
                this.GetDataItem<String>(VAR.VarDetailedDeviceStatus4).ValueOnline = statusstring;


                result = true;
            }

            return result;
        }

    }
}
