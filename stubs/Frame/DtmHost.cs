// Stand-in for the FDT frame (host program): one DTM instance as the frame holds it. The frame is the
// DTM's container (IFdtContainer + IDtmEvents) and makes the FDT calls a frame makes; there is no COM,
// so DTMs and their controls are found by their [ProgId] in the assemblies beside the frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Jigfdt.Fdt100;

namespace Frame
{
    /// <summary>A function of a DTM as its GetFunctions document lists it.</summary>
    public class DtmFunction
    {
        public int Id;
        public string Name;
        /// <summary>ProgId of the control the function opens; "" for a function without user interface.</summary>
        public string ProgId;
    }

    public class DtmHost : IFdtContainer, IDtmEvents
    {
        private static Dictionary<string, Type> s_ProgIds;
        private static int s_InvokeId = 0;

        public readonly string ProgId;
        public readonly string SystemTag;
        public readonly object Dtm;
        /// <summary>Error messages and function results the DTM reported, in order.</summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>Raised (on the DTM's thread) for each entry added to Messages.</summary>
        public event Action<DtmHost, string> Message;
        /// <summary>Raised when the DTM reports a change of its parameters (e.g. its tag).</summary>
        public event Action<DtmHost> ParameterChanged;

        public DtmHost(string progId, string systemTag)
        {
            ProgId = progId;
            SystemTag = systemTag;
            Dtm = CreateByProgId(progId);
            IDtm2 dtm2 = Dtm as IDtm2;
            if (dtm2 != null)
                dtm2.Environment2(systemTag, this, "Frame");
            else
                Fdt.Environment(systemTag, this);
            Fdt.SetLanguage(System.Globalization.CultureInfo.CurrentUICulture.LCID);
        }

        public IDtm Fdt { get { return (IDtm)Dtm; } }

        /// <summary>Creates the class that carries this [ProgId] in an assembly beside the frame.</summary>
        public static object CreateByProgId(string progId)
        {
            Type type = FindProgId(progId);
            if (type == null)
                throw new ArgumentException("No class with ProgId " + progId + " beside the frame");
            return Activator.CreateInstance(type);
        }

        public static Type FindProgId(string progId)
        {
            lock (typeof(DtmHost))
            {
                if (s_ProgIds == null)
                {
                    s_ProgIds = new Dictionary<string, Type>();
                    foreach (string file in Directory.GetFiles(Path.GetDirectoryName(typeof(DtmHost).Assembly.Location), "*.dll"))
                    {
                        Type[] types;
                        try { types = Assembly.LoadFrom(file).GetTypes(); }
                        catch (ReflectionTypeLoadException e) { types = e.Types; }
                        catch (Exception) { continue; }
                        foreach (Type t in types)
                        {
                            ProgIdAttribute attr = t == null ? null : (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute), false);
                            if (attr != null && !s_ProgIds.ContainsKey(attr.Value))
                                s_ProgIds.Add(attr.Value, t);
                        }
                    }
                }
                Type type;
                return s_ProgIds.TryGetValue(progId, out type) ? type : null;
            }
        }

        /// <summary>The FDT function call document of a function id.</summary>
        public static string FunctionCall(int functionId)
        {
            return "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\"><FunctionCall functionId=\"" + functionId + "\"/></FDT>";
        }

        private static XmlDocument Parse(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        #region FDT calls of the frame

        public string Information { get { return ((IDtmInformation)Dtm).GetInformation(""); } }

        /// <summary>The device types the DTM's information names.</summary>
        public List<string> DeviceTypes()
        {
            List<string> names = new List<string>();
            foreach (XmlElement e in Parse(Information).SelectNodes("//*[local-name()='DtmDeviceType']"))
                names.Add(e.GetAttribute("name", "x-schema:FDTDataTypesSchema.xml"));
            return names;
        }

        /// <summary>A new instance for a device type; null takes the DTM's first device type by name.</summary>
        public bool InitNew(string deviceType)
        {
            if (deviceType == null)
            {
                List<string> types = DeviceTypes();
                types.Sort(string.CompareOrdinal);
                deviceType = types.Count > 0 ? types[0] : "";
            }
            return Fdt.InitNew(deviceType);
        }

        public List<DtmFunction> Functions()
        {
            List<DtmFunction> functions = new List<DtmFunction>();
            foreach (XmlElement call in Parse(Fdt.GetFunctions("")).SelectNodes("//*[local-name()='FunctionCall']"))
            {
                int id = Convert.ToInt32(call.GetAttribute("functionId"));
                XmlElement function = (XmlElement)call.ParentNode;
                IDtmActiveXInformation ax = Dtm as IDtmActiveXInformation;
                functions.Add(new DtmFunction
                {
                    Id = id,
                    Name = function.GetAttribute("name", "x-schema:FDTDataTypesSchema.xml"),
                    ProgId = ax == null ? "" : ax.GetActiveXProgId(FunctionCall(id))
                });
            }
            return functions;
        }

        /// <summary>Starts a function without user interface; its end comes as OnInvokedFunctionFinished.</summary>
        public bool Invoke(int functionId)
        {
            return Fdt.InvokeFunctionRequest(NextInvokeId(), FunctionCall(functionId));
        }

        /// <summary>Creates the control of a function by its ProgId and initialises it with the DTM.</summary>
        public Control OpenControl(int functionId)
        {
            string progId = ((IDtmActiveXInformation)Dtm).GetActiveXProgId(FunctionCall(functionId));
            Control control = (Control)CreateByProgId(progId);
            ((IDtmActiveXControl)control).Init(Fdt, FunctionCall(functionId));
            return control;
        }

        public string Documentation(int functionId)
        {
            return ((IDtmDocumentation)Dtm).GetDocumentation(FunctionCall(functionId));
        }

        public string Parameters { get { return ((IDtmParameter)Dtm).GetParameters(""); } }

        /// <summary>The DTM's tag: read from its parameters, written back into them with SetParameters.</summary>
        public string Tag
        {
            get
            {
                XmlElement device = Parse(Parameters).SelectSingleNode("//*[local-name()='DtmDevice']") as XmlElement;
                return device == null ? "" : device.GetAttribute("tag", "x-schema:FDTDataTypesSchema.xml");
            }
            set
            {
                XmlDocument doc = Parse(Parameters);
                ((XmlElement)doc.SelectSingleNode("//*[local-name()='DtmDevice']")).SetAttribute("tag", "x-schema:FDTDataTypesSchema.xml", value);
                ((IDtmParameter)Dtm).SetParameters("", doc.OuterXml);
            }
        }

        public string Save() { return ((IPersistXML)Dtm).Save(); }
        public bool Load(string data) { return ((IPersistXML)Dtm).Load(data); }

        /// <summary>Joins this (device) DTM to a channel of a communication DTM.</summary>
        public bool JoinTo(DtmHost comm, string channelPath)
        {
            foreach (IFdtChannel channel in ((IDtmChannel)comm.Dtm).GetChannels())
            {
                if (channel.GetChannelPath() == channelPath)
                    return Fdt.SetCommunication((IFdtCommunication)channel);
            }
            return false;
        }

        /// <summary>True while the DTM reports itself connected to its device (OnOnlineStateChanged).</summary>
        public bool Online { get; private set; }

        /// <summary>Connects the (device) DTM through its channel; the result comes as OnOnlineStateChanged.</summary>
        public bool Connect() { return ((IDtmOnlineConnection)Dtm).ConnectRequest(NextInvokeId()); }
        public bool Disconnect() { return ((IDtmOnlineConnection)Dtm).DisconnectRequest(NextInvokeId()); }
        /// <summary>Reads the parameters from the device; the end comes as OnUploadFinished.</summary>
        public bool Upload() { return ((IDtmOnlineParameter)Dtm).UploadRequest(NextInvokeId(), ""); }
        /// <summary>Writes the parameters to the device; the end comes as OnDownloadFinished.</summary>
        public bool Download() { return ((IDtmOnlineParameter)Dtm).DownloadRequest(NextInvokeId(), ""); }

        private static string NextInvokeId() { return "invoke" + System.Threading.Interlocked.Increment(ref s_InvokeId); }

        public void Release() { Fdt.PrepareToRelease(); }

        #endregion

        #region IDtmEvents (the DTM reports to its frame)

        private bool Add(string text)
        {
            lock (Messages) Messages.Add(text);
            Action<DtmHost, string> handler = Message;
            if (handler != null) handler(this, text);
            return true;
        }

        public bool OnErrorMessage(string systemTag, string errorMessage) { return Add(errorMessage); }
        public bool OnInvokedFunctionFinished(string systemTag, string invokeId, bool result) { return Add("Function " + invokeId + (result ? " finished" : " failed")); }
        public bool OnParameterChanged(string systemTag, string parameter)
        {
            Action<DtmHost> handler = ParameterChanged;
            if (handler != null) handler(this);
            return true;
        }
        public bool OnUploadFinished(string systemTag, string invokeId, bool result) { return Add("Upload " + (result ? "finished" : "failed")); }
        public bool OnDownloadFinished(string systemTag, string invokeId, bool result) { return Add("Download " + (result ? "finished" : "failed")); }
        public bool OnOnlineStateChanged(string systemTag, bool onlineState) { Online = onlineState; return Add(onlineState ? "Connected" : "Disconnected"); }

        #endregion
    }
}
