/*
 * Stores up to 32 boolean flags packed into the bits of one int, read and written by position
 * through an indexer that rejects any position outside 0 to 31.
 */
using System;

namespace SELBERO.PF.BaseUi.Classes
{
    internal class clsBitArray
    {
        private const int NUMBITS = 32;
        private int m_Bits = 0;

        public bool this[int BitPos]
        {
            get
            {
                BitPosValid(BitPos);
                // Masks out a single bit; for BitPos 3 the mask is 8, so the result is true only
                // when m_Bits has that bit set.
                return (m_Bits & (1 << BitPos)) != 0;
            }
            set
            {
                BitPosValid(BitPos);
                if (value)
                {
                    m_Bits |= 1 << BitPos;
                }
                else
                {
                    m_Bits &= ~(1 << BitPos);
                }
            }
        }

        private void BitPosValid(int BitPos)
        {
            if (BitPos < 0 || BitPos >= NUMBITS)
                throw new ArgumentOutOfRangeException();
        }

        public void Clear()
        {
            m_Bits = 0;
        }
    }
}
