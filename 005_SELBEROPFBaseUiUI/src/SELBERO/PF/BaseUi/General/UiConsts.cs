/*
 * Warning-light codes keep a color number in the low four bits and flag bits above it, next to
 * shared colors and the characters allowed in numeric input.
 */
using System.Drawing;
using System.Runtime.InteropServices;
namespace SELBERO.PF.BaseUi.General {
    [System.Runtime.InteropServices.ComVisible(false)]
    public class UiConsts
    {
        //警示灯颜色
        public const int CLECCOLOR_GRAY = 0;
        public const int CLECCOLOR_YELLOW = 1;
        public const int CLECCOLOR_GREEN = 2;
        public const int CLECCOLOR_BLUE = 3;
        public const int CLECCOLOR_WHITE = 4;
        public const int CLECCOLOR_RED = 5;
        /// <summary>
        /// Blink codes OR in flag bits: YELLOW_BLINK is 1 | 0x80 = 0x81, and YELLOW_BLINK1 adds
        /// 0x40, giving 0xC1.
        /// </summary>
        public const int CLECCOLOR_YELLOW_BLINK = CLECCOLOR_YELLOW | CLECCOLOR_FLASH;
        public const int CLECCOLOR_GREEN_BLINK = CLECCOLOR_GREEN | CLECCOLOR_FLASH;
        public const int CLECCOLOR_YELLOW_BLINK1 = CLECCOLOR_YELLOW | CLECCOLOR_FLASH | CLECCOLOR_FLASH_MODE1;
        public const int CLECCOLOR_GREEN_BLINK1 = CLECCOLOR_GREEN | CLECCOLOR_FLASH | CLECCOLOR_FLASH_MODE1;
        public const int CLECCOLOR_FLASH = 0x80;
        public const int CLECCOLOR_FLASH_MODE1 = 0x40;
        /// <summary>
        /// Masking a code with 0x0f gives back its color, e.g. 0xC1 &amp; 0x0f = 1, yellow.
        /// </summary>
        public const int CLECCOLOR_COLOR = 0x0f;
        
        public static readonly Color CCOLOR_DEFBACKCOLOR = Color.FromArgb(203, 205, 227);
        public static readonly Color CCOLOR_PFCOLOR = Color.FromArgb(70, 167, 150);
        /// <summary>
        /// Decimal text may also hold '.' or ',', unlike the integer set below.
        /// </summary>
        public static readonly string CVALIDDECCHARS = "01234567890.,";
        public static readonly string CVALIDINTCHARS = "01234567890";
    }
}
