/*
 * Builds one VDM2000 device description from an XML element, after the base DeviceDescriptor has
 * handled the shared arguments. Each optional attribute overrides a field only when it is present.
 * Outputs is clamped to 0 through 4, and DeviceFamily is split on semicolons. The values are then
 * exposed through read-only fields and getter properties.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using CWGenericBase;
using SELBERO.DTM.General;
using SELBERO.DTM.DeviceDescription;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.DeviceDescription
{
	[ComVisible(false)]
	public class VDM2000DeviceDescriptor: DeviceDescriptor
	{
		/// <summary>
		/// Stays null when the DeviceFamily attribute is missing or empty.
		/// </summary>
		private string[] m_DeviceFamily;
		private string m_DeviceId = "";
		private string m_ProtocolName = "";

		/// <summary>
		/// Zoom defaults of 10, 50000 and 1000 apply when the attribute is missing. Given values
		/// are stored as parsed, with no clamping against each other.
		/// </summary>
		private int m_MinZoomLevel = 10;
		private int m_MaxZoomLevel = 50000;
		private int m_DefaultZoomLevel = 1000;
        /// <summary>
        /// Readonly, so it can only be set in the constructor; it stays 0 when the attribute is
        /// missing.
        /// </summary>
        public readonly int Outputs;

		public readonly string CommMode = "";
		public readonly string CommPasswordMode = "";
		
		public VDM2000DeviceDescriptor(CWTracer tracer, XmlElement deviceelement, string datapath) : base (
			                                                                                              tracer,
			                                                                                              deviceelement,
			                                                                                              datapath)
		{
            // The parsed count is clamped to 0 through 4: "7" becomes 4 and "-1" becomes 0.
            if(deviceelement.HasAttribute("Outputs"))
            {
                this.Outputs = ToolFunctions.ToInt(deviceelement.GetAttribute("Outputs"));
                if(this.Outputs < 0)
                {
                    this.Outputs = 0;

                }
                else if(this.Outputs > 4)
                {
                    this.Outputs = 4;
                }
            }

			if (deviceelement.HasAttribute("ProtocolAccessPath"))
			{
				CommMode = deviceelement.GetAttribute("ProtocolAccessPath");
			}


			if (deviceelement.HasAttribute("ProtocolAccessAuthentication"))
			{
				CommPasswordMode = deviceelement.GetAttribute("ProtocolAccessAuthentication");
			}

			if (deviceelement.HasAttribute("DeviceId"))
			{
				m_DeviceId = deviceelement.GetAttribute("DeviceId");
			}

			if (deviceelement.HasAttribute("DeviceFamily"))
			{
				string strFamily = deviceelement.GetAttribute("DeviceFamily");
				if (!String.IsNullOrEmpty(strFamily))
				{
					// "a;b" gives two entries; an empty segment such as in "a;;b" is kept as an
					// empty string.
					m_DeviceFamily = strFamily.Split(';');
				}
			}

			if (deviceelement.HasAttribute("ProtocolName"))
			{
				m_ProtocolName = deviceelement.GetAttribute("ProtocolName");
			}
			
			if (deviceelement.HasAttribute("MinZoomLevel"))
			{
				m_MinZoomLevel = ToolFunctions.ToInt(deviceelement.GetAttribute("MinZoomLevel"));
			}
			
			if (deviceelement.HasAttribute("MaxZoomLevel"))
			{
				m_MaxZoomLevel = ToolFunctions.ToInt(deviceelement.GetAttribute("MaxZoomLevel"));
			}
			
			if (deviceelement.HasAttribute("DefaultZoomLevel"))
			{
				m_DefaultZoomLevel = ToolFunctions.ToInt(deviceelement.GetAttribute("DefaultZoomLevel"));
			}
			
			
		}

		public string[] DeviceFamily
		{
			get { return m_DeviceFamily; }
		}
		
		public string ProtocolName
		{
			get { return m_ProtocolName; }
		}
		
		public string DeviceId
		{
			get { return m_DeviceId; }
		}
		
		public int MinZoomLevel
		{
			get { return m_MinZoomLevel; }
		}
		
		public int MaxZoomLevel
		{
			get { return m_MaxZoomLevel; }
		}
		
		public int DefaultZoomLevel
		{
			get { return m_DefaultZoomLevel; }
		}
		
	}
}
