using System;
using System.Collections.Generic;
using System.Diagnostics;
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

namespace SELBERO.PF.VDM2000.Online.Tests
{
    /// <summary>
    /// The scanner stand-in (bin/Scanner.exe) on loopback: HTTP 127.0.0.1:80, SSDP 127.0.0.1:1900.
    /// Waits while another run still holds the ports.
    /// </summary>
    internal sealed class ScannerStandIn : IDisposable
    {
        private readonly Process m_Process;

        private ScannerStandIn(Process process) { m_Process = process; }

        public static ScannerStandIn Start(string options = "")
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(ScannerStandIn).Assembly.Location), "Scanner.exe");
            for (int attempt = 0; attempt < 120; attempt++)
            {
                Process p = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + exe + "\" --http 127.0.0.1:80 --ssdp 127.0.0.1:1900 " + options) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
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

        /// <summary>The reply of a get_parameter on the stand-in, straight over HTTP, on one line.</summary>
        public string Get(string list) { return Http("get_parameter?list=" + list); }

        /// <summary>Sets parameters on the stand-in straight over HTTP (name=value&amp;...), as the device keeps them.</summary>
        public void Set(string values) { Assert.Contains("\"error_code\":0", Http("set_parameter?" + values)); }

        private static string Http(string command)
        {
            using (WebClient web = new WebClient())
                return web.DownloadString("http://127.0.0.1/cmd/" + command).Replace("\r\n", "");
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

        /// <summary>Connects the device DTM (the frame's connect) and waits until it is connected.</summary>
        public void Connect()
        {
            Assert.True(Device.Connect());
            Assert.True(Gui.Until(() => Device.Online), string.Join("\n", Device.Messages.Concat(Comm.Messages)));
        }

        /// <summary>The frame's upload or download command, waiting for its end; no transfer errors are reported.</summary>
        public void Transfer(bool download)
        {
            int count = Device.Messages.Count;
            Assert.True(download ? Device.Download() : Device.Upload());
            string finished = (download ? "Download" : "Upload") + " finished";
            Assert.True(Gui.Until(() => Device.Messages.Skip(count).Contains(finished)), string.Join("\n", Device.Messages));
            Assert.DoesNotContain(Device.Messages.Skip(count), m => m.StartsWith("Errors during"));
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

        /// <summary>Picks the entry of a list that starts with text, as a user does.</summary>
        public static void Choose(Control parent, string name, string text)
        {
            ComboBox box = Find<ComboBox>(parent, name);
            box.SelectedIndex = box.Items.Cast<object>().ToList().FindIndex(i => i.ToString().StartsWith(text));
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
            Pump();
        }

        public static string Text(Control parent, string name) { return Find<Control>(parent, name).Text; }

        /// <summary>Answers the next modal dialog (e.g. a file dialog) while the call runs: types the file name and accepts.</summary>
        public static void WithDialog(string fileName, Action call)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.Modal && f.AcceptButton != null)
                    {
                        timer.Stop();
                        foreach (ComboBox name in All(f).OfType<ComboBox>().Where(c => c.DropDownStyle == ComboBoxStyle.DropDown))
                            name.Text = fileName;
                        f.AcceptButton.PerformClick();
                    }
                }
            };
            timer.Start();
            try
            {
                call();
            }
            finally
            {
                timer.Dispose();
            }
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                    yield return child;
            }
        }
    }
}
