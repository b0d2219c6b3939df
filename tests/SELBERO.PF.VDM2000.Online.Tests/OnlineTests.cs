using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWBaseDefinitions;
using CWGenericBase;
using Jigfdt.Fdt100;
using Xunit;

namespace SELBERO.PF.VDM2000.Online.Tests
{
    /// <summary>
    /// The online jobs of the device DTM, through both DTMs joined as the frame joins them, with the
    /// scanner stand-in on loopback.
    /// </summary>
    public class OnlineTests : IDisposable
    {
        /// <summary>
        /// Left null until `Start` runs.
        /// </summary>
        private ScannerStandIn m_Scanner;
        private Joined m_Dtms;
        /// <summary>
        /// Kept so `Apply` can reach the control's `ApplyChanges`.
        /// </summary>
        private Control m_Control;
        /// <summary>
        /// Null until the first `Page` call; from then on every page opens in this window.
        /// </summary>
        private Form m_Form;

        /// <summary>Starts the stand-in (with its options) and the joined DTMs; connects unless told not to.</summary>
        private void Start(string options = "", bool connect = true)
        {
            m_Scanner = ScannerStandIn.Start(options);
            m_Dtms = new Joined();
            // Passing `connect: false` lets a test call `Connect` itself and check its outcome.
            if (connect)
                m_Dtms.Connect();
        }

        /// <summary>A page of the configuration (function 100), opened in a window as the frame opens it.</summary>
        private Control Page(string title)
        {
            if (m_Form == null)
                m_Form = Gui.Show(m_Control = m_Dtms.Device.OpenControl(100));
            return Gui.OpenPage(m_Form, title);
        }

        /// <summary>The frame's Apply: the entered values go into the DTM.</summary>
        private void Apply()
        {
            // A refused apply returns false and so fails the test, rather than leaving old values
            // for the following download.
            Assert.True(((IDtmActiveXControl)m_Control).ApplyChanges());
        }

        public void Dispose()
        {
            // Each part may be null when a test failed before creating it.
            if (m_Form != null)
                m_Form.Dispose();
            if (m_Dtms != null)
                m_Dtms.Dispose();
            if (m_Scanner != null)
                m_Scanner.Dispose();
        }

        [Fact]
        public void ConnectValidatesTheScannerAndTheOverviewShowsWhatItReads()
        {
            Start();
            Control page = Page("Overview");

            // The serial number arrives after the connect's read, so it is awaited rather than
            // read at once.
            Assert.True(Gui.Until(() => Gui.Text(page, "txtSerialNumber") == "20160121000001"), Gui.Text(page, "txtSerialNumber"));
            Assert.Equal("R2000", Gui.Text(page, "txtDeviceName"));
            Assert.Equal("Dordevel+Quadalio", Gui.Text(page, "txtVendor"));
            Assert.Equal("100001", Gui.Text(page, "txtProductNumber"));
            Assert.Equal("02-00-00-00-00-01", Gui.Text(page, "txtMACAddress"));
            Assert.Equal("127.0.0.1 (fixed)", Gui.Text(page, "txtIPAddress"));
            // A connect that succeeds leaves exactly one message.
            Assert.Equal(new[] { "Connected" }, m_Dtms.Device.Messages);
        }

        [Fact]
        public void ConnectRefusesAScannerOfAnotherProductWithItsMessage()
        {
            Start("--product X2000", false);

            // The call itself succeeds; the refusal comes afterwards as messages, which are
            // awaited.
            Assert.True(m_Dtms.Device.Connect());

            Assert.True(Gui.Until(() => m_Dtms.Said("The connected device does not match R2000")));
            Assert.True(m_Dtms.Said("Device ID(X2000) invalid"));
            Assert.DoesNotContain("Connected", m_Dtms.Device.Messages);
            // A refused connect leaves no session, so an upload fails.
            Assert.False(m_Dtms.Device.Upload());
        }

        [Fact]
        public void UploadShowsTheTagAndNotesOfTheScannerOnTheOverview()
        {
            Start();
            m_Scanner.Set("user_tag=Line%204&user_notes=North%20door");
            Control page = Page("Overview");

            m_Dtms.Transfer(false);

            Assert.True(Gui.Until(() => Gui.Text(page, "txtTag") == "Line 4"), Gui.Text(page, "txtTag"));
            Assert.Equal("North door", Gui.Text(page, "txtUserNotes"));
        }

        [Fact]
        public void EthernetPageShowsTheUploadedSettingsAndDownloadWritesChangedOnes()
        {
            Start();
            m_Scanner.Set("gateway=127.0.0.254");
            Control page = Page("Ethernet setup");
            m_Dtms.Transfer(false);
            // `txtOctet23` holds the last gateway octet, 254.
            Assert.True(Gui.Until(() => Gui.Text(page, "txtOctet23") == "254"), Gui.Text(page, "txtOctet23"));

            // IP download is switched on before the change so the download carries the new
            // address.
            Gui.Find<CheckBox>(page, "chkIPDownload").Checked = true;
            Gui.Type(page, "txtOctet03", "20");
            Apply();
            m_Dtms.Transfer(true);

            Assert.Contains("\"ip_address\":\"127.0.0.20\"", m_Scanner.Get("ip_address"));
        }

        [Fact]
        public void MeasurementPageShowsTheUploadedSetupAndDownloadWritesChangedOnes()
        {
            Start();
            m_Scanner.Set("samples_per_scan=4200&scan_direction=cw");
            Control page = Page("Measurement setup");
            m_Dtms.Transfer(false);
            // Resolution items begin with the number and a space. The space keeps "4200 " from
            // matching a longer number such as 42000.
            Assert.True(Gui.Until(() => Gui.Text(page, "cmbScanResolution").StartsWith("4200 ")), Gui.Text(page, "cmbScanResolution"));
            // the frequencies offered follow the resolution's maximum: the uploaded 20 Hz is among them
            Assert.True(Gui.Until(() => Gui.Text(page, "cmbSetValue") == "20"), Gui.Text(page, "cmbSetValue"));
            // "cw" maps to direction radio 1, and "ccw" to radio 2.
            Assert.True(Gui.Find<RadioButton>(page, "rdScanDirection1").Checked);

            Gui.Choose(page, "cmbScanResolution", "1800 ");
            Gui.Choose(page, "cmbSetValue", "30");
            Gui.Find<RadioButton>(page, "rdScanDirection2").PerformClick();
            Apply();
            m_Dtms.Transfer(true);

            Assert.Contains("\"samples_per_scan\":1800,\"scan_frequency\":30,\"scan_direction\":\"ccw\"", m_Scanner.Get("samples_per_scan;scan_frequency;scan_direction"));
        }

        [Fact]
        public void TheResolutionHintShowsOnlyForAResolutionTheScannersProtocolDoesNotSupport()
        {
            Start("--version 1.1");
            Control page = Page("Measurement setup");
            // The default resolution raises no hint.
            Assert.False(Gui.Find<Label>(page, "lblScanResolutionNotSupported").Visible);

            Gui.Choose(page, "cmbScanResolution", "2800 ");
            Apply();

            // The page is opened again after `Apply`, and the hint is awaited there.
            page = Page("Measurement setup");
            Assert.True(Gui.Until(() => Gui.Find<Label>(page, "lblScanResolutionNotSupported").Visible));
        }

        [Fact]
        public void HmiPageShowsTheUploadedSetupAndDownloadWritesTextAndALogoLoadedFromABitmap()
        {
            Start();
            m_Scanner.Set("hmi_static_text_1=Line%20A&hmi_language=german");
            Control page = Page("Display HMI");
            m_Dtms.Transfer(false);
            Assert.True(Gui.Until(() => Gui.Text(page, "txtLine1") == "Line A"), Gui.Text(page, "txtLine1"));
            // The scanner's lower-case "german" appears as "German".
            Assert.Equal("German", Gui.Text(page, "cmbDisplayLanguage"));
            // the scanner lists hmi_parameter_lock and hmi_static_text_1: no "not supported" hint
            Assert.DoesNotContain(Gui.All(page).OfType<Label>(), l => l.Name.EndsWith("NotSupported") && l.Visible);

            // 252 x 24 pixels, 1 bit each: the first eight columns set, the rest clear
            string file = Path.Combine(Path.GetTempPath(), "logo252x24.bmp");
            using (Bitmap logo = new Bitmap(252, 24, PixelFormat.Format1bppIndexed))
            {
                BitmapData bits = logo.LockBits(new Rectangle(0, 0, 252, 24), ImageLockMode.WriteOnly, logo.PixelFormat);
                for (int row = 0; row < 24; row++)
                    Marshal.Copy(new byte[] { 0xFF }.Concat(new byte[bits.Stride - 1]).ToArray(), 0, bits.Scan0 + row * bits.Stride, bits.Stride);
                logo.UnlockBits(bits);
                logo.Save(file, ImageFormat.Bmp);
            }
            // The file dialog opened by the button is answered with the file just written.
            Gui.WithDialog(file, () => Gui.Find<Button>(page, "btLoadBitmap").PerformClick());
            Gui.Type(page, "txtLine2", "Gate 7");
            Apply();
            m_Dtms.Transfer(true);

            string reply = m_Scanner.Get("hmi_static_text_2;hmi_static_logo");
            Assert.Contains("\"hmi_static_text_2\":\"Gate 7\"", reply);
            // Cuts the Base64 text out of the JSON reply, between `"hmi_static_logo":"` and the
            // next quote.
            string logoText = reply.Split(new[] { "\"hmi_static_logo\":\"" }, StringSplitOptions.None)[1].Split('"')[0];
            // three bytes per column, 24 rows: columns 0-7 full, all others empty
            Assert.Equal(Enumerable.Repeat((byte)0xFF, 24).Concat(new byte[756 - 24]), Convert.FromBase64String(logoText));
        }

        [Fact]
        public void AValueOutOfItsRangeIsRefusedWithTheRangeMessageBeforeDownload()
        {
            Start();
            Control page = Page("Ethernet setup");
            m_Dtms.Transfer(false);
            Gui.Find<CheckBox>(page, "chkIPDownload").Checked = true;

            // The range message comes as soon as the value is typed, before any `Apply`.
            Gui.Type(page, "txtOctet03", "300");

            Assert.True(m_Dtms.Said("The value '300' of IP address 4 is out of range (0 to 255)."));
            Apply();
            m_Dtms.Transfer(true);
            // The download carries 255, the top of the range, not the refused 300.
            Assert.Contains("\"ip_address\":\"127.0.0.255\"", m_Scanner.Get("ip_address"));
        }

        [Fact]
        public void MeasuredScanFrequencyRefreshesOnTheMeasurementPageWhileConnected()
        {
            Start();
            Control page = Page("Measurement setup");
            Assert.True(Gui.Until(() => Gui.Text(page, "txtMeasuredValue") == "20"), Gui.Text(page, "txtMeasuredValue"));

            m_Scanner.Set("scan_frequency=40");

            // A frequency changed on the scanner reaches the page by itself, with no transfer.
            Assert.True(Gui.Until(() => Gui.Text(page, "txtMeasuredValue") == "40"), Gui.Text(page, "txtMeasuredValue"));
        }

        [Fact]
        public void ServicePageSwitchesTheLocatorIndicationOnAndOff()
        {
            Start();
            Control page = Page("Service / diagnosis");

            Gui.Find<RadioButton>(page, "rdLocatorIndication1").PerformClick();
            // The switch is sent to the scanner right away, so the scanner's state is polled
            // rather than a download run.
            Assert.True(Gui.Until(() => m_Scanner.Get("locator_indication").Contains("\"on\"")));

            Gui.Find<RadioButton>(page, "rdLocatorIndication0").PerformClick();
            Assert.True(Gui.Until(() => m_Scanner.Get("locator_indication").Contains("\"off\"")));

            // the LED preview raises the image of the digit it is given
            Control led = Gui.Find<Control>(page, "ctrlLEDDisplay");
            led.GetType().GetProperty("Value").SetValue(led, 1);
            // The LED control's children are listed front-most first, so the first "picData" child
            // is the image of the digit set, here `picData1`.
            Assert.Equal("picData1", led.Controls.Cast<Control>().First(c => c.Name.StartsWith("picData")).Name);
        }

        [Fact]
        public void RebootRunsAfterItsConfirmationAndClosesTheConnection()
        {
            Start();
            Control page = Page("Service / diagnosis");

            // The answer is set before the click so the confirmation box returns it without user
            // input.
            PacDialog.Answer(MSGBOXBTN.MSGBOXYES);
            Gui.Find<Button>(page, "btDeviceReboot").PerformClick();

            Assert.StartsWith("Do you want to reboot the device?", PacDialog.LastText);
            // On failure the DTM's messages are shown to explain why it is still online.
            Assert.True(Gui.Until(() => !m_Dtms.Device.Online), string.Join("\n", m_Dtms.Device.Messages));
        }

        [Fact]
        public void FactoryResetRunsAfterItsConfirmationAndClosesTheConnection()
        {
            Start();
            m_Scanner.Set("user_tag=Line%204");
            Control page = Page("Service / diagnosis");

            PacDialog.Answer(MSGBOXBTN.MSGBOXNO);
            Gui.Find<Button>(page, "btDeviceReset").PerformClick();
            Assert.StartsWith("Do you want to restore the factory settings of the device?", PacDialog.LastText);
            // After "No" the tag keeps its value, so the reset did not run.
            Assert.Contains("\"user_tag\":\"Line 4\"", m_Scanner.Get("user_tag"));
            PacDialog.Answer(MSGBOXBTN.MSGBOXYES);
            Gui.Find<Button>(page, "btDeviceReset").PerformClick();

            Assert.True(Gui.Until(() => !m_Dtms.Device.Online));
            // After "Yes" the reset clears the tag and the DTM drops the connection.
            Assert.Contains("\"user_tag\":\"\"", m_Scanner.Get("user_tag"));
        }

        [Fact]
        public void WithTheScannerStoppedTheDtmDisconnectsAfterItsTimeoutsWithItsMessage()
        {
            Start();

            m_Scanner.Dispose();

            Assert.True(Gui.Until(() => !m_Dtms.Device.Online));
            // The messages come in exactly this order: connected, the no-answer message, then
            // disconnected.
            Assert.Equal(new[] { "Connected", "The device R2000 does not answer. The connection is closed.", "Disconnected" }, m_Dtms.Device.Messages);
        }

        [Fact]
        public void DisconnectEndsTheSessionAndTheChannelTakesTheNextConnect()
        {
            Start();

            Assert.True(m_Dtms.Device.Disconnect());

            Assert.True(Gui.Until(() => !m_Dtms.Device.Online));
            Assert.Equal(new[] { "Connected", "Disconnected" }, m_Dtms.Device.Messages);
            // Once disconnected an upload fails, and the test ends with a new connect over the
            // same joined DTMs.
            Assert.False(m_Dtms.Device.Upload());
            m_Dtms.Connect();
        }
    }
}
