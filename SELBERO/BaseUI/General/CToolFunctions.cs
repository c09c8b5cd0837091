using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace SELBERO.BaseUI.General
{
    class CToolFunctions
    {
        private const int CSIZEOFFSET = 10;

        [DllImport("Kernel32.dll")]
        private static extern bool Beep(uint frequency, uint duration);
        /// <summary>
        /// converts a string into bytes. This function is a performance cost function only to
        /// be used where no time criticity is needed.
        /// </summary>
        /// <param name="data">string which has to be converted into bytes</param>
        /// <returns>array of bytes representing the parameter data</returns>
        public static byte[] StringToByte(string data)
        {
            return Encoding.ASCII.GetBytes(data);
        }

        /// <summary>
        /// Converts an array of bytes into a string. This is a performance cost function, to be
        /// used only in time non critical areas. The method identifies the first '\0' (character
        /// representing 00000000) and cuts the rest of the array from the resulting string
        /// </summary>
        /// <param name="data">array of bytes to be converted into a string</param>
        /// <returns>string representing the parameter byte array all characters up to the first
        /// '\0' character</returns>
        public static string ByteToString(byte[] data)
        {
            string ret = "";
            if (data != null)
            {
                ret = Encoding.ASCII.GetString(data);
                int endpos = ret.IndexOf("\0");
                if (endpos >= 0)
                    ret = ret.Substring(0, endpos);
            }
            return ret;
        }

        /// <summary>
        /// Helper function to convert an object into an integer value, does not complain and
        /// returns 0 in case of any error
        /// </summary>
        /// <param name="data">object to be converted into an integer value</param>
        /// <returns>converted int value, returns 0 in case of any conversion problem, no ecception
        /// is rised</returns>
        internal static int ToInt(object data)
        {
            int ret;
            try
            {
                ret = Convert.ToInt32(data);
            }
            catch
            {
                ret = 0;
            }
            return ret;
        }

        /// <summary>
        /// Helper function to convert an object into a float value, does not complain and
        /// returns 0 in case of any error
        /// </summary>
        /// <param name="data">object to be converted into an integer value</param>
        /// <returns>converted float value, returns 0 in case of any conversion problem, no ecception
        /// is rised</returns>
        internal static float ToFloat(object data)
        {
            float ret;
            try
            {
                ret = Convert.ToSingle(data);
            }
            catch
            {
                ret = 0.0F;
            }
            return ret;
        }

        /// <summary>
        /// Converts a string in the format number.number (0 - 99) into a normal float  
        /// </summary>
        /// <param name="data">string to be converted into a split float value</param>
        /// <returns>split float value</returns>
        internal static float ToUltraFloat(string data)
        {
            float ret;
            int p1 = 0;
            int p2 = 0;
            string p2val;

            try
            {
                p1 = ToInt(NextString(ref data, "."));
                if (data != "")
                {
                    if (data.Length > 1)
                        p2val = data.Substring(0, 2);
                    else
                        p2val = data + "0";
                    p2 = ToInt(p2val);
                }
                ret = p1 + ((float)p2) / 100;
            }
            catch
            {
                ret = 0.0F;
            }
            return ret;

        }

        /// <summary>
        /// converts a float value into a string in the format number.number (with precission 0 - 99)
        /// </summary>
        /// <param name="data">float value to be converted into a split float string</param>
        /// <returns>split float string</returns>
        internal static string FloatToUltraString(float data)
        {
            string ret;
            int p1;
            int p2;

            try
            {
                p1 = ((int)data);
                p2 = (int)((data - p1) * 100);
                ret = Math.Abs(p2).ToString("00").Trim();
                if (ret.Length > 1)
                    ret = ret.Substring(0, 2);
                if (CToolFunctions.ToInt(ret) == 0)
                    ret = "";
                else
                    ret = "." + ret;
                ret = ((data < 0 && p1 == 0 && ret != "") ? "-" : "") + p1.ToString() + ret;
            }
            catch
            {
                ret = "";
            }
            return ret;
        }

        /// <summary>
        /// Convwerts a float value to a 1 digit representation for time constants
        /// </summary>
        /// <param name="data">value to be converted</param>
        /// <returns>1 digit string result</returns>
        internal static string FloatToUltraFailureAmpString(float data)
        {
            string ret;
            int p1;
            int p2;

            try
            {
                p1 = ((int)data);
                p2 = (int)((data - p1) * 100);
                ret = Math.Abs(p2).ToString("00").Trim();
                ret = ret.Substring(0, 1);
                ret = "." + ret;
                ret = ((data < 0 && p1 == 0) ? "-" : "") + p1.ToString() + ret;
            }
            catch
            {
                ret = "";
            }
            return ret;
        }


        /// <summary>
        /// Returns the next substring to the position of sign and cuts the input string to the rest
        /// after sign.
        /// </summary>
        /// <param name="txt">string to be searched</param>
        /// <param name="sign">separator string to be identified across the input string</param>
        /// <returns>substring of txt is returned up to the position of sign, if sign is not contained
        /// the complete input string is returned. The input string is manipulated so that the rest
        /// behind sign is cutted off.</returns>
        internal static string NextString(ref string txt, string sign)
        {

            int pos;
            string erg = "";

            pos = txt.IndexOf(sign);
            if (pos >= 0)
            {
                erg = txt.Substring(0, pos);
                txt = txt.Substring(pos + sign.Length);
            }
            else
            {
                erg = txt;
                txt = "";
            }
            txt = txt.Trim();
            return erg.Trim();
        }

        /// <summary>
        /// Function to trigger an acoustic signal on the pc
        /// </summary>
        internal static void DoBeep()
        {
            Console.Beep(1000, 300);

        }

        /// <summary>
        /// Filter function to test for allowable content of a textbox. If the logical and k-factor
        /// values of the windows are not in the filter specification, then an acoustisc signal will be
        /// raised, and the textbox content will be filtered
        /// </summary>
        /// <param name="ctrl">windows control to be tested</param>
        /// <param name="validtext">string representing a list of allowed characters</param>
        /// <returns></returns>
        internal static bool ValidateControlText(Control ctrl, string validtext)
        {

            bool erg = true;
            String txt = ctrl.Text;
            String validtxt = "";

            for (int index = 0; index < txt.Length; index++)
            {
                if (validtext.IndexOf(txt.Substring(index, 1)) < 0)
                {
                    DoBeep();
                    erg = false;
                }
                else
                    validtxt += txt.Substring(index, 1);
            }
            if (erg == false)
            {
                ctrl.Text = validtxt;

            }
            return erg;
        }


        /// <summary>
        /// Debug output
        /// </summary>
        /// <param name="text">Text to be output</param>
        internal static void DebugOut(string text)
        {
        }

        public static readonly string EllipsisChars = "...";

        /// <summary>
        /// Regex to find the words previous to a certain position.
        /// </summary>
        private static Regex prevWord = new Regex(@"\W*\w*$");

        /// <summary>
        /// Regex to find the words next to a certain position.
        /// </summary>
        private static Regex nextWord = new Regex(@"\w*\W*");

        public static string CompactText(string text, Control ctrl, EllipsisFormat options)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            if ((options & (EllipsisFormat.Begin | EllipsisFormat.End)) == 0)
                return text;


            Size size;
            if (ctrl == null)
                throw new ArgumentNullException("ctrl");
            using (Graphics graph = ctrl.CreateGraphics())
            {
                size = TextRenderer.MeasureText(graph, text, ctrl.Font);

                // must the text be shortened at all?
                if (size.Width < ctrl.ClientSize.Width - CSIZEOFFSET)
                    return text;

               
                string head = String.Empty;
                string body = text;
                string tail = String.Empty;


                bool isPath = (options & EllipsisFormat.FilePath) != 0;

                if (isPath)
                {
                    head = Path.GetPathRoot(text);
                    body = Path.GetDirectoryName(text).Substring(head.Length);
                    tail = Path.GetFileName(text);
                }

                // start binary search for the best ellipsis position
                int start = 0;
                int length = body.Length;
                string result = "";
                while (length > 1)
                {
                    length -= length / 2;
                    int end = start + length;
                    int cut = body.Length;

                    if (end > cut)
                        continue;

                    if ((options & (EllipsisFormat.Begin | EllipsisFormat.End)) ==
                        (EllipsisFormat.Begin | EllipsisFormat.End))
                    {
                        // omit middle part
                        cut -= end / 2;
                        end -= end / 2;
                    }
                    else if ((options & EllipsisFormat.Begin) != 0)
                    {
                        // omit first part
                        cut -= end;
                        end = 0;
                    }

                    if ((options & EllipsisFormat.NeverBreakWord) != 0)
                    {
                        // expand the part to delete to word boundaries
                        if ((options & EllipsisFormat.End) != 0)
                            end -= prevWord.Match(body, 0, end).Length;

                        if ((options & EllipsisFormat.Begin) != 0)
                            cut += nextWord.Match(body, cut).Length;
                    }

                    string temp = body.Substring(0, end) + EllipsisChars +
                        body.Substring(cut);

                    if (isPath)
                        temp = Path.Combine(Path.Combine(head, temp), tail);

                    size = TextRenderer.MeasureText(graph, temp, ctrl.Font);

                    if (size.Width < ctrl.ClientSize.Width - CSIZEOFFSET)
                    {
                        // text still fits, make it longer
                        start += length;
                        result = temp;
                    }
                }

                if (start == 0)
                {
                    // nothing of text has fit, might result in a very short string

                    if (!isPath)
                        // cut off everything which does not fit
                        return EllipsisChars;

                    if (head.Length == 0 && body.Length == 0)
                        return tail;

                    result = Path.Combine(Path.Combine(head, EllipsisChars), tail);
                    size = TextRenderer.MeasureText(graph, result, ctrl.Font);

                    if (size.Width > ctrl.ClientSize.Width - CSIZEOFFSET)
                        result = Path.Combine(EllipsisChars, tail);
                }
                return result;
            }
        }

    }
}
