// Stand-in for the VDM2000 scanner: the parameter set the device starts from and keeps in memory.
// Names, value words and formats are the ones the project's commands send and parse
// (004/006 Cmds/VDM2000IPCmd*.cs, 007 VDM2000IPConnectValidator, 008 HTTPCommunication).

using System;
using System.Collections.Generic;
using System.Globalization;

namespace Scanner
{
    /// <summary>
    /// How a value is checked when written and how it is written into a reply.
    /// </summary>
    enum ParameterKind
    {
        Text,       // quoted string, written as sent (percent-decoded)
        Int,        // unquoted integer
        Double,     // unquoted number, invariant culture
        Enum,       // quoted word out of Allowed
        IPv4,       // quoted dotted quad
        Logo        // quoted standard base64 of 756 bytes; accepted as base64url without padding too
    }

    /// <summary>
    /// One device parameter: name, kind, whether set_parameter may change it, its start value.
    /// </summary>
    class Parameter
    {
        public readonly string Name;
        public readonly ParameterKind Kind;
        public readonly bool Writable;
        public readonly string Default;
        public readonly string[] Allowed;
        public readonly int Min;
        public readonly int Max;
        public string Value;

        public Parameter(string name, ParameterKind kind, bool writable, string defvalue, string[] allowed = null, int min = int.MinValue, int max = int.MaxValue)
        {
            Name = name;
            Kind = kind;
            Writable = writable;
            Default = defvalue;
            Allowed = allowed;
            Min = min;
            Max = max;
            Value = defvalue;
        }

        /// <summary>
        /// Checks a written value and gives it in the form the device keeps; null when invalid.
        /// </summary>
        public string Normalize(string value)
        {
            switch (Kind)
            {
                case ParameterKind.Enum:
                    return Array.IndexOf(Allowed, value) >= 0 ? value : null;
                case ParameterKind.Int:
                    int i;
                    if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) || i < Min || i > Max) return null;
                    if (Allowed != null && Array.IndexOf(Allowed, i.ToString(CultureInfo.InvariantCulture)) < 0) return null;
                    return i.ToString(CultureInfo.InvariantCulture);
                case ParameterKind.IPv4:
                    string[] parts = value.Split('.');
                    if (parts.Length != 4) return null;
                    foreach (string p in parts)
                    {
                        int b;
                        if (p.Length == 0 || p.Length > 3 || !int.TryParse(p, NumberStyles.None, CultureInfo.InvariantCulture, out b) || b > 255) return null;
                    }
                    return value;
                case ParameterKind.Logo:
                    // The DTM sends base64url without padding (VDM2000IPBaseCmd.EncodeBase64url) and
                    // reads standard base64 back (VDM2000IPCmdHMIDisplaySetup.GetBitmap).
                    string b64 = value.Replace('-', '+').Replace('_', '/');
                    while (b64.Length % 4 != 0) b64 += "=";
                    try
                    {
                        byte[] data = Convert.FromBase64String(b64);
                        return data.Length == 756 ? Convert.ToBase64String(data) : null;
                    }
                    catch (FormatException)
                    {
                        return null;
                    }
                case ParameterKind.Text:
                    return value;
            }
            return null;
        }
    }

    /// <summary>
    /// The parameter table. get_parameter/set_parameter/list_parameters use the "param" group,
    /// get_iq_parameter the "iq" group.
    /// </summary>
    static class ParameterTable
    {
        /// <summary>
        /// Scan resolutions the device DTM offers (006 DtmBo, VarScanResolution ids); a device of
        /// family "3" (HD) offers 8400 and below.
        /// </summary>
        public static readonly string[] SamplesPerScan = { "25200", "16800", "12600", "10080", "8400", "7200", "6300", "5600", "5040", "4200", "3600", "2800", "2400", "2100", "1800", "1680", "1440", "1200", "900", "800", "720", "600", "480", "450", "400", "360", "240", "180", "144", "120", "90", "72" };

        /// <summary>
        /// The default static logo: the 252x24 picture the device DTM itself starts from (004 DtmBo VarDisplayBitmap).
        /// </summary>
        private const string CDEFAULT_LOGO = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4IAz4IAz4IAz4IAz4IAz4IAz4IAz4P8z4P8z4P8z4PEg4PEg4PEgYPEgYPEgYPEgIPEgIPMyIPMzIPMzIPMzIPMzIPMzIPMzIPMzIPAzIPAzIPAzIPhzIPhzIPzzIP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4IAz4IAz4IAz4IAz4IAz4IAz4IAz4P8z4P8z4P8z4PEg4PEg4PEgYPEgYPEgYPEgIPEgIPMyIPMzIPMzIPMzIPMzIPMzIPMzIPMzIPAzIPAzIPAzIPhzIPhzIPzzIP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4IAz4IAz4IAz4IAz4IAz4IAz4IAz4P8z4P8z4P8z4PEg4PEg4PEgYPEgYPEgYPEgIPEgIPMyIPMzIPMzIPMzIPMzIPMzIPMzIPMzIPAzIPAzIPAzIPhzIPhzIPzzIP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA";

        private static readonly string[] COFFON = { "off", "on" };
        private static readonly string[] CIQMODES = { "disabled", "input_high_z", "output_push_pull", "output_p_switching", "output_n_switching" };

        /// <summary>
        /// Builds the start values. product and device_family come from the command line so a
        /// device the DTM does not accept can be simulated; ipaddress is the address the stand-in
        /// listens on.
        /// </summary>
        public static List<Parameter> CreateParams(string product, string family, string ipaddress)
        {
            string[] samples = SamplesPerScan;
            if (family == "3")
            {
                samples = Array.FindAll(SamplesPerScan, s => int.Parse(s) <= 8400);
            }
            return new List<Parameter>
            {
                // identity (SensorInfo, connect validator)
                new Parameter("vendor",                  ParameterKind.Text,   false, "Dordevel+Quadalio"),
                new Parameter("product",                 ParameterKind.Text,   false, product),
                new Parameter("part",                    ParameterKind.Text,   false, "100001"),
                new Parameter("serial",                  ParameterKind.Text,   false, "20160121000001"),
                new Parameter("revision_fw",             ParameterKind.Text,   false, "1.2.0"),
                new Parameter("revision_hw",             ParameterKind.Text,   false, "1.0"),
                new Parameter("revision_deap",           ParameterKind.Text,   false, "1.0"),
                new Parameter("device_family",           ParameterKind.Int,    false, family),
                new Parameter("emitter_type",            ParameterKind.Int,    false, "0"),
                new Parameter("mac_address",             ParameterKind.Text,   false, "020000000001"),
                // Ethernet setup: the stored settings, and the ones in use (EthernetSetup / EthernetSetupCurrent).
                // ip_mode_current is given as 0/1/2: SensorInfo knows manual/dhcp/autoip, EthernetSetupCurrent
                // static/dhcp/autoip, both know the digits.
                new Parameter("ip_mode",                 ParameterKind.Enum,   true,  "static", new[] { "static", "dhcp", "autoip" }),
                new Parameter("ip_address",              ParameterKind.IPv4,   true,  ipaddress),
                new Parameter("subnet_mask",             ParameterKind.IPv4,   true,  "255.0.0.0"),
                new Parameter("gateway",                 ParameterKind.IPv4,   true,  "0.0.0.0"),
                new Parameter("ip_mode_current",         ParameterKind.Int,    false, "0"),
                new Parameter("ip_address_current",      ParameterKind.IPv4,   false, ipaddress),
                new Parameter("subnet_mask_current",     ParameterKind.IPv4,   false, "255.0.0.0"),
                new Parameter("gateway_current",         ParameterKind.IPv4,   false, "0.0.0.0"),
                // measurement (MeasurementSetup, SensorScanFrequency); scan_frequency_measured is computed
                new Parameter("samples_per_scan",        ParameterKind.Int,    true,  "3600", samples),
                new Parameter("scan_frequency",          ParameterKind.Int,    true,  "20", null, 10, 50),
                new Parameter("scan_direction",          ParameterKind.Enum,   true,  "ccw", new[] { "cw", "ccw" }),
                new Parameter("scan_frequency_measured", ParameterKind.Double, false, "0"),
                // HMI (HMIDisplaySetup)
                new Parameter("hmi_display_mode",        ParameterKind.Enum,   true,  "off", new[] { "off", "static_logo", "bargraph_distance", "bargraph_echo", "bargraph_reflector", "rings_iq_status", "rings_field_status", "application_bitmap", "application_text", "static_text" }),
                new Parameter("hmi_language",            ParameterKind.Enum,   true,  "english", new[] { "english", "german" }),
                new Parameter("hmi_button_lock",         ParameterKind.Enum,   true,  "off", COFFON),
                new Parameter("hmi_parameter_lock",      ParameterKind.Enum,   true,  "off", COFFON),
                new Parameter("hmi_static_text_1",       ParameterKind.Text,   true,  "Dordevel+Quadalio"),
                new Parameter("hmi_static_text_2",       ParameterKind.Text,   true,  "R2000"),
                new Parameter("hmi_static_logo",         ParameterKind.Logo,   true,  CDEFAULT_LOGO),
                // tag (Tag), locator (LocatorIndication)
                new Parameter("user_tag",                ParameterKind.Text,   true,  ""),
                new Parameter("user_notes",              ParameterKind.Text,   true,  ""),
                new Parameter("locator_indication",      ParameterKind.Enum,   true,  "off", COFFON),
            };
        }

        /// <summary>
        /// The IQ port modes, read with get_iq_parameter (004 VDM2000IPCmdIq); no command of the
        /// project writes them.
        /// </summary>
        public static List<Parameter> CreateIq()
        {
            return new List<Parameter>
            {
                new Parameter("iq1_mode", ParameterKind.Enum, false, "output_push_pull", CIQMODES),
                new Parameter("iq2_mode", ParameterKind.Enum, false, "output_push_pull", CIQMODES),
                new Parameter("iq3_mode", ParameterKind.Enum, false, "input_high_z", CIQMODES),
                new Parameter("iq4_mode", ParameterKind.Enum, false, "disabled", CIQMODES),
            };
        }
    }
}
