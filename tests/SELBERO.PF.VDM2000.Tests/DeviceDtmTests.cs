using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CWGenericBase;
using Frame;
using Microsoft.Win32;
using Xunit;

namespace SELBERO.PF.VDM2000.Tests
{
    /// <summary>
    /// The jobs of the device DTM (offline), each through DtmMain as the frame stand-in creates it.
    /// </summary>
    public class DeviceDtmTests : IDisposable
    {
        private const string CEXPORTKEY = @"SOFTWARE\EXAMPLE DEVICES\DTMS\PFVDM2000IPDtm";
        private static readonly string[] CTREE = { "Overview", "Ethernet setup", "Measurement setup", "Display HMI",
            "Detection field setup", "Overview", "Outline editor", "Evaluation",
            "IO setup", "Overview", "Electrical function", "Logical function",
            "Scan data view", "Service / diagnosis", "About" };

        private readonly Hosts m_Hosts = new Hosts();

        public void Dispose()
        {
            m_Hosts.Dispose();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CEXPORTKEY))
                key.DeleteValue("ExportFunction", false);
        }

        private DtmHost Device(string deviceType = "R2000", string persistentData = null)
        {
            return m_Hosts.Start(FrameWindow.DeviceProgId, deviceType, persistentData);
        }

        #region jobs

        [Fact]
        public void StartsWithItsDeviceTypesTagAndFunctions()
        {
            DtmHost device = Device();

            Assert.Equal(new[] { "R2000", "R2000 HD" }, device.DeviceTypes().OrderBy(n => n));
            Assert.Equal("R2000", device.Tag);
            List<DtmFunction> functions = device.Functions();
            Assert.Equal(new[] { 100, 300 }, functions.Select(f => f.Id));
            Assert.Equal("PFVDM2000IPDtm.ConfigurationControl", functions[0].ProgId);
            Assert.Equal("PFVDM2000IPDtm.AboutControl", functions[1].ProgId);
        }

        [Fact]
        public void ExportWithTheRegistrySwitchWritesTheParametersToAFile()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CEXPORTKEY))
                key.SetValue("ExportFunction", "YES");
            DtmHost device = Device();
            device.Tag = "Line 4";
            string file = Path.Combine(Path.GetTempPath(), "R2000export.csv");
            File.Delete(file);

            Assert.Contains(device.Functions(), f => f.Id == 200);
            Assert.True(Gui.WithDialog(file, () => device.Invoke(200)));

            string[] lines = File.ReadAllLines(file);
            Assert.Equal("#DEVICE#=R2000", lines[0]);
            Assert.Contains("VarTag=Line 4", lines);
            Assert.Contains("VarScanResolution=25200", lines);
        }

        [Fact]
        public void ConfigurationTreeListsThePagesAndEachOpensWithItsLabelsAndValues()
        {
            using (Form form = Gui.Show(Device().OpenControl(100)))
            {
                Assert.Equal(CTREE, Gui.TreeEntries(form));
                for (int row = 0; row < CTREE.Length; row++)
                {
                    Control headline = Gui.Find<Control>(Gui.OpenPage(form, row), "lblHeadline");
                    string expected = row == 5 || row == 6 || row == 7 ? "Detection field setup" : row == 9 || row == 10 || row == 11 ? "IO setup" : CTREE[row];
                    Assert.True(Gui.Until(() => headline.Text == expected), row + ": " + headline.Text);
                }
                // current values of some pages
                Assert.Equal("R2000", Gui.Find<Control>(Gui.OpenPage(form, 0), "txtTag").Text);
                Control ethernet = Gui.OpenPage(form, 1);
                Assert.Equal("Subnet mask", Gui.Find<Control>(ethernet, "lblC1").Text);
                Assert.True(Gui.Find<RadioButton>(ethernet, "rdIPMode0").Checked);
                Assert.Equal("25200 (0.014\u00b0)", Gui.Find<Control>(Gui.OpenPage(form, 2), "cmbScanResolution").Text);
                Assert.Equal("Example Sensors", Gui.Find<Control>(Gui.OpenPage(form, 3), "txtLine1").Text);
                Assert.Equal("-/-", Gui.Find<Control>(Gui.OpenPage(form, 13), "txtFirmwareVersion").Text);
            }
        }

        [Fact]
        public void DefaultButtonResetsTheValuesAndShowHeaderHidesTheHeader()
        {
            DtmHost device = Device();
            device.Tag = "Line 4";
            using (Form form = Gui.Show(device.OpenControl(100)))
            {
                Control tag = Gui.Find<Control>(Gui.OpenPage(form, 0), "txtTag");
                Assert.Equal("Line 4", tag.Text);

                PacDialog.Answer(CWBaseDefinitions.MSGBOXBTN.MSGBOXBTN_OK);
                Gui.Find<Button>(form, "btDefaultValues").PerformClick();
                Assert.True(Gui.Until(() => tag.Text == "R2000"), tag.Text);
                Assert.Equal("R2000", device.Tag);

                Control header = Gui.Find<Control>(form, "ctrlHeaderControl");
                bool shown = header.Visible;
                CheckBox showHeader = Gui.Find<CheckBox>(form, "chkShowHeader");
                showHeader.Checked = !showHeader.Checked;
                Assert.True(Gui.Until(() => header.Visible != shown));
            }
        }

        [Fact]
        public void AboutShowsTheDtmVersion()
        {
            using (Form form = Gui.Show(Device().OpenControl(300)))
            {
                Assert.True(Gui.Until(() => Gui.All(form).Any(c => c.Text == "1.2.2.1")));
            }
        }

        [Fact]
        public void DocumentationOfTheConfigurationHoldsTheMenusAndValues()
        {
            const string triangle = "polygon|4000;0|-2000;4000|-2000;-4000";
            DtmHost device = Device(null, Project.Data("R2000", "VarFieldName1", "Gate", "VarFieldData1", triangle, "VarFieldAlgorithm1", "2",
                "VarFieldObjectSize1", "25", "VarChannelIOMode2", "2", "VarChannelOutputFunctionality2", "1", "VarChannelPulseExtension2", "250"));
            device.Tag = "Line 4";

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(device.Documentation(100));

            string text = doc.InnerXml;
            foreach (string menu in new[] { "Overview", "Ethernet setup", "Measurement setup", "Display HMI", "Detection field 4", "I/O channel 4", "Version information" })
                Assert.Contains(menu, text);
            Assert.Contains("Line 4", text);
            // the entries of a detection field and an IO channel
            foreach (string entry in new[] { "\"Field name\">Gate<", "\"Outline\">" + triangle + "<", "\"Algorithm\">Trigger<", "\"Object size\">25<",
                "\"IO mode\">Output<", "\"Output functionality\">Pulse output<", "\"Pulse extension\">250<" })
                Assert.Contains(entry, text);
        }

        [Fact]
        public void TagSetThroughSetParametersAndSavedDataLoadBackIntoTheSameValues()
        {
            DtmHost device = Device();
            device.Tag = "Line 4";
            string saved = device.Save().Replace("name=\"VarIPAddress1\" value=\"0\"", "name=\"VarIPAddress1\" value=\"192\"");

            DtmHost loaded = Device(null, saved);

            Assert.Equal("Line 4", loaded.Tag);
            Assert.Contains("<Variable name=\"VarIPAddress1\" value=\"192\" />", loaded.Save());
            using (Form form = Gui.Show(loaded.OpenControl(100)))
            {
                Assert.Equal("192", Gui.Find<Control>(Gui.OpenPage(form, 1), "txtOctet00").Text);
            }
        }

        #endregion

        #region rules

        [Fact]
        public void PrintedLogicOfAnOutputChannelJoinsItsFourInputs()
        {
            DtmHost device = Device(null, Project.Data("R2000", "VarChannelIOMode1", "2", "VarChannelNumOfSignals1", "4",
                "VarChannelUserTag1", "Door", "VarInputInvert2_1", "1", "VarInputLogOp12_1", "1", "VarInputLogOp1234_1", "2"));

            string text = device.Documentation(100);

            Assert.Contains("(&lt;I/Q1: Door&gt; OR NOT &lt;I/Q2:&gt;) XOR (&lt;I/Q3:&gt; AND &lt;I/Q4:&gt;)", text);
        }

        [Fact]
        public void AnHdDeviceOffersOnlyResolutionsUpTo8400()
        {
            foreach (string type in new[] { "R2000", "R2000 HD" })
            {
                using (Form form = Gui.Show(Device(type).OpenControl(100)))
                {
                    ComboBox resolution = Gui.Find<ComboBox>(Gui.OpenPage(form, 2), "cmbScanResolution");
                    Assert.Equal(type == "R2000" ? "25200 (0.014\u00b0)" : "8400 (0.043\u00b0)", resolution.Items[0].ToString());
                }
            }
        }

        #endregion
    }
}
