/*
 * Converts two switch-point values (SP1 and SP2) between float data items and an 8-byte IO-Link
 * payload, scaling by an integer resolution factor. GetCmdData can write both points, or only one
 * when a subindex of 1 or 2 is given. SetCmdData always decodes both points from an 8-byte
 * response as signed big-endian integers. Positions 0 and 1 of the base variable list hold SP1 and
 * SP2.
 */
using System;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.DTM.General;

namespace SELBERO.PF.VIM3.Dtm.Cmds
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IoLinkCmdIQFunctionValueTemp : IoLinkBaseCmd
    {
        const int CVARVALUESP1 = 0;
        const int CVARVALUESP2 = 1;
        private int m_ResFactor = 1;

        public IoLinkCmdIQFunctionValueTemp(BaseBo bo, ushort iolinkindex, int resfactor, int varvaluesp1, int varvaluesp2)
            : base(bo, iolinkindex, varvaluesp1, varvaluesp2)
        {
            m_ResFactor = resfactor;
        }

        /// <summary>
        /// The write index starts at 0 for every call, so a single-point write always fills bytes 0
        /// to 3.
        /// </summary>
        protected override byte[] GetCmdData(byte iolinksubindex)
        {
            byte[] cmdata = null;
            CWGenericDataType data = null;
            int index = 0;

            // Subindex 1 or 2 writes just one switch point into a 4-byte buffer.
            if ((iolinksubindex == 1) || (iolinksubindex == 2))
            {
                cmdata = new byte[4];
            }
            else
            {
                // Any other subindex writes both points into 8 bytes, SP1 then SP2, and is folded
                // to 0 so both branches below run.
                cmdata = new byte[8];
                iolinksubindex = 0;
            }

            if ((iolinksubindex == 0) || (iolinksubindex == 1))
            {
                data = this.GetObject(CVARVALUESP1);
                if (data != null)
                {
                    // The cast truncates toward zero, with no rounding. For example, 2.79 with
                    // factor 10 gives 27.9, which becomes 27; -2.79 gives -27.
                    long valinv = (int)(data.Float * m_ResFactor);
                    // DWORD
                    int wordValue = ToolFunctions.HighWord(valinv);
                    cmdata[index++] = ToolFunctions.HighByte(wordValue);
                    cmdata[index++] = ToolFunctions.LowByte(wordValue);
                    wordValue = ToolFunctions.LowWord(valinv);
                    cmdata[index++] = ToolFunctions.HighByte(wordValue);
                    cmdata[index++] = ToolFunctions.LowByte(wordValue);
                }
            }

            // For subindex 2, index is still 0 here, so SP2 lands in bytes 0-3 of the 4-byte
            // buffer. For subindex 0, SP2 follows SP1 in bytes 4-7.
            if ((iolinksubindex == 0) || (iolinksubindex == 2))
            {
                data = this.GetObject(CVARVALUESP2);
                if (data != null)
                {
                    long valinv = (int)(data.Float * m_ResFactor);
                    // DWORD
                    int wordValue = ToolFunctions.HighWord(valinv);
                    cmdata[index++] = ToolFunctions.HighByte(wordValue);
                    cmdata[index++] = ToolFunctions.LowByte(wordValue);
                    wordValue = ToolFunctions.LowWord(valinv);
                    cmdata[index++] = ToolFunctions.HighByte(wordValue);
                    cmdata[index++] = ToolFunctions.LowByte(wordValue);
                }
            }

            return cmdata;
        }

        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool result = false;
            // Needs at least 8 bytes. SP1 is read from bytes 0-3 and SP2 from bytes 4-7, whatever
            // the subindex.
            if ((response != null) && (response.Length >= 8))
            {
                CWGenericDataType data = null;

                int varraw = 0;

                // SP1 (switch point 1)
                data = this.GetObject(CVARVALUESP1);
                if (data != null)
                {
                    // Reverses the bytes so that BitConverter on a little-endian host reads
                    // response[0] as the most significant byte. The value is read as signed.
                    byte[] arr = new byte[] { response[3], response[2], response[1], response[0] };
                    // Worked example: bytes FF FF FF 9C give -100, and with factor 10 SP1 becomes
                    // -10.0.
                    varraw = BitConverter.ToInt32(arr, 0);
                    data.Value = (float)varraw / (float)m_ResFactor;
                }

                // SP2 (switch point 2)
                data = this.GetObject(CVARVALUESP2);
                if (data != null)
                {
                    byte[] arr = new byte[] { response[7], response[6], response[5], response[4] };
                    varraw = BitConverter.ToInt32(arr, 0);
                    data.Value = (float)varraw / (float)m_ResFactor;
                }

                result = true;
            }

            return result;
        }

    }
}
