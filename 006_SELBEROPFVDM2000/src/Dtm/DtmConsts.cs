/*
 * Holds shared constants for this DTM: UI colors, device family codes and device parameter name
 * strings. GetDTMInfo assembles the DeviceTypeInfo that describes this DTM to the framework,
 * taking the version from DtmGuid.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using SELBERO.DTM.DeviceDescription;
using CWBaseDefinitions;

namespace SELBERO.PF.VDM2000.Dtm
{
  [ComVisible(false)]
	class DtmConsts
	{
		public static readonly DateTime CDEV_DATE = new DateTime( 2016, 1, 21);
		public const string CDEV_COMPANY = "Dordevel+Quadalio";
		public const string CDEV_MODULE = "R2000";
		public static readonly Color CCOLOR_DEFBACKCOLOR = Color.FromArgb( 203, 205, 227);
		public static readonly Color CCOLOR_PFCOLOR = Color.FromArgb( 70, 167, 150);
    public static readonly Color CCOLOR_TRUE = Color.FromArgb(0, 128, 0);
    public static readonly Color CCOLOR_FALSE = SystemColors.ControlText;
    public static readonly Color CCOLOR_DISABLED = Color.Gray;
		public const string CREGBASE = "SOFTWARE\\DORDEVEL+QUADALIO\\DTMS\\PFVDM2000IPDtm";

    /// <summary>
    /// Family codes are strings rather than numbers, so they must be compared with string equality.
    /// </summary>
    public const string CDEVICEFAMILY_UHD_1 = "1";
    public const string CDEVICEFAMILY_UHD_2 = "4";
    public const string CDEVICEFAMILY_HD = "3";

    public const int CDEF_RASTERWIDTH = 1000;  // Größe des Rasters in Millimeter

    //////////
    // R100 //
    //////////
    public const string CPAREMITTERTYPE = "emitter_type";

    ////////////
    // Static //
    ////////////

    // Parameterlock
    public const string CPARLOCK = "hmi_parameter_lock";

    // Static text 1, 2
    public const string CPARSTATICTEXT1 = "hmi_static_text_1";
    public const string CPARSTATICTEXT2 = "hmi_static_text_2";

  /// <summary>
  /// Builds the type info with multiple-instance access and one bus category, then adds every
  /// language in langids in array order. The icon is set only when a descriptor is given and its
  /// icon string is not empty; a null devdesc is allowed and just skips the icon.
  /// </summary>
  internal static DeviceTypeInfo GetDTMInfo( string devname, SELBERO.DTM.DeviceDescription.DeviceDescriptor devdesc, string datapath, LANGUAGE_ID[] langids)
    {
			DeviceTypeInfo devinfo = new DeviceTypeInfo( devname, CDEV_COMPANY, "", "", "", 
				DTMACCESS.MULTIPLE, DtmGuid.CDEVDTM_VERSION, CDEV_DATE );
			
			// register buscategory  
      devinfo.AddBusCategory( "2E87769A-CA08-40BD-B40A-3E61D4DF46E3", "R2000IP", COMMTYPE.NONE);
			
      // An empty array adds no languages; a null array makes foreach throw NullReferenceException.
      foreach (LANGUAGE_ID langid in langids)
      {
        devinfo.AddLanguage(langid);
      }

      // device icon
      if (devdesc != null && devdesc.DeviceIcon!="")
      {
        devinfo.SetIcon(devdesc.DeviceIcon);
      }

      return devinfo;
    }
	}
}
