using System;
using System.Drawing;
using System.Runtime.InteropServices;
using SELBERO.DTM.DeviceDescription;
using CWBaseDefinitions;

namespace SELBERO.PF.VDM2000IP.Dtm
{
    /// <summary>
    /// Values of the communication DTM: vendor, version, date, colours and the device type it reports.
    /// </summary>
    [ComVisible(false)]
    class DtmConsts
    {
        public static readonly DateTime CDEV_DATE = new DateTime(2016, 1, 21);
        public const string CDEV_COMPANY = "Dordevel+Quadalio";
        /// <summary>
        /// Same version as DtmMain reports in its information and parameters.
        /// </summary>
        public const string CDEV_VERSION = "1.4.0.1";
        public static readonly Color CCOLOR_DEFBACKCOLOR = Color.FromArgb(203, 205, 227);

        /// <summary>
        /// Builds the type info reported to the frame: context access, the PFSDP bus category over
        /// Ethernet and every given language.
        /// </summary>
        internal static DeviceTypeInfo GetDTMInfo(string devname, DeviceDescriptor devdesc, string datapath, LANGUAGE_ID[] langids)
        {
            DeviceTypeInfo devinfo = new DeviceTypeInfo(devname, CDEV_COMPANY, "", "", "",
                DTMACCESS.CONTEXT, CDEV_VERSION, CDEV_DATE);

            devinfo.AddBusCategory("2E87769A-CA08-40BD-B40A-3E61D4DF46E3", "PFSDP", COMMTYPE.ETHERNET);

            foreach (LANGUAGE_ID langid in langids)
            {
                devinfo.AddLanguage(langid);
            }

            if (devdesc != null && devdesc.DeviceIcon != "")
            {
                devinfo.SetIcon(devdesc.DeviceIcon);
            }

            return devinfo;
        }
    }
}
