using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Frame;
using Jigfdt.Fdt100;
using Microsoft.Win32;
using SELBERO.PROTOCOL.VDM2000IP.Cmds;
using SELBERO.PROTOCOL.VDM2000IP.Communication;
using Xunit;

namespace SELBERO.PF.VDM2000IP.Tests
{
    /// <summary>
    /// The jobs of the communication DTM, each through the DTM as the frame stand-in creates and joins it.
    /// </summary>
    public class CommDtmTests : IDisposable
    {
        /// <summary>
        /// Every DTM started through Comm is kept here and released in Dispose when the test ends.
        /// </summary>
        private readonly Hosts m_Hosts = new Hosts();

        public CommDtmTests()
        {
            // the UPnP search goes to the scanner stand-in on loopback
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\DORDEVEL+QUADALIO\DTMS\PFVDM2000Dtm"))
                key.SetValue("UPnpTargetAddress", "127.0.0.1");
        }

        public void Dispose()
        {
            m_Hosts.Dispose();
        }

        /// <summary>
        /// Null data starts the DTM new with no device type; any other data is loaded as a saved
        /// project holds it.
        /// </summary>
        private DtmHost Comm(string persistentData = null)
        {
            return m_Hosts.Start(FrameWindow.CommProgId, null, persistentData);
        }

        [Fact]
        public void StartsWithItsDeviceTypeParametersAndFunctions()
        {
            DtmHost comm = Comm();

            Assert.Equal(new[] { "R2000 IP Comm" }, comm.DeviceTypes());
            Assert.Contains("2E87769A-CA08-40BD-B40A-3E61D4DF46E3", comm.Parameters);
            List<DtmFunction> functions = comm.Functions();
            Assert.Equal("PFVDM2000Dtm.ConfigurationControl", functions.Single(f => f.Id == 100).ProgId);
            Assert.Equal("PFVDM2000Dtm.AboutControl", functions.Single(f => f.Id == 300).ProgId);
        }

        [Fact]
        public void TagSetThroughSetParametersComesBackAndDocumentationIsThePrintXml()
        {
            DtmHost comm = Comm();
            comm.Tag = "Line 4";
            Assert.Equal("Line 4", comm.Tag);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(comm.Documentation(100));

            Assert.Equal("DtmDocumentation", doc.DocumentElement.FirstChild.LocalName);
            Assert.Contains("Line 4", doc.InnerText);
        }

        [Fact]
        public void AboutShowsTheDtmVersion()
        {
            DtmHost comm = Comm();
            using (Form form = Gui.Show(comm.OpenControl(300)))
            {
                Assert.Contains(Gui.All(form), c => c.Text.Contains("1.4.0.1"));
            }
            // the configuration tree's About page shows in the window, where its panel places it
            using (Form form = Gui.Show(comm.OpenControl(100)))
            {
                Control page = Gui.OpenPage(form, "About");
                Assert.Contains(Gui.All(page), c => c.Text.Contains("1.4.0.1"));
                // The page's origin must lie within its parent's bounds on screen, so a page laid
                // out outside the panel fails here.
                Assert.True(page.Parent.RectangleToScreen(page.Bounds).Contains(page.PointToScreen(System.Drawing.Point.Empty)));
            }
        }

        [Fact]
        public void ConfigurationSetsTagAndManualAddressAndItsSearchListsTheScanner()
        {
            DtmHost comm = Comm();
            using (ScannerStandIn scanner = ScannerStandIn.Start())
            using (Form form = Gui.Show(comm.OpenControl(100)))
            {
                Gui.Type(form, "txtTag", "Line 4");
                Gui.Type(form, "txtIPAddress1", "127");
                Gui.Type(form, "txtIPAddress4", "1");
                Assert.Equal("Line 4", comm.Tag);
                Assert.Contains("<Variable name=\"VarIPAddress1\" value=\"127\" />", comm.Save());

                Gui.Find<RadioButton>(form, "rdAddressMode1").PerformClick();
                Gui.Find<Button>(form, "btSearch").PerformClick();
                Control state = Gui.Find<Control>(form, "lblUpnpUpdate");
                // The label's text is the failure message, so a timeout shows what state the
                // search reached.
                Assert.True(Gui.Until(() => state.Text == "Search running..."), state.Text);
                ComboBox detected = Gui.Find<ComboBox>(form, "cmbDetectedAddress");
                Assert.True(Gui.Until(() => detected.Items.Cast<object>().Any(i => i.ToString() == "127.0.0.1")), state.Text);
            }
        }

        [Fact]
        public void ChannelCarriesARequestToTheScannerAndTimesOutWithoutIt()
        {
            DtmHost comm = Comm(Project.CommAtLoopback);
            IFdtCommunication channel = (IFdtCommunication)((IDtmChannel)comm.Dtm).GetChannels().Single(c => c.GetChannelPath() == FrameWindow.ChannelPath);
            VDM2000IPXmlConverter converter = new VDM2000IPXmlConverter("", "");
            ChannelAnswers answers = new ChannelAnswers();
            ScannerStandIn scanner = ScannerStandIn.Start();
            try
            {
                Assert.True(channel.ConnectRequest(answers, "connect", converter.ProtocolId(), converter.ConnectRequest()));
                XmlDocument connected = new XmlDocument();
                connected.LoadXml(answers.Next());
                // The first child of the connect response carries the communication reference that
                // every later transaction must name.
                string commRef = ((XmlElement)connected.DocumentElement.FirstChild).GetAttribute("communicationReference");

                VDM2000IPTransactionInfo reply = Send(channel, answers, converter, commRef);
                Assert.Equal("R2000", VDM2000IPBaseCmd.GetCmdItem(VDM2000IPBaseCmd.GetRepsonseHashList(reply.Response), "product", ""));

                scanner.Dispose();
                reply = Send(channel, answers, converter, commRef);
                Assert.Equal(CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_TIMEOUT, reply.CommError);
            }
            finally
            {
                scanner.Dispose();
            }
        }

        /// <summary>Sends cmd/get_parameter in the frame 007's converter writes and reads the answer with it.</summary>
        private static VDM2000IPTransactionInfo Send(IFdtCommunication channel, ChannelAnswers answers, VDM2000IPXmlConverter converter, string commRef)
        {
            // The info starts with only the command; ConvertTransactionRequest fills the
            // FieldbusFrameRequest that is sent next.
            VDM2000IPTransactionInfo request = new VDM2000IPTransactionInfo(null, "", commRef, "cmd/get_parameter?list=product;serial");
            converter.ConvertTransactionRequest(request);
            Assert.True(channel.TransactionRequest(commRef, "read", request.FieldbusFrameRequest));
            VDM2000IPTransactionInfo reply = new VDM2000IPTransactionInfo(null, "", commRef, "");
            // This blocks up to 20 s for the channel's answer before the converter parses it into
            // the response.
            reply.FieldbusFrameResponse = answers.Next();
            converter.ConvertIFdtCommunicationEvent_OnTransactionResponse(reply);
            return reply;
        }
    }
}
