/*
 * Builds a name-keyed catalogue of devices. DeviceDescriptor holds a device's name, part number
 * and file paths, read from a DEVICE element's attributes or passed in directly, with relative
 * file names resolved against a data directory. DeviceDescriptorList either loads DEVICELIST.XML
 * from a directory into a Hashtable keyed by device name, creating each entry through the
 * overridable NewDeviceDescriptor, or takes ready descriptors. After disposal its queries return
 * null or zero.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections;
using System.Xml;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.General;

namespace SELBERO.DTM.DeviceDescription
{
    /// <summary>
    /// Summary description for DeviceDescriptor.
    /// </summary>
    [ComVisible(false)]
    public class DeviceDescriptor : BaseClass
    {
        /// <summary>
        /// Used as the key by DeviceDescriptorList; an empty name makes LoadDeviceList skip the
        /// entry.
        /// </summary>
        private string m_DeviceName = "";
        /// <summary>
        /// Each attribute is optional, and a missing one leaves its field "". Picture, icon,
        /// default and range files are joined with Path.Combine only when non-empty, so an empty
        /// attribute stays "" instead of becoming datapath, and a rooted value is kept as is.
        /// Example: datapath "C:\Devs\" and DevicePicture "pump.bmp" give "C:\Devs\pump.bmp".
        /// </summary>
        public DeviceDescriptor(CWTracer tracer, System.Xml.XmlElement deviceelement, string datapath) : base(tracer)
        {
            if (deviceelement.HasAttribute("Name"))
            {
                m_DeviceName = deviceelement.GetAttribute("Name");
            }
            if (deviceelement.HasAttribute("DevicePartnumber"))
            {
                m_DevicePartnumber = deviceelement.GetAttribute("DevicePartnumber");
            }
            if (deviceelement.HasAttribute("DevicePicture"))
            {
                m_DevicePicture =  deviceelement.GetAttribute("DevicePicture");
                if (m_DevicePicture != "")
                {
                	m_DevicePicture = System.IO.Path.Combine(datapath, m_DevicePicture);
                }
            }
            if (deviceelement.HasAttribute("DeviceIcon"))
            {
                m_DeviceIcon =   deviceelement.GetAttribute("DeviceIcon");
                if (m_DeviceIcon != "")
                {
                	m_DeviceIcon = System.IO.Path.Combine(datapath, m_DeviceIcon);
                }
            }
            if (deviceelement.HasAttribute("DefValues"))
            {
                m_DefFilename    =    deviceelement.GetAttribute("DefValues");
                if (m_DefFilename != "")
                {
                	m_DefFilename = System.IO.Path.Combine(datapath, m_DefFilename);
                }
            }
            if (deviceelement.HasAttribute("RangeValues"))
            {
                m_RangeFilename    =    deviceelement.GetAttribute("RangeValues");
                if (m_RangeFilename != "")
                {
                	m_RangeFilename = System.IO.Path.Combine(datapath, m_RangeFilename);
                }
            }
            // Help file paths use plain concatenation, so datapath must already end with a
            // separator. LoadDeviceList adds a backslash to any non-empty directory before passing
            // it here.
            if (deviceelement.HasAttribute("HelpFile"))
            {
                m_HelpFilename = deviceelement.GetAttribute("HelpFile");
                if (m_HelpFilename != "")
                {
                    m_HelpFilename = datapath + m_HelpFilename;
                }
            }
            if (deviceelement.HasAttribute("DefaultHelpFile"))
            {
                m_DefHelpFilename = deviceelement.GetAttribute("DefaultHelpFile");
                if (m_DefHelpFilename != "")
                {
                    m_DefHelpFilename = datapath + m_DefHelpFilename;
                }
            }
        }

        /// <summary>
        /// Name-only descriptor; every other property stays "".
        /// </summary>
        internal DeviceDescriptor(CWTracer tracer, string devicename) : base(tracer)
        {
            m_DeviceName = devicename;
        }

        /// <summary>
        /// Picture, icon, default and range files follow the same path rules as the XML
        /// constructor, while the part number and both help files stay "". Pass "" for a missing
        /// file: only "" skips Path.Combine, which rejects null.
        /// </summary>
        public DeviceDescriptor(CWTracer tracer, string datapath, string devicename, string devicepicturefile, string deviceiconfile, string rangefile, string defvaluesfile) : base(tracer)
        {
            m_DeviceName      =  devicename;
            m_DevicePicture =   devicepicturefile;
         	if (m_DevicePicture != "")
         	{
             	m_DevicePicture  =  System.IO.Path.Combine(datapath, m_DevicePicture);
         	}
            m_DeviceIcon =          deviceiconfile;
         	if (m_DeviceIcon != "")
         	{
             	m_DeviceIcon  =  System.IO.Path.Combine(datapath, m_DeviceIcon);
         	}
            m_DefFilename    =    defvaluesfile;
         	if (m_DefFilename != "")
         	{
             	m_DefFilename  =  System.IO.Path.Combine(datapath, m_DefFilename);
         	}
            m_RangeFilename  =   rangefile;
         	if (m_RangeFilename != "")
         	{
             	m_RangeFilename  =  System.IO.Path.Combine(datapath, m_RangeFilename);
         	}
        }
        /// <summary>
        /// Holds only strings, so there is nothing to release and the result is always true.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            return true;
        }

        public string DeviceName
        {
            get
            {
                return m_DeviceName;
            }
        }

        private string m_DevicePartnumber = "";
        public string DevicePartnumber
        {
            get
            {
                return m_DevicePartnumber;
            }
        }

        private string m_DevicePicture = "";
        public string DevicePicture
        {
            get
            {
                return m_DevicePicture;
            }
        }

        private string m_DeviceIcon = "";
        public string DeviceIcon
        {
            get
            {
                return m_DeviceIcon;
            }
        }

        private string m_DefFilename = "";
        public string DefFilename
        {
            get
            {
                return m_DefFilename;
            }
        }

        private string m_RangeFilename = "";
        public string RangeFilename
        {
            get
            {
                return m_RangeFilename;
            }
        }

        /// <summary>
        /// Filled only by the XML constructor, from HelpFile; the other constructors leave it "".
        /// </summary>
        private string m_HelpFilename = "";
        public string HelpFilename
        {
            get
            {
                return m_HelpFilename;
            }
        }

        /// <summary>
        /// Filled only from the DefaultHelpFile attribute, so it is "" for descriptors built
        /// without XML.
        /// </summary>
        private string m_DefHelpFilename = "";
        public string DefHelpFilename
        {
            get
            {
                return m_DefHelpFilename;
            }
        }
    }

    [ComVisible(false)]
    public class DeviceDescriptorList : BaseClass
    {
        /// <summary>
        /// Looked for in the directory given to the loading constructor.
        /// </summary>
        private const string CDEVICELISTFILE = "DEVICELIST.XML";

        /// <summary>
        /// Maps device name to DeviceDescriptor. It is set to null once Dispose succeeds, and the
        /// queries check IsDisposed before using it.
        /// </summary>
        private Hashtable m_DeviceList;

        /// <summary>
        /// A missing or unloadable file gives an empty list, not an exception.
        /// </summary>
        public DeviceDescriptorList(CWTracer tracer, string devicelistdir) : base(tracer)
        {
            LoadDeviceList(devicelistdir);
        }

        /// <summary>
        /// Unlike loading from XML, duplicates are not skipped here. Hashtable.Add throws
        /// ArgumentException on a repeated name, and a null element throws when its name is read.
        /// No arguments, or a null array, give an empty list.
        /// </summary>
        public DeviceDescriptorList(CWTracer tracer, params DeviceDescriptor[] devdescs) : base(tracer)
        {
            m_DeviceList = new Hashtable();
            if (devdescs != null)
            {
                foreach (DeviceDescriptor d in devdescs)
                {
                    m_DeviceList.Add(d.DeviceName, d);
                }
            }
        }

        /// <summary>
        /// With disposing true the table is cleared first; if that throws, the error is swallowed,
        /// false is returned and the table is kept. In every other case the reference is dropped.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            bool result = false;
            if (disposing)
            {
                try
                {
                    m_DeviceList.Clear();
                    result = true;
                }
                catch
                {
                }
            }
            else
            {
                result = true;
            }
            if (result)
            {
                m_DeviceList = null;
            }
            return result;
        }

        /// <summary>
        /// Order follows Hashtable enumeration, which is neither sorted nor insertion order. After
        /// disposal it returns null, not an empty array.
        /// </summary>
        public string[] GetDeviceNameList()
        {
            string[] arr = null;
            if (!IsDisposed)
            {
                int i = 0;
                arr = new string[m_DeviceList.Count];
                foreach (string s in m_DeviceList.Keys)
                {
                    arr[i++] = s;
                }
            }
            return arr;
        }

        /// <summary>
        /// Returns null for an unknown name or after disposal. Matching is case-sensitive, and a
        /// null name makes Contains throw.
        /// </summary>
        public DeviceDescriptor GetDescriptionByName(string devicename)
        {
            DeviceDescriptor retdesc = null;
            if (!IsDisposed && m_DeviceList.Contains(devicename))
            {
                retdesc = m_DeviceList[devicename] as DeviceDescriptor;
            }
            return retdesc;
        }

        /// <summary>
        /// Returns 0 after disposal, the same as for an empty list.
        /// </summary>
        internal int Count
        {
            get
            {
                if (!IsDisposed)
                {
                    return m_DeviceList.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// A backslash is added to a non-empty directory, so "C:\Devs" and "C:\Devs\" both read
        /// "C:\Devs\DEVICELIST.XML". An empty directory looks for the file relative to the current
        /// directory.
        /// </summary>
        private void LoadDeviceList(string devicelistdir)
        {
            string filename = "";
            m_DeviceList = new Hashtable();
            if ((devicelistdir.Length > 0) && (!devicelistdir.EndsWith("\\")))
            {
                devicelistdir = devicelistdir + "\\";
            }
            filename = devicelistdir + CDEVICELISTFILE;
            if (System.IO.File.Exists(filename))
            {
                System.Xml.XmlDocument DevListXML = new System.Xml.XmlDocument();
                System.Xml.XmlElement DeviceElement = null;
                DeviceDescriptor descriptor = null;
                // load file
                try
                {
                    DevListXML.Load(filename);
                }
                catch (Exception e)
                {
                    // A load failure is traced and leaves the table empty.
                    DevListXML = null;
                    Tracer.Exception(TRACE_MODULE.TM_BASE, e);
                }
                // if the file was loaded correctly
                if (DevListXML != null)
                {
                    // "//DEVICES" finds the first DEVICES element anywhere in the document; only
                    // its direct children are examined.
                    DeviceElement = (System.Xml.XmlElement)DevListXML.DocumentElement.SelectSingleNode("//DEVICES");
                    if (DeviceElement != null)
                    {
                        // retrieve all device information
                        foreach (System.Xml.XmlNode node in DeviceElement.ChildNodes)
                        {
                            System.Xml.XmlElement element = node as System.Xml.XmlElement;
                            // Comments, text and elements other than DEVICE are skipped, and the
                            // name test is case-sensitive.
                            if ((element != null) && (element.Name == "DEVICE"))
                            {
                                descriptor = NewDeviceDescriptor(element, devicelistdir);
                                // Nameless entries are dropped, and for a repeated name the first
                                // entry wins.
                                if ((descriptor.DeviceName != "") && (!m_DeviceList.ContainsKey(descriptor.DeviceName)))
                                {
                                    m_DeviceList.Add(descriptor.DeviceName, descriptor);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Override to create a derived descriptor. The result must not be null, because its
        /// DeviceName is read right away. The list directory, with its trailing backslash, serves
        /// as the data path for the descriptor's files.
        /// </summary>
        protected virtual DeviceDescriptor NewDeviceDescriptor(System.Xml.XmlElement element, string devicelistdir)
        {
            return new DeviceDescriptor(Tracer, element, devicelistdir);
        }
    }
}
