/*
 * Static helpers used across the program: conversions between text, bytes, hex strings and
 * numbers, big-endian packing of 32-bit values, word, byte and bit manipulation, label lookup with
 * placeholder filling, registry access and a few UI helpers. Every method works only on its
 * arguments; the class keeps no state of its own. The number parsers catch exceptions and return
 * zero instead of throwing. NextString is the shared tokenizer: the placeholder-filling GetLabel,
 * ShowErrorMessage and GetEnhancedEnumItem all consume '|' and '=' separated text through it.
 * ValidateControlText gives audible feedback through DoBeep, which calls the imported Kernel32
 * Beep.
 */
using CWBaseDefinitions;
using CWGenericBase;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace SELBERO.DTM.General
{
    /// <summary>
    /// Only static members, so nothing is instantiated and no data is shared between calls.
    /// </summary>
    public class ToolFunctions
    {
        /// <summary>
        /// Win32 Beep from Kernel32: frequency in hertz, duration in milliseconds. Its return value
        /// is ignored by DoBeep.
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern bool Beep(uint frequency, uint duration); 

        public static byte[] StringToByte(string data)
        {
            // ASCII encoding turns every character above 127 into '?', so "Aä" yields the bytes
            // 0x41 0x3F. A null string makes GetBytes throw.
            return (new ASCIIEncoding()).GetBytes(data);
        }
        public static string ByteToString(byte[] data)
        {
            string txt = "";
            // A null array gives the empty string rather than null.
            if (data != null)
            {
                // Decoding also maps bytes above 127 to '?'.
                txt = (new ASCIIEncoding()).GetString(data);
                // Text is cut at the first NUL, which suits zero-padded fixed-length buffers: the
                // bytes 41 42 00 43 give "AB".
                int i = txt.IndexOf("\0");
                if (i >= 0)
                {
                    txt = txt.Substring(0, i);
                }
            }
            return txt;
        }
        /// <summary>
        /// Converts a byte array to string with approriate characters.
        /// </summary>
        /// <param name="bytes">Bytes to convert</param>
        public static string ConvertByteArrayToString(byte[] bytes)
        {
            System.Text.StringBuilder str = null;

            if (bytes != null && bytes.Length > 0)
            {
                //get number of bytes in integer
                int byteCount = bytes.Length;

                //hex char array to store hex characters
                char[] hex = "0123456789ABCDEF".ToCharArray();

                //char array to store hex values, in the required size
                char[] hexDisplay = new char[byteCount * 2];

                int count = 0;
                byte b = 0;;

                // Each byte becomes two uppercase hex digits, high nibble first, with no
                // separators: {0x0A, 0xFF} gives "0AFF".
                for (int n = 0; n < byteCount; n++)
                {
                    b = bytes[n];
                    hexDisplay[count++] = hex[((b >> 4) & 15)];
                    hexDisplay[count++] = hex[(b & 15)];
                }
                str = new System.Text.StringBuilder(hexDisplay.Length);
                str.Append(hexDisplay);
            }
			else
			{
                // A null or empty array yields the empty string rather than null.
                str = new System.Text.StringBuilder();
			}
            return str.ToString();
        }

        /// <summary>
        /// Converts a string array to byte array with approriate values
        /// </summary>
        public static byte[] ConvertStringToByteArray(string text)
        {
            byte[] hexbytes = null;
            try
            {
                char[] textToCharArray = text.ToCharArray();
                int count = 0;
                int arrayPointer = 0;

                // Two characters form one byte, so the array is sized for the number of character
                // pairs.
                hexbytes = new byte[(textToCharArray.Length / 2)];
                while (arrayPointer < textToCharArray.Length)
                {
                    char ch = textToCharArray[arrayPointer++];

                    // The first character of a pair sets the high nibble in either letter case.
                    // Any character that is not a hex digit counts as 0, so "G1" gives 0x01 and no
                    // error is raised.
                    switch (ch)
                    {
                        case '0': hexbytes[count] = (byte)0x00; break;
                        case '1': hexbytes[count] = (byte)0x10; break;
                        case '2': hexbytes[count] = (byte)0x20; break;
                        case '3': hexbytes[count] = (byte)0x30; break;
                        case '4': hexbytes[count] = (byte)0x40; break;
                        case '5': hexbytes[count] = (byte)0x50; break;
                        case '6': hexbytes[count] = (byte)0x60; break;
                        case '7': hexbytes[count] = (byte)0x70; break;
                        case '8': hexbytes[count] = (byte)0x80; break;
                        case '9': hexbytes[count] = (byte)0x90; break;
                        case 'A':
                        case 'a': hexbytes[count] = (byte)0xA0; break;
                        case 'B':
                        case 'b': hexbytes[count] = (byte)0xB0; break;
                        case 'C':
                        case 'c': hexbytes[count] = (byte)0xC0; break;
                        case 'D':
                        case 'd': hexbytes[count] = (byte)0xD0; break;
                        case 'E':
                        case 'e': hexbytes[count] = (byte)0xE0; break;
                        case 'F':
                        case 'f': hexbytes[count] = (byte)0xF0; break;
                        default: hexbytes[count] = (byte)(0x00); break;
                    }
                    //Checks for next hex character
                    if (arrayPointer < textToCharArray.Length)
                    {
                        // The second character adds the low nibble to the same element before
                        // count moves on: "A5" gives 0xA0 + 5 = 0xA5, the reverse of
                        // ConvertByteArrayToString.
                        switch (textToCharArray[arrayPointer++])
                        {
                            case '0': hexbytes[count++] += 0; break;
                            case '1': hexbytes[count++] += 1; break;
                            case '2': hexbytes[count++] += 2; break;
                            case '3': hexbytes[count++] += 3; break;
                            case '4': hexbytes[count++] += 4; break;
                            case '5': hexbytes[count++] += 5; break;
                            case '6': hexbytes[count++] += 6; break;
                            case '7': hexbytes[count++] += 7; break;
                            case '8': hexbytes[count++] += 8; break;
                            case '9': hexbytes[count++] += 9; break;
                            case 'A':
                            case 'a': hexbytes[count++] += 10; break;
                            case 'B':
                            case 'b': hexbytes[count++] += 11; break;
                            case 'C':
                            case 'c': hexbytes[count++] += 12; break;
                            case 'D':
                            case 'd': hexbytes[count++] += 13; break;
                            case 'E':
                            case 'e': hexbytes[count++] += 14; break;
                            case 'F':
                            case 'f': hexbytes[count++] += 15; break;
                            default: hexbytes[count++] += 0; break;
                        }
                    }


                }

            }
            catch
            {
            }
            // A null text throws before the array is created, and the empty catch leaves the
            // result null. An empty text gives an empty array.
            return hexbytes;
        }
        /// <summary>
        /// Only plain digit strings are parsed: a sign, spaces or a decimal point give 0, so "-5"
        /// and " 5" both return 0 while "42" returns 42. A digit string beyond long.MaxValue
        /// overflows and is caught as 0.
        /// </summary>
        internal static long ToLong(object data)
            {
                long value = 0;
                if (data is string)
                {
                    //Prüfung der Ganzz
                    if (Regex.IsMatch((string)data, @"^[0-9]+$"))
                    {
                        try
                        {
                            value = Convert.ToInt64(data);
                        }
                        catch
                        {
                            value = 0;
                        }
                    } 
                } 
                else
                {
                    // Non-string input goes through Convert.ToInt64, which turns null into 0 and
                    // rounds doubles to the nearest integer with ties to even, so 2.5 gives 2.
                    // Unconvertible objects are caught as 0.
                    try
                    {
                        value = Convert.ToInt64(data);
                    }
                    catch
                    {
                        value = 0;
                    }
                }
            return value;
        }
        internal static double ToDouble(object data)
        {
            double value = 0.0;
            try
            {
                value = Convert.ToDouble(data);
            }
            catch
            {
                value = 0.0;
            }
            return value;
        }
        /// <summary>
        /// ToDouble with English culture!!!
        /// </summary>
        public static double ToUltraDouble(string data)
        {
            double value = 0.0;
            try
            { 
                // The invariant culture fixes '.' as the decimal point regardless of the machine's
                // locale. Double.Parse's default style also accepts ',' as a group separator, so
                // "1,234.5" gives 1234.5. Null or unparsable text returns 0.0.
                value = Double.Parse(data, CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
                value = 0.0;
            }
            return value;
        }
        /// <summary>
        /// Convert HEX string to int value, e.g "FF" for 255
        /// </summary>
        public static int HexStringToInt(string data)
        {
            int value = 0;
            try
            {
                // Base-16 parsing accepts upper or lower case and an optional "0x" prefix.
                // "FFFFFFFF" gives -1 because the bits are read as a signed 32-bit value. Invalid
                // text returns 0.
                value = Convert.ToInt32(data,16);
            }
            catch
            {
                value = 0;
            }
            return value;
        }
        public static int ToInt(object data)
        {
            int value = 0;
            if (data is string)
            {
                // The string is trimmed and a single leading '-' is allowed, so " -12 " gives -12,
                // while "+5", "1.5" or "1 000" give 0.
                string txt = ((string)data).Trim();
                bool match = false;
                if (txt.StartsWith("-"))
                {
                    match = Regex.IsMatch(txt.Substring(1), @"^[0-9]+$");
                }
                else
                {
                    match = Regex.IsMatch(txt, @"^[0-9]+$");
                }
                //Prüfung der Ganzz
                if (match)
                {
                    try
                    {
                        // The untrimmed original is passed here, and Convert.ToInt32 tolerates the
                        // surrounding whitespace. Values outside the int range throw and become 0.
                        value = Convert.ToInt32(data);
                    }
                    catch
                    {
                        value = 0;
                    }
                }
            }
            else
            {
                try
                {
                    // Non-strings are converted by Convert.ToInt32, which rounds a double such as
                    // 3.7 to 4. Failures give 0.
                    value = Convert.ToInt32(data);
                }
                catch
                {
                    value = 0;
                }
            }
            return value;
        }
        public static byte ToByte(object data)
        {
            byte value = 0;
            if (data is string)
            {
                string txt = ((string)data).Trim();
                bool match = false;
                // No sign is accepted. Digit strings above 255, such as "256", overflow in
                // Convert.ToByte and fall back to 0.
                match = Regex.IsMatch(txt, @"^[0-9]+$");
                //Prüfung der Ganzz
                if (match)
                {
                    try
                    {
                        value = Convert.ToByte(data);
                    }
                    catch
                    {
                        value = 0;
                    }
                }
            }
            else
            {
                try
                {
                    value = Convert.ToByte(data);
                }
                catch
                {
                    value = 0;
                }
            }
            return value;
        }
        public static float ToFloat(object data)
        {
            float value = 0.0F;
            try
            {
                value = Convert.ToSingle(data);
            }
            catch
            {
                value = 0.0F;
            }
            return value;
        }
        /// <summary>
        /// ToFloat with English culture!!!
        /// </summary>
        public static float ToUltraFloat(string data)
        {
            float value = 0.0F;
            try
            {
                // Invariant-culture counterpart of ToFloat, so "14.99" parses the same on every
                // locale. Failures give 0.
                value = Single.Parse(data, CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
                value = 0.0F;
            }
            return value;
        }
        /// <summary>
        /// Special conversion routine with English language setting!
        /// Convert Float (e.g 14,99) to string (e.g "14.99")
        /// </summary>
        internal static string FloatToUltraString(float data)
        {
            string retString = "";
            int i = 0;
            int j = 0;
            try
            {
                // The integer part is truncated toward zero and the fraction is scaled to
                // hundredths. The float is widened to decimal first, which rounds it to about
                // seven significant digits. That way 14.99f yields 0.99 * 100 = 99 rather than
                // 98.99.
                i = (int)data;
                j = (int)Math.Abs(((decimal)data - i) * 100);
                // The "00" format pads to two digits, so 14.05 gives "05". Since j is always below
                // 100, the Substring keeps both digits.
                retString = j.ToString("00").Trim();
                if (retString.Length > 1)
                {
                    retString = retString.Substring(0, 2); //remove digits behind second digit
                }
                // A zero fraction drops the decimal point entirely, so 14.0 gives "14". A non-zero
                // fraction keeps its trailing zero, so 14.5 gives "14.50".
                if (ToInt(retString)==0)
                {
                    retString = "";
                }
                else
                {
                    retString = "." + retString;
                }
                // i.ToString() already carries the sign for values at or below -1, so -1.5 gives
                // "-1.50". Between 0 and -1 the integer part is 0, so the minus is prepended by
                // hand and -0.25 gives "-0.25". A negative value whose fraction rounds to zero
                // hundredths gets no minus and prints "0".
                retString = (data < 0 && i == 0 && retString != "" ? "-" : "") + i.ToString() + retString;
            }
            catch
            {
                retString = "";
            }
            return retString;
        }
        /// <summary>
        /// Special conversion routine with English language setting!
        /// Convert Float (e.g 14,99) to string (e.g "14.9")
        /// </summary>
        internal static string FloatToUltraFailureAmpString(float data)
        {
            string retString = "";
            int i = 0;
            int j = 0;
            try
            {
                i = (int)data;
                // Unlike FloatToUltraString, the fraction is computed in float and truncated, and
                // only its first digit is kept. The result therefore always has exactly one
                // decimal and is cut, not rounded: 14.99 gives "14.9", 14.05 gives "14.0" and 3.0
                // gives "3.0".
                j = Math.Abs((int)((data - i) * 100));
                retString = j.ToString("00").Trim();
                retString = retString.Substring(0, 1); //remove digits behind second digit
                retString = "." + retString;
                // Values between -1 and 0 get the minus added by hand, since i is 0 there: -0.5
                // gives "-0.5".
                retString = (data < 0 && i == 0 ? "-" : "") + i.ToString() + retString;
            }
            catch
            {
                retString = "";
            }
            return retString;
        }
        /// <summary>
        /// Converts little endian (32 bit) to big endian (32 bit), e.g 11 22 33 44 to  44 33 22 11
        /// </summary>
        internal static uint BigEndianBytesToUint(byte[] barray, int startindex)
        {
            uint ret = 0;
            byte[] rbyte;
            // A null array, or fewer than four bytes from startindex, returns 0 instead of
            // throwing.
            if (barray != null && barray.Length >= startindex + 4)
            {
                //Big-Endian-Format!
                rbyte = new byte[] { barray[3 + startindex], 
                            barray[2 + startindex],
                            barray[1 + startindex],
                            barray[0 + startindex]};
                // The four bytes are reversed before BitConverter reads them in host order. On a
                // little-endian host the first byte is therefore most significant: 11 22 33 44
                // gives 0x11223344.
                ret = BitConverter.ToUInt32(rbyte, 0);
            }
            return ret;
        }
        /// <summary>
        /// Convert big endian (int/uint) value to little endian byte array, e.g 0xFFFF0200 to 0200FFFF
        /// </summary>
        internal static byte[] BigEndianUintToByteArray(uint uidata)
        {
            byte[] ret, temp;
            ret = new byte[4];
            // BitConverter gives host-order bytes. Reversing them on a little-endian host puts the
            // most significant byte first, so 0x11223344 becomes 11 22 33 44, the inverse of
            // BigEndianBytesToUint.
            temp = BitConverter.GetBytes(uidata);
            ret[0] = temp[3];
            ret[1] = temp[2];
            ret[2] = temp[1];
            ret[3] = temp[0];
            return ret;
        }
        /// <summary>
        /// Converts little endian (32 bit) to big endian (32 bit), e.g 11 22 33 44 to  44 33 22 11
        /// </summary>
        internal static int BigEndianBytesToInt(byte[] barray, int startindex)
        {
            int ret = 0;
            byte[] rbyte;
            if (barray != null && barray.Length >= startindex+4)
            {
                //Big-Endian-Format!
                rbyte = new byte[] { barray[3 + startindex], 
                            barray[2 + startindex],
                            barray[1 + startindex],
                            barray[0 + startindex]};
                // Same layout as BigEndianBytesToUint but read as a signed value: FF FF FF FE
                // gives -2.
                ret = BitConverter.ToInt32(rbyte, 0);
            }
            return ret;
        }
        /// <summary>
        /// Convert big endian (int/uint) value to little endian byte array, e.g 0xFFFF0200 to 0200FFFF
        /// </summary>
        internal static byte[] BigEndianIntToByteArray(int idata)
        {
            byte[] ret, temp;
            ret = new byte[4];
            // Signed counterpart of BigEndianUintToByteArray: -2 becomes FF FF FF FE.
            temp = BitConverter.GetBytes(idata);
            ret[0] = temp[3];
            ret[1] = temp[2];
            ret[2] = temp[1];
            ret[3] = temp[0];
            return ret;
        }
/// <summary>
        /// help function used by translation data
        /// </summary>
        public static string NextString(ref string txt,string sign)
        {
            int i;
            string result = "";
            // The text is split at the first occurrence of sign: for "1=On|2=Off" with "|" the
            // result is "1=On" and txt becomes "2=Off". Without a match the whole text is returned
            // and txt is emptied, which ends the callers' loops. Both parts are trimmed.
            i = txt.IndexOf(sign);
            if (i >= 0)
            {
                result = txt.Substring(0,i);
                txt = txt.Substring(i+sign.Length);
            }
            else
            {
                result = txt;
                txt = "";
            }
            txt = txt.Trim();
            return result.Trim();
        }
        
        /// <summary>
        /// An empty scope falls back to "GLOBAL". A null or empty resource entry falls back to
        /// defvalue, which then goes through the same escaping and filling.
        /// </summary>
        public static string GetLabel(CWGenericBase.PacResource resource, string scope, string entryname, string defvalue,string filldata,bool doxmltagging)
        {
            string result = "";
            int i = 1;
            if (scope == "")
            {
                scope = "GLOBAL";
            }
            result = resource.GetResourceLabel(scope , entryname);
            if (result == null)
            {
                result = defvalue;
            }
            else if (result == "")
            {
                result = defvalue;
            }
            // The two-character sequence backslash-n in resource text becomes a real line break.
            // With XML tagging, double quotes become &quot; so the label can stand inside a quoted
            // XML attribute value.
            result = result.Replace("\\n", "\n");
            if (doxmltagging)
            {
                result = result.Replace("\"", "&quot;");
            }
            // filldata holds '|' separated values that replace %s1, %s2 and so on in order: "Value
            // %s1 of %s2" with "3|7" gives "Value 3 of 7". NextString consumes one segment per
            // pass, so the loop stops once filldata is empty. An empty segment still uses up its
            // number.
            while (filldata != "")
            {
                result = result.Replace("%s" + i.ToString(), NextString(ref filldata, "|"));
                i++;
            }
            return result;    
        }
        public static string GetLabel(CWGenericBase.PacResource resource, string entryname, string defvalue,bool doxmltagging)
        {
            string result = "";
            // Looks up entryname without a scope. It applies the same fallback and escaping as the
            // scoped overload but fills no placeholders.
            result = resource.GetResourceLabel(entryname);
            if (result == null)
            {
                result = defvalue;
            }
            else if (result == "")
            {
                result = defvalue;
            }
            result = result.Replace("\\n", "\n");
            if (doxmltagging)
            {
                result = result.Replace("\"", "&quot;");
            }
            return result;
        }
        public static string GetLabel(CWGenericBase.PacResource resource, string menustr)
        {
            // The default "#name#" makes a missing resource entry visible instead of blank. XML
            // tagging is always on in this overload.
            return GetLabel(resource, menustr, "#" + menustr + "#", true);
        }


        public static void ShowErrorMessage(CWGenericBase.CWBaseDTM dtm,string entryname, string filldata)
        {
            // XML tagging is off, so quotes stay literal. Placeholders are filled from the '|'
            // separated filldata the same way as in the scoped GetLabel.
            String errormessage = GetLabel(dtm.Resource, entryname, "#"+entryname+"#", false);
            int i = 1;
            while (filldata != "")
            {
                errormessage = errormessage.Replace("%s" + i.ToString(), NextString(ref filldata, "|"));
                i++;
            }
            // The finished message is handed to the DTM's OnErrorMessage event, and nothing is
            // returned to the caller.
            dtm.Events.OnErrorMessage(errormessage);
        }

        /// <summary>
        /// enumitems lists value=text pairs separated by '|': with "0=Off|1=On" and value 1 the
        /// result is "On". The match is a string comparison against value.ToString(), so an entry
        /// "01=On" would not match 1. Without a match the result is empty.
        /// </summary>
        public static string GetEnhancedEnumItem(int value,string enumitems)
        {
            string result = "";
            string txt_value = value.ToString(); 
            while (enumitems != "")
            {
                string txt = NextString(ref enumitems, "|");
                string temp = NextString(ref txt, "=");
                if (temp == txt_value)
                {
                    result = txt;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// RunShellExecute opens the file with registered assoziation.
        /// </summary>
        public static bool RunShellExecute(string file)
        {
            bool ret = false;
            Process myProcess = new Process();
            myProcess.StartInfo.ErrorDialog = true;
            myProcess.StartInfo.FileName = file;
            // Shell execution opens a document with its registered application instead of
            // requiring an executable. ErrorDialog lets Windows show its own dialog when starting
            // fails.
            myProcess.StartInfo.UseShellExecute = true;
            try
            {
                myProcess.Start();
                ret = true;
            }
            catch
            {
            }
            // Returns true once Start returns without throwing, and false on any exception. The
            // started process is not waited for.
            return ret;
        }
        /// <summary>
        /// Returns the high word of a long value.
        /// </summary>
        public static int HighWord(long dword)
        {
            // Takes bits 16 to 31, so 0x12345678 gives 0x1234. Higher bits of the long are
            // ignored.
            return ((int)((dword >> 16) & 0xFFFF));
        }
        /// <summary>
        /// Returns the low word of a long value.
        /// </summary>
        public static int LowWord(long dword)
        {
            // Takes bits 0 to 15, so 0x12345678 gives 0x5678.
            return ((int)(dword & 0xFFFF));
        }
        /// <summary>
        /// Returns the high Byte of an int value.
        /// </summary>
        public static byte HighByte(int word)
        {
            // Takes bits 8 to 15, so 0x1234 gives 0x12. Bits above 15 are ignored.
            return ((byte)((word >> 8) & 0xFF));
        }
        /// <summary>
        /// Returns the low Byte of an int value.
        /// </summary>
        public static byte LowByte(int word)
        {
            // Takes bits 0 to 7, so 0x1234 gives 0x34.
            return ((byte)(word & 0xFF));
        }
        /// <summary>
        /// Returns the value of the bit at the bit-position specified (0-7).
        /// </summary>
        public static byte GetBit(byte data, byte bitpos)
        {
            // Position 0 is the least significant bit, so GetBit(0x08, 3) gives 1. Positions 8 and
            // above return 0 for a byte.
            return (byte)((data >> bitpos) & 0x01);
        }
        /// <summary>
        /// Returns the value of the bit at the bit-position specified (0-7).
        /// </summary>
        public static byte GetBit(int data, byte bitpos)
        {
            // Same as the byte overload, but positions up to 31 are meaningful. The shift count is
            // taken modulo 32 for an int.
            return (byte)((data >> bitpos) & 0x01);
        }
        /// <summary>
        /// Returns the value of the bits at the bit-position range specified (0-7).
        /// </summary>
        /// <param name="bitstartpos">LSB</param>
        /// <param name="bitendpos">MSB</param>
        public static byte GetBitRange(byte data, byte bitstartpos, byte bitendpos)
        {
            byte mask = 0;
            // The loop builds a mask of (end - start + 1) one-bits: start 2 and end 4 give 0b111.
            // For 0xB4, shifting right by 2 gives 0x2D, and & 7 gives 5. If bitendpos is below
            // bitstartpos the mask stays 0 and the result is 0.
            for (int i = 0; i <= (bitendpos - bitstartpos); i++)
            {
                mask += (byte)(1 << i);
            }
            return (byte)((data >> bitstartpos) & mask);
        }
        /// <summary>
        /// Returns an int value built from two bytes.
        /// </summary>
        public static int MakeWord(byte high, byte low)
        {
            // High 0x12 and low 0x34 give 0x1234. Both are bytes, so the shifted high part and the
            // low part never overlap.
            return (high << 8) + low;
        }
        /// <summary>
        /// Returns a long value built from two ints.
        /// </summary>
        public static long MakeDWord(int high, int low)
        {
            UInt32 erg;
            // High fills bits 16 to 31 and low is added: 0x1234 and 0x5678 give 0x12345678.
            // Casting through UInt32 keeps the returned long between 0 and 0xFFFFFFFF, so high
            // 0x8000 gives 0x80000000 rather than a negative number.
            erg = (UInt32)((high << 16) + low);
            return erg;
        }
        /// <summary>
        /// Writes a Bit into the byte value at the specified bit position.
        /// </summary>
        public static void PutBit(ref byte data, byte bitpos, byte bitvalue)
        {
            // The shifted bit is ORed in, so PutBit(ref d, 3, 1) sets 0x08. A bitvalue of 0 leaves
            // data unchanged, and a bit already set stays set.
            data |= (byte)(bitvalue << bitpos);
        }
        /// <summary>
        /// Writes a bit-value range into a byte value, bits range from 0-7.
        /// </summary>
        public static void PutBitRange(ref byte data, byte bitstartpos, byte bitendpos, byte bitvalue)
        {
            byte mask = 0;
            for (int i = 0; i <= (bitendpos - bitstartpos); i++)
            {
                mask += (byte)(1 << i);                
            }
            // bitvalue is cut to the width of the range before shifting: range 4..5 with bitvalue
            // 7 keeps 3 and ORs 0x30 into data. As with PutBit, bits already set in the range stay
            // set.
            bitvalue &= mask;
            data |= (byte)(bitvalue << bitstartpos);
        }
        /// <summary>
        /// Produce a Beep
        /// </summary>
        internal static void DoBeep()
        {
            // Sounds 1000 Hz for 300 ms through the imported Kernel32 Beep, which blocks the
            // calling thread for that duration.
            Beep(1000,300);
        }
        /// <summary>
        /// Only valid character of a valid text for control allowed 
        /// </summary>
        public static bool ValidateControlText(Control ctrl, String validtext)
        {
            bool valid = true;
            string txt = ctrl.Text;
            string validtxt = "";
            //filling validtxt
            for (int i = 0; i < txt.Length; i++)
            {
                // Each character of the control's text is kept only if it appears in validtext:
                // with "0123456789" the text "12a3" is filtered to "123".
                if (validtext.IndexOf(txt.Substring(i,1)) < 0)
                    valid = false;
                else
                    validtxt += txt.Substring(i,1);
            }
            if (!valid)
            {
                // The control text is rewritten, and a beep sounds, only when something was
                // removed, so valid input leaves the control untouched.
                ctrl.Text = validtxt;
                DoBeep();
            }
            return valid;        
        }
        /// <summary>
        /// Gets an integer value from the registry, subkey of a given local hive registry key
        /// </summary>
        public static int GetRegValue(RegistryKey key, String section, String item, int defvalue)
        {
            int result = defvalue;
            try
            {
                // The subkey is opened read-only, and a missing subkey or value yields defvalue. A
                // stored value that is not a 32-bit integer makes the cast throw, which the empty
                // catch also turns into defvalue.
                RegistryKey subkey = key.OpenSubKey(section, false);
                if (subkey != null)
                    result = (int)subkey.GetValue(item, defvalue);
            }
            catch
            { }
            return result;
        }
        /// <summary>
        /// Gets a string value from the registry, subkey of a given local hive registry key
        /// </summary>
        public static string GetRegValue(RegistryKey key, String section, String item, string defvalue)
        {
            string result = defvalue;
            try
            {
                // Any stored type is accepted and converted with ToString. Missing keys or values
                // give defvalue, and errors such as denied access are swallowed.
                RegistryKey subkey = key.OpenSubKey(section, false);
                if (subkey != null)
                    result = subkey.GetValue(item, defvalue).ToString();
            }
            catch
            { }
            return result;
        }
        /// <summary>
        /// Sets an integer value in the registry, subkey of a given local hive registry key
        /// </summary>
        public static void SetRegValue(RegistryKey key, String section, String item, int value)
        {
            try
            {
                // The subkey is opened writable and created when missing. The int is stored as a
                // DWORD value. Failures, for example missing write permission, are silently
                // ignored.
                RegistryKey subkey = key.OpenSubKey(section, true);
                if (subkey == null)
                {
                    subkey = key.CreateSubKey(section);
                }

                if (subkey != null)
                    subkey.SetValue(item, value);
            }
            catch
            { }
        }
        public static System.Drawing.Color DarkenColor(System.Drawing.Color color, float factor)
        {
            // Each channel moves down by its distance from 255 times factor, e.g. R=200 with
            // factor 0.5 gives 200 - 27.5 = 172. A channel that would go below 0 (R=100 with
            // factor 1 gives -55) stays at 0.
            float r = Math.Max(0, color.R - ((255 - color.R) * factor));
            float g = Math.Max(0, color.G - ((255 - color.G) * factor));
            float b = Math.Max(0, color.B - ((255 - color.B) * factor));

            // Alpha is copied unchanged, and the int casts truncate fractional channel values
            // toward zero.
            return System.Drawing.Color.FromArgb(color.A, (int)r, (int)g, (int)b);
        }

        public static string GetXmlAttribute(System.Xml.XmlElement element, string name, string defvalue = "")
        {
            string value = defvalue;
            // A null element or a missing attribute gives defvalue. An attribute that is present
            // but empty returns the empty string, not defvalue.
            if (element != null && element.HasAttribute(name))
            {
                value = element.Attributes[name].Value;
            }
            return value;
        }
    }
}
