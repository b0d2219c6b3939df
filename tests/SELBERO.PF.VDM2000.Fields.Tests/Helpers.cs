using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Frame;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SELBERO.PF.VDM2000.Fields.Tests
{
    /// <summary>
    /// The scanner stand-in (bin/Scanner.exe) on loopback: HTTP 127.0.0.1:80, SSDP 127.0.0.1:1900.
    /// Waits while another run still holds the ports.
    /// </summary>
    internal sealed class ScannerStandIn : IDisposable
    {
        private readonly Process m_Process;

        private ScannerStandIn(Process process) { m_Process = process; }

        public static ScannerStandIn Start()
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(ScannerStandIn).Assembly.Location), "Scanner.exe");
            for (int attempt = 0; attempt < 120; attempt++)
            {
                Process p = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + exe + "\" --http 127.0.0.1:80 --ssdp 127.0.0.1:1900") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
                ManualResetEvent listening = new ManualResetEvent(false);
                // the stand-in prints this line once it listens on both ports
                p.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("scanner stand-in:")) listening.Set(); };
                p.ErrorDataReceived += (s, e) => { };
                p.Start();
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                while (!listening.WaitOne(100) && !p.HasExited) { }
                if (listening.WaitOne(0))
                    return new ScannerStandIn(p);
                p.WaitForExit();
                Thread.Sleep(1000);
            }
            throw new InvalidOperationException("the scanner stand-in could not take 127.0.0.1:80");
        }

        /// <summary>The reply of a get_app_data on the stand-in, straight over HTTP.</summary>
        public string AppData(string list)
        {
            using (WebClient web = new WebClient())
                return web.DownloadString("http://127.0.0.1/cmd/get_app_data?list=" + list);
        }

        public void Dispose()
        {
            if (!m_Process.HasExited) m_Process.Kill();
            m_Process.WaitForExit();
        }
    }

    /// <summary>
    /// The communication DTM pointed at 127.0.0.1 and the device DTM joined to its channel, as the frame
    /// stand-in starts and joins them.
    /// </summary>
    internal sealed class Joined : IDisposable
    {
        public readonly DtmHost Comm;
        public readonly DtmHost Device;

        public Joined()
        {
            Comm = new DtmHost(FrameWindow.CommProgId, "Comm");
            Assert.True(Comm.Load("<FDT><DtmPersistentData deviceType=\"R2000 IP Comm\"><Variable name=\"VarAddressMode\" value=\"0\"/>"
                + "<Variable name=\"VarIPAddress1\" value=\"127\"/><Variable name=\"VarIPAddress2\" value=\"0\"/>"
                + "<Variable name=\"VarIPAddress3\" value=\"0\"/><Variable name=\"VarIPAddress4\" value=\"1\"/></DtmPersistentData></FDT>"));
            Device = new DtmHost(FrameWindow.DeviceProgId, "Comm.1");
            Assert.True(Device.InitNew("R2000"));
            Assert.True(Device.JoinTo(Comm, FrameWindow.ChannelPath));
        }

        /// <summary>Connects the device DTM and waits until it is connected and its connect variables are read.</summary>
        public void Connect()
        {
            Assert.True(Device.Connect());
            Assert.True(Gui.Until(() => Device.Online), string.Join("\n", Device.Messages));
        }

        public bool Said(string text)
        {
            lock (Device.Messages) return Device.Messages.Any(m => m.Contains(text));
        }

        public void Dispose()
        {
            Device.Disconnect();
            Device.Release();
            Comm.Release();
        }
    }

    internal static class Gui
    {
        /// <summary>Shows a control of the DTM in a window, as the frame does.</summary>
        public static Form Show(Control control)
        {
            Form form = new Form { Width = 1000, Height = 700 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Pump();
            return form;
        }

        public static void Pump()
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Runs the window's messages until the condition holds.</summary>
        public static bool Until(Func<bool> condition, int timeoutMs = 20000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            Control[] found = parent.Controls.Find(name, true);
            Assert.True(found.Length > 0, name + " not found");
            return (T)found[0];
        }

        /// <summary>Clicks the configuration tree entry with this title and gives the page it shows.</summary>
        public static Control OpenPage(Control parent, string title)
        {
            C1FlexGrid tree = Find<C1FlexGrid>(parent, "treeData");
            tree.Select(Enumerable.Range(0, tree.Rows.Count).First(r => tree[r, "TITLE"] + "" == title), 0);
            Pump();
            return Find<Panel>(parent, "pnlMain").Controls.Cast<Control>().Single(c => c.Visible);
        }

        /// <summary>Types a text into a box and leaves it, as a user does.</summary>
        public static void Type(Control parent, string name, string text)
        {
            TextBox box = Find<TextBox>(parent, name);
            box.Focus();
            box.Text = text;
            parent.SelectNextControl(box, true, true, true, true);
            Pump();
        }

        /// <summary>Raises a protected input handler of a control (OnClick, OnKeyDown, OnMouseDown, ...).</summary>
        public static void Raise(Control control, string handler, EventArgs e)
        {
            control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
            Pump();
        }

        /// <summary>Picks an entry of a combo box, as a user does.</summary>
        public static void Choose(ComboBox box, int index)
        {
            box.SelectedIndex = index;
            Raise(box, "OnSelectionChangeCommitted", EventArgs.Empty);
        }

        /// <summary>The frame's Apply: the values entered in the GUI are written.</summary>
        public static void Apply(Form form)
        {
            Assert.True(((Jigfdt.Fdt100.IDtmActiveXControl)form.Controls[0]).ApplyChanges());
            Pump();
        }

        public static void Click(Control control, PointF at)
        {
            Point p = Point.Round(at);
            Raise(control, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
            Raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            Raise(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }

        public static void Drag(Control control, PointF from, PointF to)
        {
            Point p = Point.Round(from), q = Point.Round(to);
            Raise(control, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
            Raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            Raise(control, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, q.X, q.Y, 0));
            Raise(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, q.X, q.Y, 0));
        }
    }
}
