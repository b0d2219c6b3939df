/*
 * Supplies the base DeviceDescriptorList with a factory that creates VDM2000DeviceDescriptor
 * objects, passing on the list's own tracer.
 */
namespace SELBERO.PF.VDM2000.DeviceDescription
{
    using SELBERO.DTM.DeviceDescription;
    using CWGenericBase;
    using System.Runtime.InteropServices;
    using System.Xml;

    [ComVisible(false)]
    public class VDM2000DeviceDescriptorList : DeviceDescriptorList
    {
        public VDM2000DeviceDescriptorList(CWTracer tracer, string devicelistdir) : base(tracer, devicelistdir)
        {
        }

        protected override DeviceDescriptor NewDeviceDescriptor(XmlElement element, string devicelistdir)
        {
            // The element and directory are handed through unchanged; the directory becomes the
            // new descriptor's data path.
            return new VDM2000DeviceDescriptor(base.Tracer, element, devicelistdir);
        }
    }
}
