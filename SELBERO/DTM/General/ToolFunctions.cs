/*
 * Collects stateless static helpers: byte and hex-string conversions, numeric parsing, big-endian
 * packing, bit and word arithmetic, localized label lookup, registry access and a few Windows
 * Forms utilities. The numeric converters catch every error and return 0 or a given default rather
 * than throw, so callers cannot tell bad input from a real zero. NextString is the shared
 * tokenizer. The label, error-message and enum-item helpers call it to cut "|"-separated fill data
 * and "id=text" lists into pieces.
 */
using System;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using System.Diagnostics;
using CWGenericBase;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace SELBERO.DTM.General
{
    public class ToolFunctions
    {
        /// <summary>
        /// Native tone generator from kernel32, used by DoBeep and through it by
        /// ValidateControlText.
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern bool Beep(uint frequency, uint duration);

        /// <summary>
        /// ASCII encoding turns every character above 0x7F into '?', so "é" becomes 0x3F.
        /// </summary>
        public static byte[] StringToByte(string data)
        {
            return System.Text.Encoding.ASCII.GetBytes(data);  
        }

        /// <summary>
        /// Decodes as ASCII and cuts at the first NUL, so a fixed-size buffer {0x41, 0x42, 0x00,
        /// 0x43} gives "AB". Null gives an empty string.
        /// </summary>
        public static string ByteToString(byte[] data)
        {
            string str = "";
            if (data != null)
            {
                str = System.Text.Encoding.ASCII.GetString(data);
                int strend = str.IndexOf("\0");
                if (strend >= 0)
                    str = str.Substring(0, strend);
            }
            return str;
        }

        /// <summary>
        /// Writes two uppercase digits and a space per byte, so {0x1F, 0xA0} gives "1F A0 " with a
        /// trailing space. Null or empty input gives "".
        /// </summary>
        public static string ByteToHexString(byte[] bytes)
        {
            StringBuilder retString = null;

            if (bytes != null && bytes.Length > 0)
            {
                int i;
                int count = bytes.Length;

                const string hexAlphabet = "0123456789ABCDEF";
                char[] hex = hexAlphabet.ToCharArray();
                char[] chars = new char[count * 3];
                int b;
                int p = 0;

                for (i = 0; i < count; i++)
                {
                    b = bytes[i];
                    // High nibble first, then low nibble: 0x1F gives '1' then 'F'.
                    chars[p++] = hex[(b >> 4) & 0xF];
                    chars[p++] = hex[b & 0xF];
                    chars[p++] = ' ';
                }

                retString = new StringBuilder(chars.Length);
                retString.Append(chars);
            }
            else
                retString = new StringBuilder();

            return retString.ToString();
        }

        /// <summary>
        /// Writes the bytes from startindex on as uppercase hex without separators. A length of 0,
        /// or one that runs past the end, means "to the end": bytes {0x1F, 0xA0, 0x05} with
        /// startindex 1 and length 0 give "A005". A null array or a start outside the array gives
        /// "".
        /// </summary>
        public static string ConvertByteArrayToString(byte[] bytes, int startindex = 0, int length = 0)
        {
            StringBuilder retString = null;

            if ((bytes != null) && (startindex >= 0) && (startindex < bytes.Length))
            {
                int i;
                int count = bytes.Length;

                const string hexAlphabet = "0123456789ABCDEF";
                char[] hex = hexAlphabet.ToCharArray();
                char[] chars = new char[count * 2];
                int p = 0;
                int b;

                if ((length <= 0) || (startindex + length > bytes.Length))
                    length = bytes.Length - startindex;
                for (i = startindex; i < startindex + length; i++)
                {
                    b = bytes[i];
                    chars[p++] = hex[(b >> 4) & 0xF];
                    chars[p++] = hex[b & 0xF];
                }

                retString = new StringBuilder(chars.Length);
                // Only the p characters written are appended, since the buffer is sized for the
                // whole array rather than the selected range.
                retString.Append(chars, 0, p);
            }
            else
                retString = new StringBuilder();

            return retString.ToString();
        }

        /// <summary>
        /// Reads hex digit pairs, upper or lower case, into bytes: "1fA0" gives {0x1F, 0xA0}. Any
        /// other character counts as 0, so "G1" gives 0x01. With an odd count the last digit has no
        /// slot; the write throws, the catch swallows it and the bytes built so far are returned,
        /// so "ABC" gives {0xAB}. A null string returns null.
        /// </summary>
        public static byte[] ConvertStringToByteArray(string text)
        {
            byte[] barray = null;

            try
            {
                char[] chars = text.ToCharArray();
                int p = 0, i = 0;

                barray = new byte[chars.Length / 2];
                while (i < chars.Length)
                {
                    switch (chars[i++])
                    {
                        case '0': barray[p] = 0x00; break;
                        case '1': barray[p] = 0x10; break;
                        case '2': barray[p] = 0x20; break;
                        case '3': barray[p] = 0x30; break;
                        case '4': barray[p] = 0x40; break;
                        case '5': barray[p] = 0x50; break;
                        case '6': barray[p] = 0x60; break;
                        case '7': barray[p] = 0x70; break;
                        case '8': barray[p] = 0x80; break;
                        case '9': barray[p] = 0x90; break;
                        case 'A': case 'a': barray[p] = 0xA0; break;
                        case 'B': case 'b': barray[p] = 0xB0; break;
                        case 'C': case 'c': barray[p] = 0xC0; break;
                        case 'D': case 'd': barray[p] = 0xD0; break;
                        case 'E': case 'e': barray[p] = 0xE0; break;
                        case 'F': case 'f': barray[p] = 0xF0; break;
                        default: barray[p] = 0x00; break;
                    }
                    // The low nibble is added to the high nibble already stored, and only then
                    // does p move on to the next byte.
                    if (i < chars.Length)
                    {
                        switch (chars[i++])
                        {
                            case '0': barray[p++] += 0x00; break;
                            case '1': barray[p++] += 0x01; break;
                            case '2': barray[p++] += 0x02; break;
                            case '3': barray[p++] += 0x03; break;
                            case '4': barray[p++] += 0x04; break;
                            case '5': barray[p++] += 0x05; break;
                            case '6': barray[p++] += 0x06; break;
                            case '7': barray[p++] += 0x07; break;
                            case '8': barray[p++] += 0x08; break;
                            case '9': barray[p++] += 0x09; break;
                            case 'A': case 'a': barray[p++] += 0x0a; break;
                            case 'B': case 'b': barray[p++] += 0x0b; break;
                            case 'C': case 'c': barray[p++] += 0x0c; break;
                            case 'D': case 'd': barray[p++] += 0x0d; break;
                            case 'E': case 'e': barray[p++] += 0x0e; break;
                            case 'F': case 'f': barray[p++] += 0x0f; break;
                            default: barray[p++] += 0x00; break;
                        }
                    }
                }
            }
            catch
            { }

            return barray;
        }

        /// <summary>
        /// A string must consist of digits only, with no sign or spaces, so "-5" and " 5" give 0.
        /// An out-of-range number also gives 0. Other types go through Convert.ToInt64, which
        /// rounds a double to the nearest even integer at halves, so 2.5 gives 2.
        /// </summary>
        internal static long ToLong(object data)
        {
            long i = 0;

            if (data is string)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch((string)data, @"^[0-9]+$"))
                {
                    try { i = Convert.ToInt64(data); }
                    catch { i = 0; }
                }
            }
            else
            {
                try { i = Convert.ToInt64(data); }                
                catch { i = 0; }
            }

            return i;
        }

        /// <summary>
        /// Strings are parsed with the current culture, so "1.5" may not give 1.5 where the comma
        /// is the decimal separator; ToUltraDouble avoids this. Failures give 0.
        /// </summary>
        internal static double ToDouble(object data)
        {
            double ret = 0;
            try
            {
                 ret = Convert.ToDouble(data);
            }
            catch
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Parses with the invariant culture, so "1.5" is 1.5 on any system. Null or unparseable
        /// text gives 0.
        /// </summary>
        public static double ToUltraDouble(string data)
        {
            double ret = 0;
            try
            {
                ret = Double.Parse(data, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
                ret = 0;
            }       
            return ret;
        }


        /// <summary>
        /// Reads base-16 text with or without a "0x" prefix. "FF" gives 255, and "FFFFFFFF" gives
        /// -1 because all 32 bits are taken as a signed value. Invalid text gives 0.
        /// </summary>
        public static int HexStringToInt(string data)
        {
            int ret = 0;
            try
            {
                ret = Convert.ToInt32(data, 16);
            }
            catch
            {
                ret = 0;
            }
            return ret;
        }
        
        public static int ToInt(object data)
        {
            return ToInt(data, 0);
        }

        /// <summary>
        /// A string is trimmed and must be digits with at most one leading minus, so " -12 " gives
        /// -12. "+12", "1.5" and numbers outside the int range return defvalue. Other types use
        /// Convert.ToInt32, which rounds doubles to even at halves, and return defvalue on failure.
        /// </summary>
        public static int ToInt(object data, int defvalue)
        {
            int i = defvalue;

            if (data is string)
            {
                string s = ((string)data).Trim();
                bool b = false;

                if (s.StartsWith("-"))
                    b = System.Text.RegularExpressions.Regex.IsMatch(s.Substring(1), @"^[0-9]+$");
                else
                    b = System.Text.RegularExpressions.Regex.IsMatch(s, @"^[0-9]+$");

                if (b)
                {
                    try { i = Convert.ToInt32(data); }
                    catch { i = defvalue; }
                }
            }
            else
            {
                try { i = Convert.ToInt32(data); }
                catch { i = defvalue; }
            }

            return i;
        }

        /// <summary>
        /// Works like ToInt, but strings may carry no sign and 0 is the only fallback. "-1" gives
        /// 0, and so does a non-string negative number, since that conversion overflows.
        /// </summary>
        public static UInt32 ToUInt(object data)
        {
            uint i = 0;

            if (data is string)
            {
                if( System.Text.RegularExpressions.Regex.IsMatch(((string)data).Trim(), @"^[0-9]+$") )
                {
                    try { i = Convert.ToUInt32(data); }
                    catch { i = 0; }
                }
            }
            else
            {
                try { i = Convert.ToUInt32(data); }
                catch { i = 0; }
            }

            return i;
        }

        /// <summary>
        /// Strings are trimmed and must be plain digits. "256" and "-1" both give 0, because they
        /// leave the byte range or fail the pattern.
        /// </summary>
        public static byte ToByte(object data)
        {
            byte i = 0;

            if (data is string)
            {
                if ( System.Text.RegularExpressions.Regex.IsMatch(((string)data).Trim(), @"^[0-9]+$"))
                {
                    try { i = Convert.ToByte(data); }
                    catch { i = 0; }
                }
            }
            else
            {
                try { i = Convert.ToByte(data); }
                catch { i = 0; }
            }

            return i;
        }

        /// <summary>
        /// A negative value survives only as a non-string: -5 gives -5, but "-5" gives 0, since the
        /// string pattern has no sign.
        /// </summary>
        public static Int16 ToShort(object data)
        {
            Int16 i = 0;

            if (data is string)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(((string)data).Trim(), @"^[0-9]+$"))
                {
                    try { i = Convert.ToInt16(data); }
                    catch { i = 0; }
                }
            }
            else
            {
                try { i = Convert.ToInt16(data); }
                catch { i = 0; }
            }

            return i;
        }

        /// <summary>
        /// Digits-only strings and values from 0 to 65535 convert; anything else gives 0.
        /// </summary>
        public static UInt16 ToUShort(object data)
        {
            UInt16 i = 0;

            if (data is string)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(((string)data).Trim(), @"^[0-9]+$"))
                {
                    try { i = Convert.ToUInt16(data); }
                    catch { i = 0; }
                }
            }
            else
            {
                try { i = Convert.ToUInt16(data); }
                catch { i = 0; }
            }

            return i;
        }

        public static float ToFloat(object data)
        {
            float f = 0;
            try
            {
                f = Convert.ToSingle(data);
            }
            catch
            {
                f = 0;
            }

            return f;
        }

        /// <summary>
        /// Invariant-culture counterpart of ToFloat, for text such as "2.75".
        /// </summary>
        public static float ToUltraFloat(string data)
        {
            float ret = 0;
            try
            {
                ret = Single.Parse(data, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
                ret = 0;
            }
            return ret;
        }

        /// <summary>
        /// Formats a float with at most two decimals, truncated rather than rounded, and drops a
        /// zero fraction. 3.456 gives "3.45", -1.5 gives "-1.50", 2.0 gives "2" and -0.5 gives
        /// "-0.50".
        /// </summary>
        internal static string FloatToUltraString(float data)
        {
            string str = "";
            int i, f;
            try
            {
                i = (int)data;
                // The fraction is scaled by 100 and cut to an int, so a third decimal never rounds
                // the second one up.
                f = Math.Abs((int)((data - i) * 100));
                str = f.ToString("00").Trim();
                if (str.Length > 1)
                    str = str.Substring(0, 2);
                if (ToInt(str) == 0)
                    str = "";
                else
                    str = "." + str;
                // A minus sign is added only when the integer part is 0, because i.ToString()
                // already carries the sign otherwise. -0.001 has a zero fraction and so prints
                // "0".
                str = ((data < 0 && i == 0 && str != "") ? "-" : "") + i.ToString() + str;
            }
            catch
            {
                str = "";
            }

            return str;
       }

        /// <summary>
        /// Always shows exactly one decimal, truncated: 3.456 gives "3.4", 2.0 gives "2.0" and
        /// -0.25 gives "-0.2".
        /// </summary>
        internal static string FloatToUltraFailureAmpString(float data)
        {
            string str = "";
            int i, f;
            try
            {
                i = (int)data;
                f = (int)((data - i) * 100);
                str = Math.Abs(f).ToString("00").Trim();
                // The first of the two digits is the tenths digit, so 45 hundredths becomes "4".
                str = str.Substring(0, 1);
                str = "." + str;
                str = ((data < 0 && i == 0) ? "-" : "") + i.ToString() + str;
            }
            catch
            {
                str = "";
            }

            return str;
        }

        /// <summary>
        /// Reads four bytes from startindex as a most-significant-first number, so {0x00, 0x00,
        /// 0x01, 0x02} gives 258. The bytes are reversed into the least-significant-first order
        /// BitConverter reads on little-endian hosts. A null or too short array gives 0.
        /// </summary>
        internal static UInt32 BigEndianBytesToUint(byte[] barray, int startindex)
        {
            UInt32 retval = 0;

            if ((barray != null) && (barray.Length >= startindex + 4))
            {
                retval = BitConverter.ToUInt32(new byte[4] { barray[3 + startindex], 
                                                             barray[2 + startindex], 
                                                             barray[1 + startindex],
                                                             barray[0 + startindex]}, 0);
            }

            return retval;
        }

        /// <summary>
        /// Inverse of BigEndianBytesToUint: 258 gives {0x00, 0x00, 0x01, 0x02}.
        /// </summary>
        internal static byte[] BigEndianUintToByteArray(uint uidata)
        {
            byte[] retval = new byte[4];
            byte[] barray = null;

            barray = BitConverter.GetBytes(uidata);
            retval[0] = barray[3];
            retval[1] = barray[2];
            retval[2] = barray[1];
            retval[3] = barray[0];

            return retval;
        }

        /// <summary>
        /// Signed form of the same layout: {0xFF, 0xFF, 0xFF, 0xFE} gives -2.
        /// </summary>
        internal static int BigEndianBytesToInt(byte[] barray, int startindex)
        {
            int retval = 0;

            if ((barray != null) && (barray.Length >= startindex + 4))
            {
                retval = BitConverter.ToInt32(new byte[4] {barray[3 + startindex], 
                                                            barray[2 + startindex], 
                                                            barray[1 + startindex],
                                                            barray[0 + startindex]}, 0);
            }

            return retval;
        }

        /// <summary>
        /// Inverse of BigEndianBytesToInt: -2 gives {0xFF, 0xFF, 0xFF, 0xFE}.
        /// </summary>
        internal static byte[] BigEndianIntToByteArray(int idata)
        {
            byte[] retval = new byte[4];
            byte[] barray = null;

            barray = BitConverter.GetBytes(idata);
            retval[0] = barray[3];
            retval[1] = barray[2];
            retval[2] = barray[1];
            retval[3] = barray[0];

            return retval;
        }

        /// <summary>
        /// Returns the text before the first sign and moves txt past it; both parts are trimmed.
        /// For txt "1=On|2=Off" and sign "|" it returns "1=On" and leaves "2=Off". Without a match
        /// the whole text is returned and txt becomes "", which ends the callers' loops.
        /// </summary>
        public static string NextString(ref string txt, string sign)
        {
            int i;
            string str = "";

            i = txt.IndexOf(sign);
            if (i >= 0)
            {
                str = txt.Substring(0, i);
                txt = txt.Substring(i + sign.Length);
            }
            else
            {
                str = txt;
                txt = "";
            }

            txt = txt.Trim();
            return str.Trim();
        }

        /// <summary>
        /// Looks the entry up in scope, using "GLOBAL" when scope is empty, and falls back to
        /// defvalue when the resource has no text or an empty one. A backslash followed by n
        /// becomes a line break, and quotes become &amp;quot; when doxmltagging is set. Each "|"
        /// part of filldata then replaces %s1, %s2 and so on in turn, so "Error %s1 at %s2" with
        /// "5|Pump" gives "Error 5 at Pump".
        /// </summary>
        public static string GetLabel(PacResource resource, string scope, string entryname, string defvalue, string filldata, bool doxmltagging)
        {
            string s = "";
            int i = 1;
            
            if (scope == "")
                scope = "GLOBAL";
            s = resource.GetResourceLabel(scope, entryname);
            if (s == null)
                s = defvalue;
            else if (s == "")
                s = defvalue;

            s = s.Replace("\\n", "\n");
            if (doxmltagging)
                s = s.Replace("\"", "&quot;");

            while (filldata != "")
            {
                s = s.Replace("%s" + i, NextString(ref filldata, "|"));
                i++;
            }

            return s;
        }

        /// <summary>
        /// Same lookup and escaping as the scoped overload, but without a scope or fill data.
        /// </summary>
        public static string GetLabel(PacResource resource, string entryname, string defvalue, bool doxmltagging)
        {
            string s = "";

            s = resource.GetResourceLabel(entryname);
            if (s == null)
                s = defvalue;
            else if (s == "")
                s = defvalue;

            s = s.Replace("\\n", "\n");
            if (doxmltagging)
                s = s.Replace("\"", "&quot;");

            return s;
        }

        /// <summary>
        /// Uses "#" + name + "#" as the default, so a missing entry "Save" shows as "#Save#", and
        /// applies XML quoting.
        /// </summary>
        public static string GetLabel(PacResource resource, string menustr)
        {
            return GetLabel(resource, menustr, "#" + menustr + "#", true);
        }

        /// <summary>
        /// Builds the text like GetLabel without XML quoting and fills the %s placeholders from the
        /// "|"-separated filldata. It then passes the result to the error-message event of dtm.
        /// </summary>
        public static void ShowErrorMessage(CWBaseDTM dtm, string entryname, string filldata)
        {
            string s = "";
            int i = 1;
            
            s = ToolFunctions.GetLabel(dtm.Resource, entryname, "#" + entryname + "#", false);
            while (filldata != "")
            {
                s = s.Replace("%s" + i, NextString(ref filldata, "|"));
                i++;
            }
            dtm.Events.OnErrorMessage(s);
        }

        /// <summary>
        /// Finds the text for value in an "id=text" list separated by "|". Value 2 in "1=On|2=Off"
        /// gives "Off", and no match gives "". Ids are compared as text, so "02=Off" does not match
        /// 2.
        /// </summary>
        public static string GetEnhancedEnumItem(int value, string enumitems)
        {
            string str = "";
            string strvalue = value.ToString();

            while (enumitems != "")
            {
                string item = NextString(ref enumitems, "|");
                string itemvalue = NextString(ref item, "=");

                if (itemvalue == strvalue)
                {
                    str = item;
                    break;
                }
            }

            return str;
        }

        /// <summary>
        /// UseShellExecute lets the shell open documents and links with their associated program.
        /// ErrorDialog shows the system error dialog when starting fails. Returns true when Start
        /// did not throw.
        /// </summary>
        public static bool RunShellExecute(string file)
        {
            bool ret = false;

            Process process = new Process();
            process.StartInfo.ErrorDialog = true;
            process.StartInfo.FileName = file;
            process.StartInfo.UseShellExecute = true;
            try
            {
                process.Start();
                ret = true;
            }
            catch
            { }

            return ret;
        }

        /// <summary>
        /// Takes bits 16 to 31, so 0x12345678 gives 0x1234, while LowWord gives 0x5678.
        /// </summary>
        public static int HighWord(long dword)
        {
            return (int)((dword >> 16) & 0xFFFF);
        }

        public static int LowWord(long dword)
        {
            return (int)(dword & 0xFFFF);
        }

        /// <summary>
        /// Takes bits 8 to 15 of the word, so 0x1234 gives 0x12, while LowByte gives 0x34.
        /// </summary>
        public static byte HighByte(int word)
        {
            return (byte)((word >> 8) & 0xFF);
        }

        public static byte LowByte(int word)
        {
            return (byte)(word & 0xFF);
        }

        public static byte HighByte(uint word)
        {
            return (byte)((word >> 8) & 0xFF);
        }

        public static byte LowByte(uint word)
        {
            return (byte)(word & 0xFF);
        }

        /// <summary>
        /// Returns 0 or 1 for the bit at bitpos, counted from the least significant bit: bit 2 of
        /// 0b0100 is 1.
        /// </summary>
        public static byte GetBit(byte data, byte bitpos)
        {
            return (byte)((data >> bitpos) & 1);
        }

        public static byte GetBit(int data, byte bitpos)
        {
            return (byte)((data >> bitpos) & 1);
        }

        /// <summary>
        /// Extracts the bits from bitstartpos to bitendpos inclusive as a number: for 0xB4 (1011
        /// 0100), bits 2 to 4 give 0b101 = 5. If the end is below the start, the mask is empty and
        /// the result is 0.
        /// </summary>
        public static byte GetBitRange(byte data, byte bitstartpos, byte bitendpos)
        {
            byte bitrange = 0;

            // Builds a mask of (end - start + 1) one-bits; three bits give 0b111.
            for (int i = 0; i <= bitendpos - bitstartpos; i++)
                bitrange += (byte)(1 << i);

            data = (byte)((data >> bitstartpos) & bitrange);

            return data;
        }

        /// <summary>
        /// MakeWord(0x12, 0x34) gives 0x1234.
        /// </summary>
        public static int MakeWord(byte high, byte low)
        {
            int w;

            w = (high << 8) + low;

            return w;
        }

        public static UInt32 MakeWordUInt(byte high, byte low)
        {
            UInt32 retval;

            retval = ((UInt32)high << 8) + low;

            return retval;
        }

        /// <summary>
        /// high and low are combined in an int and then reinterpreted as unsigned, so the result is
        /// never negative: high 0xFFFF and low 0 give 0xFFFF0000 (4294901760). low is added, not
        /// masked, so it must stay below 0x10000.
        /// </summary>
        public static long MakeDWord(int high, int low)
        {
            long dw;

            dw = ((uint)((high << 16) + low));

            return dw;
        }

        /// <summary>
        /// A bitvalue of 0 clears the bit. Any other value is shifted to bitpos and ORed in, so 1
        /// sets it.
        /// </summary>
        public static void PutBit(ref byte data, byte bitpos, byte bitvalue)
        {
            int i = (1 << bitpos);

            if (bitvalue == 0)
                data = (byte)(data & ~i);
            else
                data = (byte)(data | (bitvalue << bitpos));
        }

        /// <summary>
        /// Replaces bits bitstartpos to bitendpos with bitvalue, whose extra high bits are masked
        /// off. For data 0xFF, bits 2 to 4 and value 0b010, the result is 0xEB.
        /// </summary>
        public static void PutBitRange(ref byte data, byte bitstartpos, byte bitendpos, byte bitvalue)
        {
            byte bitrange = 0;

            for (int i = 0; i <= bitendpos - bitstartpos; i++)
                bitrange += (byte)(1 << i);

            bitvalue = (byte)(bitvalue & bitrange);

            data = (byte)((data & ~(bitrange << bitstartpos)) | (bitvalue << bitstartpos));
        }

        /// <summary>
        /// Plays a 1000 Hz tone for 300 ms through the kernel32 Beep.
        /// </summary>
        internal static void DoBeep()
        {
            Beep(1000, 300);
        }

        /// <summary>
        /// Removes every character of the control text that is not in validtext and writes the rest
        /// back; only then does it beep and return false. With validtext "0123456789", "12a3"
        /// becomes "123". The text is left untouched when every character is valid.
        /// </summary>
        public static bool ValidateControlText(Control ctrl, string validtext)
        {
            bool valid = true;
            string txt = ctrl.Text;
            string newtxt = "";

            for (int i = 0; i < txt.Length; i++)
            {
                if (validtext.IndexOf(txt.Substring(i, 1)) < 0)
                {
                    valid = false;
                }
                else
                {
                    newtxt += txt.Substring(i, 1);
                }
            }

            if (!valid)
            {
                ctrl.Text = newtxt;
                DoBeep();
            }

            return valid;
        }

        /// <summary>
        /// The stored value must be an int. A string or other type makes the cast throw and
        /// defvalue is returned, as it is when the key or value is missing.
        /// </summary>
        public static int GetRegValue(RegistryKey key, string section, string item, int defvalue)
        {
            int retval = defvalue;
            RegistryKey subkey;

            try
            {
                subkey = key.OpenSubKey(section, false);

                if (subkey != null)
                {
                    using (subkey)
                        retval = (int)subkey.GetValue(item, defvalue);
                }
            }
            catch
            { }

            return retval;
        }

        /// <summary>
        /// Any stored type is turned into text, so a DWORD 5 gives "5".
        /// </summary>
        public static string GetRegValue(RegistryKey key, string section, string item, string defvalue)
        {
            string retval = defvalue;
            RegistryKey subkey;

            try
            {
                subkey = key.OpenSubKey(section, false);

                if (subkey != null)
                {
                    using (subkey)
                        retval = subkey.GetValue(item, defvalue).ToString();
                }
            }
            catch
            { }

            return retval;
        }

        /// <summary>
        /// Creates the key if it is missing, and an int is stored as a DWORD. Errors are swallowed,
        /// so the caller gets no sign of a failed write.
        /// </summary>
        public static void SetRegValue(RegistryKey key, string section, string item, int value)
        {
            RegistryKey subkey;

            try
            {
                subkey = key.OpenSubKey(section, true);

                if (subkey == null)
                {
                    subkey = key.CreateSubKey(section);
                }

                if (subkey != null)
                {
                    using (subkey)
                        subkey.SetValue(item, value);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Reduces each channel by factor times itself and keeps alpha, so factor 0.25 turns 200
        /// into 150, cut to a whole number. Values are clamped to 0..255, so a factor above 1 gives
        /// black and a negative factor lightens.
        /// </summary>
        public static System.Drawing.Color DarkenColor(Color color, float factor)
        {
            float r, g, b;

            r = Math.Max(0, Math.Min(255, color.R - color.R * factor));
            g = Math.Max(0, Math.Min(255, color.G - color.G * factor));
            b = Math.Max(0, Math.Min(255, color.B - color.B * factor));

            return Color.FromArgb((int)color.A, (int)r, (int)g, (int)b);
        }


        /// <summary>
        /// A null element or a missing attribute gives defvalue; an attribute present with an empty
        /// value gives "".
        /// </summary>
        public static string GetXmlAttribute(XmlElement element, string name, string defvalue = "")
        {
            string retval = defvalue;

            if ((element != null) && (element.HasAttribute(name)))
            {
                retval = element.Attributes[name].Value;
            }

            return retval;
        }

        /// <summary>
        /// Returns the first custom attribute of type U on the type, inherited ones included, or
        /// null. The overload below does the same for a member.
        /// </summary>
        public static U GetXmlAttribute<U>(Type type) where U : class
        {
            U retval = null;
            object[] ca;

            ca = type.GetCustomAttributes(typeof(U), true);
            if ((ca != null) && (ca.Length > 0))
            {
                retval = ca[0] as U;
            }

            return retval;
        }

        public static U GetXmlAttribute<U>(MemberInfo item) where U : class
        {
            U retval = null;
            object[] ca;

            ca = item.GetCustomAttributes(typeof(U), true);
            if ((ca != null) && (ca.Length > 0))
            {
                retval = ca[0] as U;
            }

            return retval;
        }

        /// <summary>
        /// Case-insensitive, and throws for an unknown name. Enum.Parse also accepts a numeric
        /// string such as "99" even if no member has that value.
        /// </summary>
        public static T ParseEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Returns defvalue instead of throwing for a name that does not parse, null included.
        /// </summary>
        public static T ParseEnum<T>(string value, T defvalue)
        {
            try
            {
                return (T)Enum.Parse(typeof(T), value, true);
            }
            catch
            {
                return defvalue;
            }
        }

        /// <summary>
        /// Sets a non-public instance field, not a property, found by name on the runtime type.
        /// Private fields of base classes are not found, and the method then returns false. A value
        /// of the wrong type makes SetValue throw.
        /// </summary>
        public static bool SetPrivateProperty(object destobj, string name, object value)
        {
            bool retval = false;
            FieldInfo fieldInfo;

            fieldInfo = destobj.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            if (fieldInfo != null)
            {
                fieldInfo.SetValue(destobj, value);
                retval = true;
            }            

            return retval;
        }
    }
}
