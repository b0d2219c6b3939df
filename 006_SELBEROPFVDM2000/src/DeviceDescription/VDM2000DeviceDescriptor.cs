/*
 * Holds the description of one device read from an XML element. The base DeviceDescriptor takes
 * the tracer, element and data path. This subclass then reads extra attributes for output count,
 * protocol access settings, device id, family list, protocol name and zoom limits. Every attribute
 * is optional, and a missing one leaves the field's initial value in place. All values are set in
 * the constructor and only read afterwards.
 */
namespace SELBERO.PF.VDM2000.DeviceDescription
{
    using SELBERO.DTM.DeviceDescription;
    using SELBERO.DTM.General;
    using CWGenericBase;
    using System;
    using System.Runtime.InteropServices;
    using System.Xml;

    [ComVisible(false)]
    public class VDM2000DeviceDescriptor : DeviceDescriptor
    {
        /// <summary>
        /// Stays null unless a non-empty DeviceFamily attribute is present.
        /// </summary>
        private string[] m_DeviceFamily;
        private string m_DeviceId = "";
        private string m_ProtocolName = "";
        /// <summary>
        /// The zoom defaults of 10, 50000 and 1000 apply when the element lacks the matching
        /// attribute. Values from the XML are taken as given, without checking that min, default
        /// and max are in order.
        /// </summary>
        private int m_MinZoomLevel = 10;
        private int m_MaxZoomLevel = 50000;
        private int m_DefaultZoomLevel = 1000;
        public readonly string CommMode = "";
        public readonly string CommPasswordMode = "";
        public readonly int Outputs = 0;

        public VDM2000DeviceDescriptor(CWTracer tracer, XmlElement deviceelement, string datapath) : base(tracer, deviceelement, datapath)
        {
            if (deviceelement.HasAttribute("Outputs"))
            {
                // The count is clamped to the range 0 through 4, so an attribute of 7 gives 4 and
                // -1 gives 0.
                this.Outputs = ToolFunctions.ToInt(deviceelement.GetAttribute("Outputs"));
                if (this.Outputs < 0)
                {
                    this.Outputs = 0;
                }
                else if (4 < this.Outputs)
                {
                    this.Outputs = 4;
                }
            }
            if (deviceelement.HasAttribute("ProtocolAccessPath"))
            {
                // These readonly fields can be assigned only in the constructor, and they keep an
                // empty string when the attribute is absent.
                this.CommMode = deviceelement.GetAttribute("ProtocolAccessPath");
            }
            if (deviceelement.HasAttribute("ProtocolAccessAuthentication"))
            {
                this.CommPasswordMode = deviceelement.GetAttribute("ProtocolAccessAuthentication");
            }
            if (deviceelement.HasAttribute("DeviceId"))
            {
                this.m_DeviceId = deviceelement.GetAttribute("DeviceId");
            }
            if (deviceelement.HasAttribute("DeviceFamily"))
            {
                string attribute = deviceelement.GetAttribute("DeviceFamily");
                if (!string.IsNullOrEmpty(attribute))
                {
                    // Splitting on semicolons turns A;B into two entries. Empty parts between
                    // repeated separators are kept, because Split is called without options, so
                    // A;;B gives three entries.
                    char[] separator = new char[] { ';' };
                    this.m_DeviceFamily = attribute.Split(separator);
                }
            }
            if (deviceelement.HasAttribute("ProtocolName"))
            {
                this.m_ProtocolName = deviceelement.GetAttribute("ProtocolName");
            }
            if (deviceelement.HasAttribute("MinZoomLevel"))
            {
                this.m_MinZoomLevel = ToolFunctions.ToInt(deviceelement.GetAttribute("MinZoomLevel"));
            }
            if (deviceelement.HasAttribute("MaxZoomLevel"))
            {
                this.m_MaxZoomLevel = ToolFunctions.ToInt(deviceelement.GetAttribute("MaxZoomLevel"));
            }
            if (deviceelement.HasAttribute("DefaultZoomLevel"))
            {
                this.m_DefaultZoomLevel = ToolFunctions.ToInt(deviceelement.GetAttribute("DefaultZoomLevel"));
            }
        }

        public string[] DeviceFamily
        {
            get
            {
                // The field's array is returned directly, so callers share the same array with
                // this descriptor.
                return this.m_DeviceFamily;
            }
        }

        public string ProtocolName
        {
            get
            {
                return this.m_ProtocolName;
            }
        }

        public string DeviceId
        {
            get
            {
                return this.m_DeviceId;
            }
        }

        public int MinZoomLevel
        {
            get
            {
                return this.m_MinZoomLevel;
            }
        }

        public int MaxZoomLevel
        {
            get
            {
                return this.m_MaxZoomLevel;
            }
        }

        public int DefaultZoomLevel
        {
            get
            {
                return this.m_DefaultZoomLevel;
            }
        }
    }
}
