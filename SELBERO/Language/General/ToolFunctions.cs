/*
 * Static helpers with no shared state: lenient number parsing, ASCII and hex conversions between
 * bytes and strings, big-endian packing, word, byte and bit arithmetic, and small wrappers for the
 * registry, shell launching, XML attributes and enum parsing. Most methods catch their own
 * exceptions and return 0, an empty string, null or the caller's default instead, so a bad input
 * looks the same as a genuine zero or default. No call order is needed; NextString is the one
 * method that changes its argument, cutting a token off the front of a ref string.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Globalization;
using System.Xml;

namespace SELBERO.Language.General
{
    internal class ToolFunctions
    {
        #region Convert
        public static byte[] StringToByte(string data)
        {
            // ASCII is a static Encoding member reached through UTF8Encoding, so characters above
            // 127 become '?' (0x3F) rather than multi-byte UTF-8.
            return UTF8Encoding.ASCII.GetBytes(data);
        }

        public static string ByteToString(byte[] data)
        {
            string text = "";
            if (data != null)
            {
                text = UTF8Encoding.ASCII.GetString(data);
                // Fixed-size buffers are zero-padded, so the text is cut at the first NUL, e.g.
                // bytes 'A','B',0,'C' give "AB"; a null array gives "".
                int p = text.IndexOf("\0");
                if (p >= 0) text = text.Substring(0,p);
            }
            return text;
        }

        /// <summary>
        /// Converts array of bytes into a string of hex
        /// </summary>
        /// <param name="bytes">array of bytes</param>
        /// <returns></returns>
        public static string ConvertByteArrayToString(byte[] bytes)
        {
            System.Text.StringBuilder retVal = null;
            if (bytes != null && bytes.Length != 0)
            {
                int length = bytes.Length;
                char[] hexDigits = "0123456789ABCDEF".ToCharArray();
                char[] chars = new char[length * 2];
                int i = 0;
                byte b = 0;
                // Iterate through each byte in the array, extracting the nibbles 
                // from each and using them as an index to the hexDigits array to 
                // extract the corresponding char.
                for (int pos = 0; pos < length; pos++)
                {
                    b = bytes[pos];
                    // The high nibble comes first, so 0x0A becomes "0A" and {0x0A, 0xFF} becomes
                    // "0AFF"; a null or empty array gives "".
                    chars[i++] = hexDigits[(b >> 4) & 0xF];
                    chars[i++] = hexDigits[b & 0xF];
                }
                retVal = new System.Text.StringBuilder(chars.Length);
                retVal.Append(chars);
            }
            else retVal = new StringBuilder();
            return retVal.ToString();
        }

        /// <summary>
        /// Converts the specified string of 2-digit hexadecimal numbers into an array of bytes. 
        /// 
        /// The string contains no delimiters and is not padded with any whitespace. Characters that are
        /// not hexadecimal digits count as 0. Returns a null reference if the string is a null reference.
        /// </summary>
        /// <param name="text">Specifies a string of hexadecimal numbers</param>
        /// <returns>Array of bytes</returns>
        public static byte[] ConvertStringToByteArray(String text)
        {
            byte[] retVal = null;
            try
            {
                // A null text throws here; the catch below then returns null because retVal has
                // not been assigned yet.
                char[] charArray = text.ToCharArray();

                int j = 0, i = 0;
                // Create our return byte array based on the size of our hex string:
                // a byte occupies two chars, so the char array size is divided by 2.
                retVal = new byte[charArray.Length / 2];
                // For an odd length the last char indexes past the array, and the exception is
                // caught with the bytes filled so far kept, so "1A2" gives {0x1A}.
                while (i < charArray.Length)
                {
                    // The first char of each pair sets the high nibble and the second is added as
                    // the low nibble, e.g. "3f" gives 0x30 + 0x0F = 0x3F.
                    switch (charArray[i++])
                    {
                        case '0': retVal[j] = 0; break;
                        case '1': retVal[j] = (byte)0x10; break;
                        case '2': retVal[j] = (byte)0x20; break;
                        case '3': retVal[j] = (byte)0x30; break;
                        case '4': retVal[j] = (byte)0x40; break;
                        case '5': retVal[j] = (byte)0x50; break;
                        case '6': retVal[j] = (byte)0x60; break;
                        case '7': retVal[j] = (byte)0x70; break;
                        case '8': retVal[j] = (byte)0x80; break;
                        case '9': retVal[j] = (byte)0x90; break;
                        case 'A': case 'a': retVal[j] = (byte)0xA0; break;
                        case 'B': case 'b': retVal[j] = (byte)0xB0; break;
                        case 'C': case 'c': retVal[j] = (byte)0xC0; break;
                        case 'D': case 'd': retVal[j] = (byte)0xD0; break;
                        case 'E': case 'e': retVal[j] = (byte)0xE0; break;
                        case 'F': case 'f': retVal[j] = (byte)0xF0; break;
                        default: retVal[j] = (byte)0x00; break;
                    }
                    if (i < charArray.Length)
                    {
                        switch (charArray[i++])
                        {
                            case '0': break;
                            case '1': retVal[j] += 0x01; break;
                            case '2': retVal[j] += 0x02; break;
                            case '3': retVal[j] += 0x03; break;
                            case '4': retVal[j] += 0x04; break;
                            case '5': retVal[j] += 0x05; break;
                            case '6': retVal[j] += 0x06; break;
                            case '7': retVal[j] += 0x07; break;
                            case '8': retVal[j] += 0x08; break;
                            case '9': retVal[j] += 0x09; break;
                            case 'A':
                            case 'a': retVal[j] += 0x0A; break;
                            case 'B':
                            case 'b': retVal[j] += 0x0B; break;
                            case 'C':
                            case 'c': retVal[j] += 0x0C; break;
                            case 'D':
                            case 'd': retVal[j] += 0x0D; break;
                            case 'E':
                            case 'e': retVal[j] += 0x0E; break;
                            case 'F':
                            case 'f': retVal[j] += 0x0F; break;
                            default:
                                break;
                        }
                    }
                    j++;
                } // end while       
            }
            catch { }
            return retVal;
        }
        internal static long ToLong(Object data)
        {
            long result = 0;
            if (data is string)
            {
                // Only plain digits pass: no sign, no whitespace, since this path does not trim,
                // so "-5" and " 5" give 0; an overflowing digit string is caught and also gives 0.
                if (Regex.IsMatch((string)data, "^[0-9]+$"))
                {
                    try
                    {
                        result = Convert.ToInt64(data);
                    }
                    catch { result = 0; }
                }
            }
            else
            {
                try
                {
                    // Non-string values go straight to Convert, so a null gives 0 and a double is
                    // rounded to the nearest integer, with halves going to the even one (2.5 gives
                    // 2, 3.5 gives 4).
                    result = Convert.ToInt64(data);
                }
                catch { result = 0; }
            }
            return result;
        }

        internal static Double ToDouble(Object data)
        {
            Double result = 0;
            try
            {
                // Strings are read with the current culture's number format here, unlike
                // ToUltraDouble.
                result = Convert.ToDouble(data);
            }
            catch { result = 0; }
            return result;
        }

        public static Double ToUltraDouble(string data)
        {
            Double result = 0;
            try
            {
                // The invariant culture fixes '.' as the decimal separator, so "1.5" gives 1.5
                // whatever the machine's locale is; null or unparsable text gives 0.
                result = Double.Parse(data, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch { result = 0; }
            return result;
        }

        public static int HexStringToInt(string data)
        {
            int result = 0;
            try
            {
                // Parsed as base 16, so "FF" gives 255 and "FFFFFFFF" gives -1 as a two's
                // complement value.
                result = Convert.ToInt32(data, 16);
            }
            catch { result = 0; }
            return result;
        }

        public static int ToInt(Object data)
        {
            int result = 0;
            if (data is string)
            {
                bool flag = false;
                // The check runs on the trimmed text, and Convert.ToInt32 below accepts the
                // surrounding whitespace of the original, so " 7 " gives 7.
                string data1 = (data as string).Trim();

                // check whether negative or not
                if (data1.StartsWith("-"))
                {
                    // One leading '-' is allowed, so "-12" gives -12, while "+5", "1.0" or "12a"
                    // fail the check and give 0.
                    flag = Regex.IsMatch(data1.Substring(1), "^[0-9]+$");
                }
                else
                {
                    flag = Regex.IsMatch(data1, "^[0-9]+$");
                }

                if (flag)
                {
                    try
                    {
                        result = Convert.ToInt32(data);
                    }
                    catch { result = 0; }
                }
            }
            else
            {
                try
                {
                    result = Convert.ToInt32(data);
                }
                catch { result = 0; }
            }
            return result;
        }

        public static uint ToUInt(Object data)
        {
            uint result = 0;
            if (data is string)
            {
                string data1 = (data as string).Trim();

                // No sign is allowed here, so a negative text gives 0, as does a digit string
                // above uint.MaxValue, through the catch.
                if (Regex.IsMatch(data1, "^[0-9]+$"))
                {
                    try
                    {
                        result = Convert.ToUInt32(data);
                    }
                    catch { result = 0; }
                }
            }
            else
            {
                try
                {
                    result = Convert.ToUInt32(data);
                }
                catch { result = 0; }
            }
            return result;
        }

        public static byte ToByte(Object data)
        {
            byte result = 0;
            if (data is string)
            {
                string data1 = (data as string).Trim();

                if (Regex.IsMatch(data1, "^[0-9]+$"))
                {
                    try
                    {
                        // Digit strings above 255, such as "300", overflow and are caught, giving
                        // 0.
                        result = Convert.ToByte(data);
                    }
                    catch { result = 0; }
                }
            }
            else
            {
                try
                {
                    result = Convert.ToByte(data);
                }
                catch { result = 0; }
            }
            return result;
        }

        public static float ToFloat(Object data)
        {
            float result = 0;
            try
            {
                result = Convert.ToSingle(data);
            }
            catch { result = 0; }
            return result;
        }

        public static float ToUltraFloat(string data)
        {
            float result = 0;
            try
            {
                // The same invariant-culture parse as ToUltraDouble, at float precision.
                result = float.Parse(data, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch { result = 0; }
            return result;
        }

        internal static string FloatToUltraString(float data)
        {
            string retVal = "";
            int i = 0;
            int j = 0;
            try
            {
                // The integer part is truncated toward zero and j holds the first two decimals,
                // e.g. 3.5f gives i = 3 and j = 50, so the result is "3.50".
                i = (int)(data);
                j = (int)((data - i) * 100);
                retVal = Math.Abs(j).ToString("00").Trim();
                // at most 2 chars
                if (retVal.Length > 1) retVal = retVal.Substring(0, 2);
                // A zero fraction is dropped, so 2.0f gives "2"; otherwise both digits are kept,
                // trailing zero included.
                if (ToInt(retVal) == 0) retVal = "";
                else retVal = "." + retVal;
                // When the integer part is 0 its ToString loses the sign, so it is added back,
                // e.g. -0.5f gives i = 0, j = -50 and "-0.50"; for -1.5f the "-" comes from i
                // itself, giving "-1.50".
                retVal = ((data < 0 && i == 0 && retVal != "") ? "-" : "") + i.ToString() + retVal;
            }
            catch { retVal = ""; }
            return retVal;
        }

        internal static string FloatToUltraFailureAmpString(float data)
        {
            string retVal = "";
            int i = 0;
            int j = 0;
            try
            {
                i = (int)(data);
                j = (int)((data - i) * 100);
                retVal = Math.Abs(j).ToString("00").Trim();
                // Only the first decimal digit is kept and it is always shown, so 3.5f gives
                // "3.5", 2.0f gives "2.0" and -0.5f gives "-0.5".
                retVal = retVal.Substring(0, 1);
                retVal = "." + retVal;
                retVal = ((data < 0 && i == 0) ? "-" : "") + i.ToString() + retVal;
            }
            catch { retVal = ""; }
            return retVal;
        }

        internal static uint BigEndianBytesToUint(byte[] barray, int startindex)
        {
            uint ret = 0;
            // A null array, or one with fewer than four bytes from startindex, gives 0.
            if (barray != null && barray.Length >= (startindex + 4))
            {
                // byte order reversed due to big-endian
                ret = BitConverter.ToUInt32(new byte[] { barray[3 + startindex], barray[2 + startindex], barray[1 + startindex], barray[0 + startindex] }, 0);
            }
            return ret;
        }
        internal static byte[] BigEndianUintToByteArray(uint uidata)
        {
            byte[] bret = new byte[4];
            // byte order reversed due to big-endian
            byte[] btmp = BitConverter.GetBytes(uidata);
            // Inverse of BigEndianBytesToUint: on a little-endian host 258 gives {0x00, 0x00,
            // 0x01, 0x02}.
            bret[0] = btmp[3];
            bret[1] = btmp[2];
            bret[2] = btmp[1];
            bret[3] = btmp[0];
            return bret;
        }

        internal static int BigEndianBytesToInt(byte[] barray, int startindex)
        {
            int ret = 0;
            if (barray != null && barray.Length >= (startindex + 4))
            {
                // byte order reversed due to big-endian
                ret = BitConverter.ToInt32(new byte[] { barray[3 + startindex], barray[2 + startindex], barray[1 + startindex], barray[0 + startindex] }, 0);
            }
            return ret;
        }
        internal static byte[] BigEndianIntToByteArray(int idata)
        {
            byte[] bret = new byte[4];
            // byte order reversed due to big-endian
            byte[] btmp = BitConverter.GetBytes(idata);
            bret[0] = btmp[3];
            bret[1] = btmp[2];
            bret[2] = btmp[1];
            bret[3] = btmp[0];
            return bret;
        }
        #endregion

        public static string NextString(ref string txt, string sign)
        {
            int p;
            string str = "";
            // Splits txt at the first match of sign: "a, b, c" with "," returns "a" and leaves txt
            // as "b, c", and repeated calls walk the list.
            p = txt.IndexOf(sign);
            if (p >= 0)
            {
                str = txt.Substring(0, p);
                txt = txt.Substring(p + sign.Length);
            }
            else
            {
                // Without a match the whole trimmed text is returned and txt is emptied, so a loop
                // over NextString ends when txt becomes "". An empty sign matches at 0, returning
                // "" and leaving txt only trimmed.
                str = txt;
                txt = "";
            }
            txt = txt.Trim();
            return str.Trim();
        }

        public static bool RunShellExecute(string file)
        {
            bool ret = false;
            Process proc = new Process();
            // With UseShellExecute the file is opened through its associated program, and
            // ErrorDialog has Windows show its own error dialog when that fails.
            proc.StartInfo.ErrorDialog = true;
            proc.StartInfo.FileName = file;
            proc.StartInfo.UseShellExecute = true;
            try
            {
                proc.Start();
                // True only means Start did not throw; the process is not awaited.
                ret = true;
            }
            catch { }
            return ret;
        }

        //  *   DWORD   - 32-bit (4-byte) value unsigned integer
        //  *   WORD    - 16-bit (2-byte) value unsigned integer
        //  *   BYTE    - 8-bit (1-byte) value unsigned integer
        //  * 
        //  * APIs
        //  *   HighWord / LowWord
        //  *   HighByte / LowByte
        //  *   GetBit / GetBitRange
        //  *   MakeWord / MakeDWord
        //  *   PutBit / PutBitRange
        public static int HighWord(long dword)
        {
            // Bits 16 to 31 of the value, e.g. 0x12345678 gives 0x1234; any bits above 31 are
            // masked away.
            return (int)((dword >> 16) & 0xFFFF);
        }

        public static int LowWord(long dword)
        {
            return (int)(dword & 0xFFFF);
        }

        public static byte HighByte(int word)
        {
            return (byte)((word >> 8) & 0xFF);
        }

        public static byte LowByte(int word)
        {
            return (byte)(word & 0xFF);
        }

        public static byte GetBit(byte data, byte bitpos)
        {
            // For example data 0b0100 and bitpos 2 give 1.
            byte bytval = (byte)(((data >> bitpos) & 1));
            return bytval;
        }

        public static byte GetBitRange(byte data, byte bitstartpos, byte bitendpos)
        {
            byte bytval = 0;
            // Builds a mask of (end - start + 1) ones; data 0b10110100 with bits 2..4 gives mask
            // 0b111 and result 0b101 = 5. If end is below start the mask is 0 and the result 0.
            for (int i = 0; i <= (bitendpos - bitstartpos); i++) bytval += (byte)(1 << i);
            bytval = (byte)(((data >> bitstartpos) & bytval));
            return bytval;
        }

        public static int MakeWord(byte high, byte low)
        {
            // MakeWord(0x12, 0x34) gives 0x1234, the inverse of HighByte and LowByte.
            int val = (((((int)high << 8) & 0xFF00) + ((int)low & 0xFF)) & 0xFFFF);
            return val;
        }

        public static long MakeDWord(int high, int low)
        {
            // The sum is reinterpreted as uint, so a high word with the top bit set stays
            // positive: MakeDWord(0xFFFF, 0x0001) gives 0xFFFF0001. low is added without masking,
            // so it must fit in 16 bits or it spills into the high word.
            long val = (uint)((high << 16) + low);
            return val;
        }

        public static void PutBit(ref byte data, byte bitpos, byte bitvalue)
        {
            // bitvalue is ORed in unmasked, so it should be 0 or 1; a value of 2 at bitpos 0 would
            // also set bit 1.
            data = (byte)((data & ~(1 << bitpos)) | (bitvalue << bitpos));
        }

        public static void PutBitRange(ref byte data, byte bitstartpos, byte bitendpos, byte bitvalue)
        {
            byte mask = 0;
            for (int i = 0; i <= (bitendpos - bitstartpos); i++) mask += (byte)(1 << i);
            // Unlike PutBit, the value is masked to the range width first, so data 0 with bits
            // 2..3 and value 3 gives 0b1100 = 12. If end is below start the mask is 0 and data is
            // left unchanged.
            bitvalue = (byte)(bitvalue & mask);
            data = (byte)((data & ~(mask << bitstartpos)) | (bitvalue << bitstartpos));
        }

        [DllImport("Kernel32.dll")]
        private static extern bool Beep(uint frequency, uint duration);
 
        internal static void DoBeep()
        {
            // A 1000 Hz tone for 300 ms through the Win32 Beep call, which blocks until the tone
            // ends.
            Beep(1000, 300);
        }

        public static int GetRegValue(RegistryKey key, string section, string item, int defvalue)
        {
            int rev = defvalue;
            try
            {
                RegistryKey rkey = key.OpenSubKey(section, false);
                if (rkey != null)
                {
                    object v = rkey.GetValue(item, defvalue);
                    // The key is closed before the cast, so a value stored as a string or another
                    // non-int type still releases the key; the cast then throws, and the catch
                    // returns defvalue.
                    rkey.Close();
                    rev = (int)v;
                }
            }
            catch { }
            return rev;
        }

        public static string GetRegValue(RegistryKey key, string section, string item, string defvalue)
        {
            string rev = defvalue;
            try
            {
                RegistryKey rkey = key.OpenSubKey(section, false);
                if (rkey != null)
                {
                    object v = rkey.GetValue(item, defvalue);
                    rkey.Close();
                    // Any registry value type is turned into text with ToString; a missing section
                    // or item gives defvalue.
                    rev = v.ToString();
                }
            }
            catch { }
            return rev;
        }

        public static void SetRegValue(RegistryKey key, string section, string item, int value)
        {
            try
            {
                RegistryKey rkey = key.OpenSubKey(section, true);
                // The section is created when it cannot be opened for writing, and an int is
                // stored as a DWORD value; all errors, including missing write access, are
                // swallowed.
                if (rkey == null) rkey = key.CreateSubKey(section);
                if (rkey != null)
                {
                    try
                    {
                        rkey.SetValue(item, value);
                    }
                    finally
                    {
                        rkey.Close();
                    }
                }
            }
            catch { }
        }

        public static string GetXmlAttribute(XmlElement element, string name, string defvalue = "")
        {
            string val = defvalue;
            if (element != null && element.HasAttribute(name))
            {
                // A present but empty attribute returns "", not defvalue; defvalue is used only
                // for a null element or a missing attribute.
                val = element.Attributes[name].Value;
            }
            return val;
        }

        public static T ParseEnum<T>(string value)
        {
            // Case-insensitive, and throws on a null, empty or unknown name; Enum.Parse also
            // accepts a numeric string even if no member has that value.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        public static T ParseEnum<T>(string value, T defvalue)
        {
            try
            {
                // Same parse, but any failure returns defvalue instead of throwing.
                return (T)Enum.Parse(typeof(T), value, true);
            }
            catch { }
            return defvalue;
        }
    }
}
