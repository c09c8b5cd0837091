/*
 * Converts one signed setpoint value between a float data item and a 4-byte IO-Link payload,
 * scaling by an integer resolution factor. GetCmdData builds the outgoing bytes by multiplying by
 * the factor and rounding. SetCmdData reads a 4-byte response back and divides by the same factor.
 * The variable handed to the base constructor is reached through GetObject at position 0.
 */
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.DTM.General;

namespace SELBERO.PF.VIM3.Dtm.Cmds
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IoLinkCmdIQFunctionValue : IoLinkBaseCmd
    {
        const int CVARVALUE = 0;
        /// <summary>
        /// Scale between the float shown to the user and the integer on the wire. The constructor
        /// always overwrites it, so the initializer value 1 is never used.
        /// </summary>
        private int m_ResFactor = 1;

        public IoLinkCmdIQFunctionValue(BaseBo bo, ushort iolinkindex, int resfactor, int varvalue)
            : base(bo, iolinkindex, varvalue)
        {
            m_ResFactor = resfactor;
        }

        protected override byte[] GetCmdData(byte iolinksubindex)
        {
            byte[] cmdata = null;
            CWGenericDataType data = null;
            int index = 0;

            // Subindex 1 and every other subindex both produce a 4-byte buffer. Any value other
            // than 1 is folded to 0, so the following check always passes.
            if (iolinksubindex == 1)
            {
                cmdata = new byte[4];
            }
            else
            {
                cmdata = new byte[4];
                iolinksubindex = 0;
            }
            if ((iolinksubindex == 0) || (iolinksubindex == 1))
            {
                data = this.GetObject(CVARVALUE);
                if (data != null)
                {
                    // Rounds half away from zero after scaling, then truncates to int. For
                    // example, 1.25 with factor 10 gives 12.5, which becomes 13; -1.25 gives -13.
                    long valinv = (int)System.Math.Round(data.Float * m_ResFactor, System.MidpointRounding.AwayFromZero);
                    // DWORD
                    int wordValue = ToolFunctions.HighWord(valinv);
                    // Bytes are written as HighWord's high and low byte, then LowWord's high and
                    // low byte. If the data item is null, the buffer is sent as four zero bytes.
                    cmdata[index++] = ToolFunctions.HighByte(wordValue);
                    cmdata[index++] = ToolFunctions.LowByte(wordValue);
                    wordValue = ToolFunctions.LowWord(valinv);
                    cmdata[index++] = ToolFunctions.HighByte(wordValue);
                    cmdata[index++] = ToolFunctions.LowByte(wordValue);
                }
            }

            return cmdata;
        }

        /// <summary>
        /// Needs at least 4 bytes, and only bytes 0-3 are read. A null data item still returns
        /// true, but no value is set.
        /// </summary>
        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool result = false;
            if ((response != null) && (response.Length >= 4))
            {
                CWGenericDataType data = null;

                data = this.GetObject(CVARVALUE);
                if (data != null)
                {
                    // The result is divided as a float, so a factor of 0 gives Infinity or NaN
                    // instead of throwing.
                    data.Value = (float)ToolFunctions.MakeDWord(ToolFunctions.MakeWord(response[0], response[1]), ToolFunctions.MakeWord(response[2], response[3])) / (float)m_ResFactor;
                }

                result = true;
            }

            return result;
        }

    }
}
