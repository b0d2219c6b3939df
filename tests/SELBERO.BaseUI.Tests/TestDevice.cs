using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.GenericControl;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DeviceDescription;
using SELBERO.DTM.Dtm;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.PF.BaseUi.UI.Display;

namespace SELBERO.BaseUI.Tests
{
    /// <summary>
    /// A device DTM as the DTMs build one (business object, "SDKManager", label module) and a
    /// configuration container with one page of bound controls, as the DTMs' containers build it.
    /// </summary>
    internal enum Var { MenuTest = 1, VarName, VarMode, VarLevel }

    /// <summary>
    /// Business object that logs every GUI write, so tests can tell whether a control wrote through
    /// to the dataset.
    /// </summary>
    internal class UiBo : BaseBo
    {
        /// <summary>Every WriteGUIValue as "name=value".</summary>
        public readonly List<string> Writes = new List<string>();

        public UiBo(string datapath) : base(datapath) { }

        protected override DeviceDescriptorList GetDeviceDescriptorList()
        {
            // One descriptor named "TestDevice", the same name UiDtm passes to InitNew.
            return new DeviceDescriptorList(Tracer, new DeviceDescriptor(Tracer, DataPath, "TestDevice", "", "", "", ""));
        }

        protected override string GetVariableName(int var)
        {
            // Variable names are the enum member names, and the pages bind their controls by these
            // names.
            return ((Var)var).ToString();
        }

        protected override void OnInitializeDataset(DeviceDescriptor devdesc)
        {
            // These initial values are the ones ContainerTests expects before any edit: "R2000"
            // and 5.
            AddObjectInt((int)Var.VarName, "R2000", "", PERSISTENT.PERSISTENT, true, null, true);
            AddObjectInt((int)Var.VarMode, 1, "", PERSISTENT.PERSISTENT, true, null, true);
            AddObjectInt((int)Var.VarLevel, 5, "", PERSISTENT.PERSISTENT, true, null, true);
        }

        public override bool WriteGUIValue(DATASET enDataSet, int ObjectId, object Value)
        {
            // The write is logged before the base call, so it appears in the list even if the base
            // rejects it.
            Writes.Add((Var)ObjectId + "=" + Value);
            return base.WriteGUIValue(enDataSet, ObjectId, Value);
        }

        public CWGenericDataType this[Var var]
        {
            get { return GetObject(DATASET.DATASET_OFFLINE, (int)var); }
        }
    }

    internal class UiDtm : DeviceDTM
    {
        public UiDtm()
        {
            InitializeComponents(new CWBaseComm(), new UiBo(DtmDataPath));
            // The order follows how the DTMs build themselves: comm and business object first,
            // then "SDKManager" and the label module, and InitNew last.
            Components.AddComponent("SDKManager", new FSCustomManager());
            DTMStaticHelpers.LoadLabelModule(Components);
            InitNew("TestDevice");
        }

        /// <summary>
        /// BOModule is the UiBo handed to InitializeComponents, so this cast holds.
        /// </summary>
        public UiBo Bo { get { return (UiBo)BOModule; } }
    }

    internal class TestPage : ctrlBaseDisplayControl
    {
        public readonly BaseTextBox DeviceName = new BaseTextBox();
        public readonly BaseTextBox Level = new BaseTextBox();
        public readonly BaseComboBox Mode = new BaseComboBox();

        /// <summary>
        /// The page name "MenuTest" matches the tree item and the name that TestContainer passes to
        /// ShowDisplay.
        /// </summary>
        public TestPage() : base(Var.MenuTest.ToString(), true)
        {
            DeviceName.VariableName = Var.VarName.ToString();
            Level.VariableName = Var.VarLevel.ToString();
            Mode.VariableName = Var.VarMode.ToString();
            // DropDownList allows only listed entries, so Mode never takes free text.
            Mode.DropDownStyle = ComboBoxStyle.DropDownList;
            Mode.SetBounds(130, 50, 120, 20);
            DeviceName.SetBounds(130, 80, 120, 20);
            Level.SetBounds(130, 110, 120, 20);
            Controls.AddRange(new Control[] { Mode, DeviceName, Level });
        }
    }

    internal class TestContainer : ctrlBaseContainerWithTree
    {
        public TestPage Page;

        public TestContainer() : base("", true)
        {
        }

        public static TestContainer Open(UiDtm dtm)
        {
            TestContainer container = new TestContainer();
            // Function call 100 asks for the configuration GUI.
            container.Init(dtm, "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\"><FunctionCall functionId=\"100\"/></FDT>");
            return container;
        }

        protected override void OnInitialized()
        {
            // The tree item and the page are set up before the base initialization runs.
            AddTreeItem(Var.MenuTest.ToString());
            ShowDisplay(Var.MenuTest.ToString());
            base.OnInitialized();
        }

        public override bool ShowDisplay(string displayname)
        {
            // The page is built only once and later ShowDisplay calls reuse it. It is added to
            // pnlMain first, then its controls are bound to the component manager.
            if (Page == null)
            {
                Page = new TestPage();
                Page.Dock = DockStyle.Fill;
                Page.Name = displayname;
                pnlMain.Controls.Add(Page);
                ((IBaseVariableManager)Page).InitializeControl(ComponentManager, this);
            }
            return base.ShowDisplay(displayname);
        }
    }
}
