using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SELBERO.PF.VDM2000.Tests
{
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
        public static bool Until(Func<bool> condition, int timeoutMs = 10000)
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

        /// <summary>The entries of the configuration tree, top to bottom.</summary>
        public static List<string> TreeEntries(Control parent)
        {
            C1FlexGrid tree = Find<C1FlexGrid>(parent, "treeData");
            return Enumerable.Range(0, tree.Rows.Count).Select(r => tree[r, "TITLE"] + "").ToList();
        }

        /// <summary>Clicks a tree entry and gives the page it shows.</summary>
        public static Control OpenPage(Control parent, int row)
        {
            Find<C1FlexGrid>(parent, "treeData").Select(row, 0);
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

        /// <summary>Answers the next modal dialog (e.g. a save dialog) while the call runs: types the file name and accepts.</summary>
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
