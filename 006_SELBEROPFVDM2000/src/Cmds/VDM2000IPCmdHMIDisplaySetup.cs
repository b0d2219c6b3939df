/*
 * Reads and writes a VDM2000 IP device's HMI display settings: display mode, language, button
 * lock, parameter lock, two static texts and a static logo. It also converts the logo between the
 * device's column-packed form and a 1-bit bitmap. Which optional items the device handles is
 * decided by searching a text held by the business object for their names. GetHTTPCmdData,
 * SetHTTPCmdData and GetHTTPWriteCmdData each repeat the same checks, which keeps the request, the
 * parsing and the write in step. Items the device lacks are read as their default values, and
 * writes that would change them add warnings instead of being sent.
 */
using System;
using System.Text;
using SELBERO.PROTOCOL.VDM2000IP.Cmds;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.General;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using SELBERO.PF.VDM2000.Dtm;
using System.Drawing.Imaging;

namespace SELBERO.PF.VDM2000.Cmds
{
    [ComVisible(false)]
    public class VDM2000IPCmdHMIDisplaySetup : VDM2000IPBaseCmd
    {
        #region Constants
        public const string CHASHKEY = "CmdHMIDisplaySetup";
        /// <summary>
        /// Indices follow the base constructor call: display mode is the leading id at 0, and the
        /// six array ids follow from 1.
        /// </summary>
        const int CVARDISPLAYMODE = 0;
        const int CVARDISPLAYLANGUAGE = 1;
        const int CVARLOCALCONTROL = 2;
        const int CVARPARAMETERLOCK = 3;
        const int CVARSTATICTEXT1 = 4;
        const int CVARSTATICTEXT2 = 5;
        const int CVARSTATICLOGO = 6;
        #endregion

        #region Constructor
        public VDM2000IPCmdHMIDisplaySetup(BaseBo bo, int vardisplaymode, int vardisplaylanguage, int varlocalcontrol, int varparameterlock, int varstatictext1, int varstatictext2, int varstaticlogo)
            : base(bo, "", VDM2000IPCmdHMIDisplaySetup.CHASHKEY, vardisplaymode, new int[] { vardisplaylanguage, varlocalcontrol, varparameterlock, varstatictext1, varstatictext2, varstaticlogo })
        {
            CmdEnumTranslator ent;
            // Display mode names are registered with id 1 first. Ids 0 to 9 each map to one name,
            // e.g. 7 to application_bitmap. Language, button lock and parameter lock get their own
            // translators below.
            ent = this.AddEnumTranslator("hmi_display_mode", 1, "static_logo");
            ent.AddItem(0, "off");
            ent.AddItem(2, "bargraph_distance");
            ent.AddItem(3, "bargraph_echo");
            ent.AddItem(4, "bargraph_reflector");
            ent.AddItem(5, "rings_iq_status");
            ent.AddItem(6, "rings_field_status");
            ent.AddItem(7, "application_bitmap");
            ent.AddItem(8, "application_text");
            ent.AddItem(9, "static_text");

            ent = this.AddEnumTranslator("hmi_language", 0, "english");
            ent.AddItem(1, "german");

            ent = this.AddEnumTranslator("hmi_button_lock", 0, "off");
            ent.AddItem(1, "on");

            ent = this.AddEnumTranslator("hmi_parameter_lock", 0, "off");
            ent.AddItem(1, "on");
        }
        #endregion

        #region VirtualMethods
        protected override bool SetHTTPCmdData(string response)
        {
            bool retval = false;
            Hashtable hashList;
            hashList = GetRepsonseHashList(response);
            if (hashList != null)
            {
                CWGenericBase.CWGenericDataType o = null;
                // The Contains checks on this text decide which optional items the reply is
                // expected to hold. The same object is read in all three request methods.
                string variablelist = ((CWGenericBase.CWBaseBusinessObject)(base.Bo)).GetObject((CWBaseDefinitions.DATASET)0, 12).String;

                o = GetObject(CVARDISPLAYMODE);
                if (o != null)
                {
                    o.Value = GetEnumId(hashList, "hmi_display_mode");
                }

                o = GetObject(CVARDISPLAYLANGUAGE);
                if (o != null)
                {
                    o.Value = GetEnumId(hashList, "hmi_language");
                }

                o = GetObject(CVARLOCALCONTROL);
                if (o != null)
                {
                    o.Value = GetEnumId(hashList, "hmi_button_lock");
                }

                // Parameter lock is parsed only when the device lists it. Otherwise the variable
                // takes its default value.
                o = GetObject(CVARPARAMETERLOCK);
                if (o != null)
                {
                    if (variablelist.Contains("hmi_parameter_lock"))
                    {
                        o.Value = GetEnumId(hashList, "hmi_parameter_lock");
                    }
                    else
                    {
                        o.Value = this.Bo.GetVariableDefaultValue(o.Name);
                    }
                }

                // hmi_static_text_1 stands for all three static items. When it is listed, both
                // texts and the logo are decoded from the reply; when it is not, each takes its
                // default value as a string.
                if (variablelist.Contains("hmi_static_text_1"))
                {
                    o = GetObject(CVARSTATICTEXT1);
                    if (o != null)
                    {
                        o.Value = DecodeString(GetCmdItem(hashList, "hmi_static_text_1", ""));
                    }
                    o = GetObject(CVARSTATICTEXT2);
                    if (o != null)
                    {
                        o.Value = DecodeString(GetCmdItem(hashList, "hmi_static_text_2", ""));
                    }
                    o = GetObject(CVARSTATICLOGO);
                    if (o != null)
                    {
                        o.Value = DecodeString(GetCmdItem(hashList, "hmi_static_logo", ""));
                    }
                }
                else
                {
                    o = GetObject(CVARSTATICTEXT1);
                    if (o != null)
                    {
                        o.Value = this.Bo.GetVariableDefaultValue(o.Name).ToString();
                    }
                    o = GetObject(CVARSTATICTEXT2);
                    if (o != null)
                    {
                        o.Value = this.Bo.GetVariableDefaultValue(o.Name).ToString();
                    }
                    o = GetObject(CVARSTATICLOGO);
                    if (o != null)
                    {
                        o.Value = this.Bo.GetVariableDefaultValue(o.Name).ToString();
                    }
                }

                // True whenever the reply gave a table.
                retval = true;
            }
            return retval;
        }

        protected override string GetHTTPCmdData()
        {
            string retval = "cmd/get_parameter";
            string variablelist = ((CWGenericBase.CWBaseBusinessObject)(base.Bo)).GetObject((CWBaseDefinitions.DATASET)0, 12).String;

            // The three base items are always requested. A device listing both optional names gets
            // ...;hmi_button_lock;hmi_parameter_lock;hmi_static_text_1;hmi_static_text_2;hmi_static_logo.
            retval += "?list=hmi_display_mode;hmi_language;hmi_button_lock";
            if (variablelist.Contains("hmi_parameter_lock"))
            {
                retval += ";hmi_parameter_lock";
            }
            if (variablelist.Contains("hmi_static_text_1"))
            {
                retval += ";hmi_static_text_1;hmi_static_text_2;hmi_static_logo";
            }
          
            return retval;
        }

        protected override string GetHTTPWriteCmdData()
        {
            StringBuilder sb = new StringBuilder();
            CWGenericBase.CWGenericDataType o = null;
            string variablelist = ((CWGenericBase.CWBaseBusinessObject)(base.Bo)).GetObject((CWBaseDefinitions.DATASET)0, 12).String;

            o = GetObject(CVARDISPLAYMODE);
            if (o != null)
            {
                int mode = o.Int;

                // Application text, application bitmap and static text modes are tied to static
                // text support. Without that support, the mode is replaced by the variable's
                // default value before it is translated and sent.
                if ((mode == (int)FSCVDM2000IPNumberHmiDisplay.CVDM2000IPHMIDISPLAYAPPTEXT) ||
                    (mode == (int)FSCVDM2000IPNumberHmiDisplay.CVDM2000IPHMIDISPLAYAPPBITMAP) ||
                    (mode == (int)FSCVDM2000IPNumberHmiDisplay.CVDM2000IPHMIDISPLAYSTATICTEXT))
                {
                    if (!variablelist.Contains("hmi_static_text_1"))
                    {
                        mode = Convert.ToInt32(this.Bo.GetVariableDefaultValue(o.Name));
                    }
                }

                // Blocks after the first are joined with &, and the first block has no & in front.
                if (sb.Length != 0)
                {
                    sb.Append("&");
                }

                sb.Append("hmi_display_mode=");
                sb.Append(GetEnumValue("hmi_display_mode", mode));
            }

            o = GetObject(CVARDISPLAYLANGUAGE);
            if (o != null)
            {
                if (sb.Length != 0)
                {
                    sb.Append("&");
                }

                sb.Append("hmi_language=");
                sb.Append(GetEnumValue("hmi_language", o.Int));
            }

            o = GetObject(CVARLOCALCONTROL);
            if (o != null)
            {
                if (sb.Length != 0)
                {
                    sb.Append("&");
                }

                sb.Append("hmi_button_lock=");
                sb.Append(GetEnumValue("hmi_button_lock", o.Int));
            }

            // A device without parameter lock gets no item for it. A non-zero setting there only
            // adds a warning, whose text is looked up by label with the English text shown as
            // fallback.
            if (variablelist.Contains("hmi_parameter_lock"))
            {
                o = GetObject(CVARPARAMETERLOCK);
                if (o != null)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append("&");
                    }

                    sb.Append("hmi_parameter_lock=");
                    sb.Append(GetEnumValue("hmi_parameter_lock", o.Int));
                }
            }
            else
            {
                o = GetObject(CVARPARAMETERLOCK);
                if (o != null)
                {
                    if (o.Int != 0)
                    {
                        base.AddCmdWarning(this.Bo.GetLangString(VAR.LabelParameterLockNotSupported.ToString(), "Firmware Version does not support HMI Parameter Lock."));
                    }
                }
            }

            // Static texts go out through EncodeString and the logo through EncodeBase64url, while
            // reading uses DecodeString for all three.
            if (variablelist.Contains("hmi_static_text_1"))
            {
                o = GetObject(CVARSTATICTEXT1);
                if (o != null)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append("&");
                    }

                    sb.Append("hmi_static_text_1=");
                    sb.Append(EncodeString(o.Value.ToString()));
                }
                o = GetObject(CVARSTATICTEXT2);
                if (o != null)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append("&");
                    }

                    sb.Append("hmi_static_text_2=");
                    sb.Append(EncodeString(o.Value.ToString()));
                }
                o = GetObject(CVARSTATICLOGO);
                if (o != null)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append("&");
                    }

                    sb.Append("hmi_static_logo=");
                    sb.Append(EncodeBase64url(o.Value.ToString()));
                }
            }
            else
            {
                // Without static text support, nothing is sent for the three items. One warning is
                // added if either text differs from its default, with the second text checked only
                // when the first matches. A separate warning is added if the logo differs from its
                // default.
                bool fmwsupport = false;
                o = GetObject(CVARSTATICTEXT1);
                if (o.String != this.Bo.GetVariableDefaultValue(o.Name).ToString())
                {
                    fmwsupport = true;
                }
                else
                {
                    o = GetObject(CVARSTATICTEXT2);
                    if (o.String != this.Bo.GetVariableDefaultValue(o.Name).ToString())
                    {
                        fmwsupport = true;
                    }
                }

                if (fmwsupport)
                {
                    base.AddCmdWarning(this.Bo.GetLangString(VAR.LabelStaticTextNotSupported.ToString(), "Firmware Version does not support changes in HMI Custom Static Text."));
                }

                o = GetObject(CVARSTATICLOGO);
                if (o.String != this.Bo.GetVariableDefaultValue(o.Name).ToString())
                {
                    base.AddCmdWarning(this.Bo.GetLangString(VAR.LabelStaticLogoNotSupported.ToString(), "Firmware Version does not support changes in HMI Custom Static Logo."));
                }
            }

            // The two inserts at position 0 put cmd/set_parameter? in front of the joined items.
            sb.Insert(0, "?");
            sb.Insert(0, "cmd/set_parameter");

            return sb.ToString();
        }
        #endregion

        #region Bitmap
        /// <summary>
        /// Decodes the device's logo text into a 252 by 24 one-bit bitmap. The text is standard
        /// Base64 and needs at least 756 bytes, which is 252 columns of 3 bytes each; with fewer,
        /// the bitmap is returned without its pixels written. Palette entries 0 and 1 set the
        /// colours for clear and set bits.
        /// </summary>
        public static Bitmap GetBitmap(string devicedata)
        {
            Bitmap devicebmp = new Bitmap(252, 24, PixelFormat.Format1bppIndexed);
            byte[] bitmapBase64 = Convert.FromBase64String(devicedata);
            ColorPalette palette = devicebmp.Palette;
            palette.Entries[0] = Color.FromArgb(100, 35, 45);
            palette.Entries[1] = Color.FromArgb(255, 0, 0);
            devicebmp.Palette = palette;
            if (bitmapBase64.Length >= 756)
            {
                int n = 0;
                byte[] iamgedata = null;
                // Rows are built 32 bytes wide, enough for 256 pixels. This matches the row stride
                // of a 252-pixel one-bit bitmap, so the buffer can be copied in one piece.
                int iamgeWidth = 32;
                iamgedata = new byte[iamgeWidth * 24];
                int x = 0;
                byte data = 0;
                // Each device column is 24 pixels packed in 3 bytes, most significant bit first,
                // starting at the bottom row: bit 7 of byte 0 is the bottom pixel of column 0 and
                // lands in row 23. Each pixel shifts its target byte left and adds the bit at the
                // right. After 8 columns the first column therefore sits in the top bit, as the
                // one-bit format expects.
                for (int w = 0; w < 252; w++)
                {
                    for (int h = 0; h < 24; h++)
                    {
                        if (h % 8 == 0)
                        {
                            data = bitmapBase64[n++];
                        }
                        iamgedata[(23 - h) * iamgeWidth + x] <<= 1;
                        iamgedata[(23 - h) * iamgeWidth + x] |= (byte)(((data & 0x80) == 0x80) ? 1 : 0);
                        data <<= 1;
                    }
                    // x is the byte column. It moves on after every 8th pixel column, so columns 0
                    // to 7 fill byte 0 and columns 248 to 251 fill byte 31.
                    if ((w + 1) % 8 == 0)
                    {
                        x++;
                    }
                }

                // Columns 248 to 251 filled only 4 bits of byte 31. Four more shifts move them to
                // the top bits, e.g. 00001011 becomes 10110000.
                for (int w = 0; w < 4; w++)
                {
                    for (int h = 0; h < 24; h++)
                    {
                        iamgedata[(23 - h) * iamgeWidth + x] <<= 1;
                    }
                }

                // Copies the 768 prepared bytes straight into the locked pixel memory.
                BitmapData b = devicebmp.LockBits(new Rectangle(0,0,devicebmp.Width,devicebmp.Height),ImageLockMode.WriteOnly,devicebmp.PixelFormat);
                Marshal.Copy(iamgedata, 0, b.Scan0, iamgedata.Length);
                devicebmp.UnlockBits(b);
            }
            return devicebmp;
        }

        /// <summary>
        /// Encodes a bitmap back into the device's logo text, reversing the method above. The
        /// bitmap is expected to be one-bit with a 32-byte row stride and at least 24 rows, since
        /// 768 raw bytes are copied out of it. The result is always 756 bytes, Base64 encoded.
        /// </summary>
        public static string GetBitmap(Bitmap devicebmp)
        {
            byte[] bitmapBase64 = new byte[756];

            int iamgeWidth = 32;
            byte[] iamgedata = new byte[iamgeWidth * 24];
            BitmapData bdata = devicebmp.LockBits(new Rectangle(0, 0, devicebmp.Width, devicebmp.Height), ImageLockMode.ReadOnly, devicebmp.PixelFormat);
            int n = 0;
            int x = 0;
            byte data = 0;
            // ca selects the bit of byte x that holds the current column, starting at the top bit
            // for the leftmost pixel.
            byte ca = 0x80;
            Marshal.Copy(bdata.Scan0, iamgedata, 0, iamgedata.Length);
            devicebmp.UnlockBits(bdata);
            for (int w = 0; w < 252; w++)
            {
                for (int h = 0; h < 24; h++)
                {
                    byte temp = data;
                    // Rows are read bottom up and packed most significant bit first. After every
                    // 8th row the finished byte is stored and data is cleared, so each column
                    // yields 3 bytes.
                    temp |= (byte)(((iamgedata[(23 - h) * iamgeWidth + x] & ca) == 0) ? 0 : 1);
                    data = temp;
                    if (h % 8 == 7)
                    {
                        bitmapBase64[n] = data;
                        n++;
                        data = 0;
                    }
                    else
                    {
                        data <<= 1;
                    }
                }
                // The mask moves one bit right per column and wraps back to the top bit after the
                // lowest, in step with x advancing every 8 columns.
                ca >>= 1;
                if (ca == 0)
                {
                    ca = 0x80;
                }
                if ((w + 1) % 8 == 0)
                {
                    x++;
                }
            }
            return Convert.ToBase64String(bitmapBase64);
        }
        #endregion
    }
}
