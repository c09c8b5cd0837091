using System.Drawing;
using System.Runtime.InteropServices;

namespace SELBERO.PF.BaseUi.General
{
    [ComVisible(false)]
    public class UiConsts
    {
        /// <summary>
        /// Back color of the user control
        /// </summary>
        public static readonly Color CCOLOR_BACKCOLOR = Color.White;

        /// <summary>
        /// Background color of a tile
        /// </summary>
        public static readonly Color CCOLOR_TILEBACKCOLOR = Color.FromArgb(60, 179, 187, 193);

        /// <summary>
        /// Text color of a tile
        /// </summary>
        public static readonly Color CCOLOR_TEXTCOLOR = Color.FromArgb(50, 68, 80);

        /// <summary>
        /// Text color of the title of a tile
        /// </summary>
        public static readonly Color CCOLOR_HIGHLIGHTTEXTCOLOR = Color.FromArgb(0, 165, 135);

        /// <summary>
        /// Background color of the highlighted tile
        /// </summary>
        public static readonly Color CCOLOR_HIGHLIGHTBACKCOLOR = Color.FromArgb(40, 0, 165, 135);

        /// <summary>
        /// Border color of a tile
        /// </summary>
        public static readonly Color CCOLOR_BORDERCOLOR = Color.FromArgb(100, 179, 187, 193);

        /// <summary>
        /// Border color of a highlighted tile
        /// </summary>
        public static readonly Color CCOLOR_HIGHLIGHTBORDERCOLOR = Color.FromArgb(0, 165, 135);

        /// <summary>
        /// SELBERO color
        /// </summary>
        public static readonly Color CCOLOR_PFCOLOR = Color.FromArgb(0, 165, 135);

        public static readonly Color CCOLOR_READONLY = Color.FromArgb(230, 234, 236);

        public static readonly string CVALIDDECCHARS = "01234567890.,";
        public static readonly string CVALIDINTCHARS = "01234567890";


        /// <summary>
        /// Generische Konstanten für farbige Icons / CONST of colored icons
        /// </summary>
        public const int CLECCOLOR_GRAY = 0;
        public const int CLECCOLOR_YELLOW = 1;
        public const int CLECCOLOR_GREEN = 2;
        public const int CLECCOLOR_BLUE = 3;
        public const int CLECCOLOR_WHITE = 4;
        public const int CLECCOLOR_RED = 5;
        public const int CLECCOLOR_YELLOW_BLINK = 129;
        public const int CLECCOLOR_GREEN_BLINK = 130;
        public const int CLECCOLOR_YELLOW_BLINK1 = 193;
        public const int CLECCOLOR_GREEN_BLINK1 = 194;
        public const int CLECCOLOR_FLASH = 128;
        public const int CLECCOLOR_FLASH_MODE1 = 64;
        public const int CLECCOLOR_COLOR = 15;

    }
}
