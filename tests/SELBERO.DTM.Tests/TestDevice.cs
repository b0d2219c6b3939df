using System;
using System.IO;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DeviceDescription;
using SELBERO.DTM.Dtm;
using SELBERO.DTM.Printing;

namespace SELBERO.DTM.Tests
{
    /// <summary>
    /// A small device on the 002 base classes, as a device DTM builds one: a business object with a
    /// few variables and a print menu, joined to a DTM.
    /// </summary>
    internal enum Var { MenuParameter = 1, VarPort, VarHidden }

    internal class TestBo : BaseBo
    {
        public TestBo(string datapath) : base(datapath) { }

        protected override DeviceDescriptorList GetDeviceDescriptorList()
        {
            return new DeviceDescriptorList(Tracer, new DeviceDescriptor(Tracer, DataPath, "TestDevice", "", "", "", ""));
        }

        protected override string GetVariableName(int var)
        {
            return ((Var)var).ToString();
        }

        protected override void OnInitializeDataset(DeviceDescriptor devdesc)
        {
            AddObjectInt((int)Var.VarPort, 80, "", PERSISTENT.PERSISTENT, true, null, true);
            AddObjectInt((int)Var.VarHidden, 1, "", PERSISTENT.NOT_PERSISTENT, false, null, false);

            PrintRootMenu root = new PrintRootMenu(Tracer, Var.MenuParameter.ToString());
            root.AddSubNode(new PrintVariable(Tracer, Var.VarPort.ToString(), "", false, null));
            root.AddSubNode(new PrintVariable(Tracer, Var.VarHidden.ToString(), "", false, null));
            AddPrintMenu(root);
        }
    }

    internal class TestDtm : DeviceDTM
    {
        public TestDtm(BaseBo bo)
        {
            InitializeComponents(new CWBaseComm(), bo);
        }

        /// <summary>
        /// A new DTM instance for the device, its data folder a fresh one.
        /// </summary>
        public static TestDtm Create()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dtmtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            TestDtm dtm = new TestDtm(new TestBo(dir));
            dtm.InitNew("TestDevice");
            return dtm;
        }

        public TestBo Bo { get { return (TestBo)BOModule; } }
    }
}
