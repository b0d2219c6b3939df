// Stand-in for the FDT frame (host program): the program's start and its window. The window lists the
// DTMs with their functions; a function with a user interface opens its control in the window, the other
// functions are invoked. A project (the DTMs, how they are joined, their persistent data) is saved and
// loaded as one XML file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Frame
{
    public class FrameWindow : Form
    {
        public const string CommProgId = "PFVDM2000Dtm.DtmMain";
        public const string DeviceProgId = "PFVDM2000IPDtm.DtmMain";
        public const string ChannelPath = "IPCHANNEL";

        private readonly List<DtmHost> m_Hosts = new List<DtmHost>();
        private readonly Dictionary<DtmHost, DtmHost> m_Parents = new Dictionary<DtmHost, DtmHost>();
        private readonly TreeView m_Tree = new TreeView { Dock = DockStyle.Left, Width = 260, HideSelection = false };
        private readonly Panel m_View = new Panel { Dock = DockStyle.Fill };
        private readonly ListBox m_Log = new ListBox { Dock = DockStyle.Bottom, Height = 90 };
        private readonly FlowLayoutPanel m_ControlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft, Visible = false };
        private Control m_Control;

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            FrameWindow window = new FrameWindow();
            if (args.Length > 0)
                window.LoadProject(args[0]);
            else
                window.NewProject();
            Application.Run(window);
        }

        public FrameWindow()
        {
            Text = "FDT frame";
            Size = new Size(1100, 700);
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Save project...", null, (s, e) => AskFile(new SaveFileDialog(), SaveProject));
            file.DropDownItems.Add("&Load project...", null, (s, e) => AskFile(new OpenFileDialog(), LoadProject));
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            menu.Items.Add(file);
            ContextMenuStrip dtmMenu = new ContextMenuStrip();
            dtmMenu.Items.Add("&Tag...", null, (s, e) => EditTag(Selected));
            dtmMenu.Items.Add("&Parameters", null, (s, e) => ShowText("Parameters", Selected.Parameters));
            dtmMenu.Items.Add("&Information", null, (s, e) => ShowText("Information", Selected.Information));
            dtmMenu.Items.Add(new ToolStripSeparator());
            dtmMenu.Items.Add("&Connect", null, (s, e) => Command(Selected, "Connect", h => h.Connect()));
            dtmMenu.Items.Add("D&isconnect", null, (s, e) => Command(Selected, "Disconnect", h => h.Disconnect()));
            dtmMenu.Items.Add("&Upload", null, (s, e) => Command(Selected, "Upload", h => h.Upload()));
            dtmMenu.Items.Add("&Download", null, (s, e) => Command(Selected, "Download", h => h.Download()));
            ContextMenuStrip functionMenu = new ContextMenuStrip();
            functionMenu.Items.Add("&Documentation", null, (s, e) => ShowText("Documentation", Selected.Documentation(((DtmFunction)m_Tree.SelectedNode.Tag).Id)));
            m_Tree.NodeMouseClick += (s, e) =>
            {
                m_Tree.SelectedNode = e.Node;
                if (e.Button == MouseButtons.Right)
                    (e.Node.Tag is DtmFunction ? functionMenu : dtmMenu).Show(m_Tree, e.Location);
            };
            m_Tree.NodeMouseDoubleClick += (s, e) => RunFunction(e.Node);
            m_Tree.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && m_Tree.SelectedNode != null) RunFunction(m_Tree.SelectedNode); };
            Button cancel = new Button { Text = "Cancel", AutoSize = true };
            cancel.Click += (s, e) => ((Jigfdt.Fdt100.IDtmActiveXControl)m_Control).CancelChanges();
            Button apply = new Button { Text = "Apply", AutoSize = true };
            apply.Click += (s, e) => ((Jigfdt.Fdt100.IDtmActiveXControl)m_Control).ApplyChanges();
            m_ControlButtons.Controls.Add(cancel);
            m_ControlButtons.Controls.Add(apply);
            m_View.Controls.Add(m_ControlButtons);
            Controls.Add(m_View);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(m_Tree);
            Controls.Add(m_Log);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        private DtmHost Selected
        {
            get
            {
                TreeNode node = m_Tree.SelectedNode;
                return node == null ? null : (DtmHost)(node.Tag is DtmHost ? node.Tag : node.Parent.Tag);
            }
        }

        #region project: the DTMs and how they are joined

        /// <summary>A new project: the communication DTM and, where it is beside the frame, the device DTM joined to its channel.</summary>
        public void NewProject()
        {
            Clear();
            DtmHost comm = Add(new DtmHost(CommProgId, "Comm"), null, null);
            if (DtmHost.FindProgId(DeviceProgId) != null)
                Add(new DtmHost(DeviceProgId, "Comm.1"), comm, null);
            FillTree();
        }

        /// <summary>Starts a DTM new (data null) or from its saved data and joins it to its parent's channel; a DTM that does not start is left out.</summary>
        private DtmHost Add(DtmHost host, DtmHost parent, string data)
        {
            if (!(data == null ? host.InitNew(null) : host.Load(data)))
            {
                m_Log.Items.Add(host.ProgId + " could not be started");
                host.Release();
                return null;
            }
            m_Hosts.Add(host);
            if (parent != null)
            {
                m_Parents[host] = parent;
                host.JoinTo(parent, ChannelPath);
            }
            host.Message += (h, text) => { if (IsHandleCreated) BeginInvoke(new Action(() => m_Log.Items.Add(h.SystemTag + ": " + text.Replace("\n", " ")))); };
            host.ParameterChanged += h => { if (IsHandleCreated) BeginInvoke(new Action(() => { TreeNode node = FindNode(h); if (node != null) node.Text = h.SystemTag + " - " + h.Tag; })); };
            return host;
        }

        private void Clear()
        {
            CloseControl();
            foreach (DtmHost host in m_Hosts)
                host.Release();
            m_Hosts.Clear();
            m_Parents.Clear();
        }

        public void SaveProject(string path)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("FrameProject"));
            foreach (DtmHost host in m_Hosts)
            {
                XmlElement e = (XmlElement)root.AppendChild(doc.CreateElement("Dtm"));
                e.SetAttribute("progId", host.ProgId);
                e.SetAttribute("systemTag", host.SystemTag);
                if (m_Parents.ContainsKey(host))
                    e.SetAttribute("parent", m_Parents[host].SystemTag);
                e.InnerText = host.Save();
            }
            doc.Save(path);
        }

        public void LoadProject(string path)
        {
            Clear();
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            Dictionary<string, DtmHost> byTag = new Dictionary<string, DtmHost>();
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Dtm"))
            {
                string parent = e.GetAttribute("parent");
                DtmHost host = Add(new DtmHost(e.GetAttribute("progId"), e.GetAttribute("systemTag")), parent == "" ? null : byTag[parent], e.InnerText);
                if (host != null)
                    byTag[host.SystemTag] = host;
            }
            FillTree();
        }

        #endregion

        #region window

        private void FillTree()
        {
            m_Tree.Nodes.Clear();
            foreach (DtmHost host in m_Hosts)
            {
                TreeNodeCollection parent = m_Parents.ContainsKey(host) ? FindNode(m_Parents[host]).Nodes : m_Tree.Nodes;
                TreeNode node = parent.Add(host.SystemTag + " - " + host.Tag);
                node.Tag = host;
                foreach (DtmFunction function in host.Functions())
                    node.Nodes.Add(new TreeNode(function.Id + " " + function.Name + (function.ProgId != "" ? " ..." : "")) { Tag = function });
            }
            m_Tree.ExpandAll();
        }

        private TreeNode FindNode(DtmHost host)
        {
            foreach (TreeNode node in m_Tree.Nodes)
            {
                if (node.Tag == host)
                    return node;
                foreach (TreeNode child in node.Nodes)
                    if (child.Tag == host)
                        return child;
            }
            return null;
        }

        /// <summary>Opens the control of a function with user interface in the window; invokes any other function.</summary>
        private void RunFunction(TreeNode node)
        {
            DtmFunction function = node.Tag as DtmFunction;
            if (function == null)
                return;
            DtmHost host = (DtmHost)node.Parent.Tag;
            if (function.ProgId == "")
            {
                host.Invoke(function.Id);
                return;
            }
            CloseControl();
            m_Control = host.OpenControl(function.Id);
            m_Control.Dock = DockStyle.Fill;
            m_View.Controls.Add(m_Control);
            m_Control.BringToFront();
            m_ControlButtons.Visible = true;
        }

        private void CloseControl()
        {
            if (m_Control == null)
                return;
            ((Jigfdt.Fdt100.IDtmActiveXControl)m_Control).PrepareToRelease();
            m_View.Controls.Remove(m_Control);
            m_Control.Dispose();
            m_Control = null;
            m_ControlButtons.Visible = false;
        }

        /// <summary>A frame command on a DTM (connect, disconnect, upload, download); a refused one is logged.</summary>
        private void Command(DtmHost host, string name, Func<DtmHost, bool> command)
        {
            bool accepted = false;
            try { accepted = command(host); }
            catch (InvalidCastException) { }
            if (!accepted)
                m_Log.Items.Add(host.SystemTag + ": " + name + " refused");
        }

        private void EditTag(DtmHost host)
        {
            TextBox text = new TextBox { Text = host.Tag, Dock = DockStyle.Top };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Form dialog = new Form { Text = "Tag", Size = new Size(300, 110), AcceptButton = ok, CancelButton = cancel };
            dialog.Controls.AddRange(new Control[] { text, buttons });
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                host.Tag = text.Text;
                FillTree();
            }
        }

        private void ShowText(string title, string text)
        {
            Form dialog = new Form { Text = title, Size = new Size(700, 500) };
            dialog.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = text.Replace("\n", "\r\n") });
            dialog.Show(this);
        }

        private void AskFile(FileDialog dialog, Action<string> action)
        {
            dialog.Filter = "Frame project (*.xml)|*.xml";
            if (dialog.ShowDialog(this) == DialogResult.OK)
                action(dialog.FileName);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Clear();
            base.OnFormClosed(e);
        }

        #endregion
    }
}
