using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Jigfdt.Fdt100;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SELBERO.PF.VDM2000IP.Tests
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

        public void Dispose()
        {
            if (!m_Process.HasExited) m_Process.Kill();
            m_Process.WaitForExit();
        }
    }

    /// <summary>What a channel answers to a device DTM, in order.</summary>
    internal sealed class ChannelAnswers : IFdtCommunicationEvents
    {
        private readonly BlockingCollection<string> m_Answers = new BlockingCollection<string>();

        public string Next()
        {
            string answer;
            Assert.True(m_Answers.TryTake(out answer, 20000), "no answer from the channel");
            return answer;
        }

        public void OnConnectResponse(string invokeId, string response) { m_Answers.Add(response); }
        public void OnDisconnectResponse(string invokeId, string response) { m_Answers.Add(response); }
        public void OnTransactionResponse(string invokeId, string response) { m_Answers.Add(response); }
        public void OnAbort(string communicationReference) { m_Answers.Add("abort " + communicationReference); }
    }

    internal static class Gui
    {
        /// <summary>Shows a control of the DTM in a window, as the frame does.</summary>
        public static Form Show(Control control)
        {
            Form form = new Form { Width = 900, Height = 600 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            Control[] found = parent.Controls.Find(name, true);
            Assert.True(found.Length > 0, name + " not found");
            return (T)found[0];
        }

        public static IEnumerable<string> Texts(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c.Text;
                foreach (string t in Texts(c)) yield return t;
            }
        }

        /// <summary>Types a text into a box and leaves it, as a user does.</summary>
        public static void Type(Control parent, string name, string text)
        {
            TextBox box = Find<TextBox>(parent, name);
            box.Focus();
            box.Text = text;
            parent.SelectNextControl(box, true, true, true, true);
            Application.DoEvents();
        }

        /// <summary>Runs the window's messages until the condition holds.</summary>
        public static bool Until(Func<bool> condition, int timeoutMs = 15000)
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
    }
}
