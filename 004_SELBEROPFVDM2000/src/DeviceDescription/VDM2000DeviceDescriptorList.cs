/*
 * Adapts the shared device descriptor list so that every descriptor it creates from XML is a
 * VDM2000DeviceDescriptor.
 */
using CWGenericBase;
using SELBERO.DTM.DeviceDescription;
using System.Xml;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.DeviceDescription
{	
	[ComVisible(false)]
	public class VDM2000DeviceDescriptorList: DeviceDescriptorList
	{
		public VDM2000DeviceDescriptorList(CWTracer tracer, string devicelistdir) : base(tracer, devicelistdir)
		{

		}
		
		/// <summary>
		/// Factory override called with each element; it passes the list's Tracer and the directory
		/// to the VDM2000 descriptor.
		/// </summary>
		protected override DeviceDescriptor NewDeviceDescriptor(XmlElement element, string devicelistdir)
		{
		  return new VDM2000DeviceDescriptor(Tracer, element, devicelistdir);
		}
	}
}
