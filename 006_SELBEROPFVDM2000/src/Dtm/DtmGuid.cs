/*
 * Collects the identity constants of this DTM. These are its version strings and the COM class and
 * program identifiers by which the host creates it. Each user function also has a numeric function
 * id, and GUI functions pair it with the program and class id of the control that implements them.
 */
using System;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.Dtm
{
  /// <summary>
  /// Container class for GUIDS
  /// </summary>
  [ComVisible(false)]
  class DtmGuid
  {
    /// <summary>
    /// This three-part version is the one passed into DeviceTypeInfo by DtmConsts.GetDTMInfo; the
    /// four-part one adds a build number.
    /// </summary>
    public const string CDEVDTM_VERSION = "1.2.2";	// Version as M.N.R only!
    public const string CDEV_VERSION = "1.2.2.1";	// Version as M.N.R.B!

    // HOST -> DTM

    public const string CCLASSID = "BD965221-8771-49CD-9897-F969D9AEB508";
    public const string CPROGID = "PFVDM2000IPDtm";

    // CONFIGURATION

    public const int CFUNCID_CONFIGURATION = 100;
    public const string CGUI_PROGID_CONFIGURATION = "PFVDM2000IPDtm.ConfigurationControl";
    public const string CGUI_CLASSID_CONFIGURATION = "51F7B3B5-24A7-4C73-8560-01600857F6ED";

    // MEASUREMENT

    public const int CFUNCID_MEASUREMENT = 120;
    public const string CGUI_PROGID_MEASUREMENT = "PFVDM2000IPDtm.MeasurementControl";
    public const string CGUI_CLASSID_MEASUREMENT = "312E8617-9427-4812-9BCF-4589A8A0D484";

    // TREND 

    public const int CFUNCID_TREND = 130;
    public const string CGUI_PROGID_TREND = "PFVDM2000IPDtm.TrendControl";
    public const string CGUI_CLASSID_TREND = "BFD84019-2733-4DFB-B094-779476473F25";

    // DIAGNOSIS

    public const int CFUNCID_DIAGNOSIS = 140;
    public const string CGUI_PROGID_DIAGNOSIS = "PFVDM2000IPDtm.DiagnosisControl";
    public const string CGUI_CLASSID_DIAGNOSIS = "7C07F17E-2C9C-49F3-BEC4-03B6E729A61D";

    // SERVICE

    public const int CFUNCID_SERVICE = 150;
    public const string CGUI_PROGID_SERVICE = "PFVDM2000IPDtm.ServiceControl";
    public const string CGUI_CLASSID_SERVICE = "9D7FD7C0-985D-4150-9708-3D21CDD8CF42";

    // HELP

    public const int CFUNCID_HELP = 190; // must be the same as in configuration

    // EXPORT

    public const int CFUNCID_EXPORT = 200;

    // ABOUT

    public const int CFUNCID_ABOUT = 300; // must be the same as in configuration
    public const string CGUI_PROGID_ABOUT = "PFVDM2000IPDtm.AboutControl";
    public const string CGUI_CLASSID_ABOUT = "150C7DA9-4ED5-47D3-AC17-A4EA4E560B8F";

  }
}
