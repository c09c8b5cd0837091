/*
 * Shared UI constants: a colour, two window-message codes, key characters, and sets of allowed
 * characters for numeric input. The floating-point set is built once from the current culture.
 */
using System.Globalization;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SELBERO.BaseUI
{
    [ComVisible(false)]
    public class Consts
    {
        /// <summary>
        /// Built with fixed RGB values, so it does not follow the system theme.
        /// </summary>
        public static readonly Color CCOLOR_TOBEWRITTEN = Color.FromArgb(0, 165, 135);

        public const int WMCONST_NCCALCSIZE = 0x0083;
        public const int WMCONST_NCPAINT = 0x0085;

        public const char CKEY_ENTER = '\r';
        public const char CKEY_ESCAPE = '\x1B';

        public const string CCHAR_UNSIGNEDNUMBER = "0123456789";
        public const string CCHAR_NUMBER = "-0123456789";

        public static readonly string CCHAR_FLOATNUMBER;

        static Consts()
        {
            NumberFormatInfo numberFormatInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            // Built in the static constructor, so it uses the culture current when the type is
            // first touched. For example, with ',' as decimal and '.' as group separator the set
            // becomes "-0123456789,.".
            CCHAR_FLOATNUMBER = CCHAR_NUMBER + numberFormatInfo.NumberDecimalSeparator + numberFormatInfo.NumberGroupSeparator;
        }
    }
}
