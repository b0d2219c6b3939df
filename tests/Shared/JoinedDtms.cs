using System;
using System.Collections.Generic;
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

// Compiled into each test project that runs the DTMs as the frame stand-in creates and joins them
// (<Compile Include="../Shared/JoinedDtms.cs" />). In the global namespace, so that every test
// namespace sees these types without a using.

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scanner stand-in (bin/Scanner.exe) on loopback: HTTP 127.0.0.1:80, SSDP 127.0.0.1:1900; keeps the lines it prints.
/// Waits while another run still holds the ports.
/// </summary>
internal sealed class ScannerStandIn : IDisposable
{
    private readonly Process m_Process;
    private readonly List<string> m_Log;

    private ScannerStandIn(Process process, List<string> log) { m_Process = process; m_Log = log; }

    public static ScannerStandIn Start(string options = "")
    {
        // Under Mono, the service point for 127.0.0.1:80 now and then keeps a connection counted after
        // its request has ended; with the default limit of two, every later request of the run would wait.
        ServicePointManager.FindServicePoint(new Uri("http://127.0.0.1/")).ConnectionLimit = 100;
        string exe = Path.Combine(Path.GetDirectoryName(typeof(ScannerStandIn).Assembly.Location), "Scanner.exe");
        for (int attempt = 0; attempt < 120; attempt++)
        {
            List<string> log = new List<string>();
            Process p = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + exe + "\" --http 127.0.0.1:80 --ssdp 127.0.0.1:1900 " + options) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
            ManualResetEvent listening = new ManualResetEvent(false);
            // the stand-in prints this line once it listens on both ports
            p.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) return;
                lock (log) log.Add(e.Data);
                if (e.Data.StartsWith("scanner stand-in:")) listening.Set();
            };
            p.ErrorDataReceived += (s, e) => { };
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            while (!listening.WaitOne(100) && !p.HasExited) { }
            if (listening.WaitOne(0))
                return new ScannerStandIn(p, log);
            p.WaitForExit();
            Thread.Sleep(1000);
        }
        throw new InvalidOperationException("the scanner stand-in could not take 127.0.0.1:80");
    }

    /// <summary>The reply of a get_parameter on the stand-in, straight over HTTP, on one line.</summary>
    public string Get(string list) { return Http("get_parameter?list=" + list); }

    /// <summary>Sets parameters on the stand-in straight over HTTP (name=value&amp;...), as the device keeps them.</summary>
    public void Set(string values) { Assert.Contains("\"error_code\":0", Http("set_parameter?" + values)); }

    /// <summary>The reply of a get_app_data on the stand-in, straight over HTTP, on one line.</summary>
    public string AppData(string list) { return Http("get_app_data?list=" + list); }

    /// <summary>The HTTP requests the scanner got whose path contains the text.</summary>
    public int Requests(string text)
    {
        lock (m_Log) return m_Log.Count(l => l.StartsWith("http: GET") && l.Contains(text));
    }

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

/// <summary>The persistent data of a DTM as a saved project holds it.</summary>
internal static class Project
{
    /// <summary>The data of a DTM of this device type holding these variable values (name, value, name, value, ...).</summary>
    public static string Data(string deviceType, params string[] nameValues)
    {
        string data = "<FDT><DtmPersistentData deviceType=\"" + deviceType + "\">";
        for (int i = 0; i < nameValues.Length; i += 2)
            data += "<Variable name=\"" + nameValues[i] + "\" value=\"" + nameValues[i + 1] + "\"/>";
        return data + "</DtmPersistentData></FDT>";
    }

    /// <summary>The communication DTM pointed at the scanner 127.0.0.1 (manual IP).</summary>
    public static readonly string CommAtLoopback = Data("R2000 IP Comm", "VarAddressMode", "0",
        "VarIPAddress1", "127", "VarIPAddress2", "0", "VarIPAddress3", "0", "VarIPAddress4", "1");
}

/// <summary>DTMs created one by one as the frame stand-in creates them, all released at the end.</summary>
internal sealed class Hosts : IDisposable
{
    private readonly List<DtmHost> m_Hosts = new List<DtmHost>();

    /// <summary>A DTM started new for the device type, or loaded from a project's data.</summary>
    public DtmHost Start(string progId, string deviceType, string persistentData = null)
    {
        DtmHost host = new DtmHost(progId, (progId == FrameWindow.CommProgId ? "Comm" : "Device") + m_Hosts.Count);
        m_Hosts.Add(host);
        Assert.True(persistentData == null ? host.InitNew(deviceType) : host.Load(persistentData));
        return host;
    }

    public void Dispose()
    {
        foreach (DtmHost host in m_Hosts)
            host.Release();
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

    /// <summary>The device DTM starts new, or from the project data given.</summary>
    public Joined(string devicePersistentData = null)
    {
        Comm = new DtmHost(FrameWindow.CommProgId, "Comm");
        Assert.True(Comm.Load(Project.CommAtLoopback));
        Device = new DtmHost(FrameWindow.DeviceProgId, "Comm.1");
        Assert.True(devicePersistentData == null ? Device.InitNew("R2000") : Device.Load(devicePersistentData));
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
        if (Device.Online)
        {
            Device.Disconnect();
            Gui.Until(() => !Device.Online);
        }
        Device.Release();
        Comm.Release();
    }
}

/// <summary>A user at the frame's window: shows DTM controls, clicks, types and waits while the window runs its messages.</summary>
internal static partial class Gui
{
    /// <summary>Shows a control of the DTM in a window, as the frame does.</summary>
    public static Form Show(Control control, int width = 1000, int height = 700)
    {
        Form form = new Form { Width = width, Height = height };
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

    public static string Text(Control parent, string name) { return Find<Control>(parent, name).Text; }

    public static IEnumerable<Control> All(Control parent)
    {
        foreach (Control c in parent.Controls)
        {
            yield return c;
            foreach (Control child in All(c))
                yield return child;
        }
    }

    /// <summary>
    /// The entries of the configuration tree, top to bottom, once their titles have arrived: the label module
    /// replaces the "#menu#" placeholders from a pool thread some time after the page shows.
    /// </summary>
    public static List<string> TreeEntries(Control parent)
    {
        C1FlexGrid tree = Find<C1FlexGrid>(parent, "treeData");
        Func<List<string>> titles = () => Enumerable.Range(0, tree.Rows.Count).Select(r => tree[r, "TITLE"] + "").ToList();
        Until(() => !titles().Any(t => t.StartsWith("#")));
        return titles();
    }

    /// <summary>Clicks a tree entry and gives the page it shows.</summary>
    public static Control OpenPage(Control parent, int row)
    {
        Find<C1FlexGrid>(parent, "treeData").Select(row, 0);
        Pump();
        return Find<Panel>(parent, "pnlMain").Controls.Cast<Control>().Single(c => c.Visible);
    }

    /// <summary>Clicks the (first) configuration tree entry with this title and gives the page it shows.</summary>
    public static Control OpenPage(Control parent, string title)
    {
        int row = TreeEntries(parent).IndexOf(title);
        Assert.True(row >= 0, title + " not in the tree");
        return OpenPage(parent, row);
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

    /// <summary>Picks the entry of a list that starts with text, as a user does.</summary>
    public static void Choose(Control parent, string name, string text)
    {
        ComboBox box = Find<ComboBox>(parent, name);
        Choose(box, box.Items.Cast<object>().ToList().FindIndex(i => i.ToString().StartsWith(text)));
    }

    /// <summary>Presses and releases a key on a control that has the focus.</summary>
    public static void Press(Control control, Keys key)
    {
        Raise(control, "OnKeyDown", new KeyEventArgs(key));
        Raise(control, "OnKeyUp", new KeyEventArgs(key));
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

    /// <summary>The frame's Apply: the values entered in the GUI are written.</summary>
    public static void Apply(Form form)
    {
        Assert.True(((Jigfdt.Fdt100.IDtmActiveXControl)form.Controls[0]).ApplyChanges());
        Pump();
    }

    /// <summary>Answers the next modal dialog (e.g. a file dialog) while the call runs: types the file name and accepts.</summary>
    public static T WithDialog<T>(string fileName, Func<T> call)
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
            return call();
        }
        finally
        {
            timer.Dispose();
        }
    }

    public static void WithDialog(string fileName, Action call)
    {
        WithDialog(fileName, () => { call(); return true; });
    }
}
