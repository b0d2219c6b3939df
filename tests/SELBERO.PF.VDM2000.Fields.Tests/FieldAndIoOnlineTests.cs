using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CWBaseDefinitions;
using CWGenericBase;
using Xunit;
using Editor = SELBERO.GraphicEditor.GraphicEditor;

namespace SELBERO.PF.VDM2000.Fields.Tests
{
    /// <summary>
    /// The detection field and IO setup jobs that need the scanner: the device DTM joined to the
    /// communication DTM as the frame stand-in joins them, against the scanner stand-in.
    /// </summary>
    public class FieldAndIoOnlineTests
    {
        /// <summary>The dark pixels of a control as it paints itself (the scan is drawn black).</summary>
        private static int DarkPixels(Control control)
        {
            // A pixel counts as dark below brightness 0.15. The count is only meaningful when
            // comparing the same control at two moments.
            int count = 0;
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                // The control paints itself into a bitmap of its own size.
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.15f)
                            count++;
            }
            return count;
        }

        [Fact]
        public void IoOverviewShowsTheChannelModesReadFromTheScanner()
        {
            using (ScannerStandIn scanner = ScannerStandIn.Start())
            using (Joined dtms = new Joined())
            using (Form form = Gui.Show(dtms.Device.OpenControl(100)))
            {
                Control page = Gui.OpenPage(form, "IO setup");
                // Before Connect nothing has come from the scanner, so channel 1 shows "Disabled".
                Assert.Equal("Disabled", Gui.Find<Control>(page, "lblIOMode1").Text);

                dtms.Connect();

                string[] modes = { "Output", "Output", "Input", "Disabled" };
                // This is waited for instead of asserted at once, as the values arrive after
                // Connect returns. On failure the message lists the labels actually shown.
                Assert.True(Gui.Until(() => Enumerable.Range(1, 4).All(i => Gui.Find<Control>(page, "lblIOMode" + i).Text == modes[i - 1])),
                    string.Join(", ", Enumerable.Range(1, 4).Select(i => Gui.Find<Control>(page, "lblIOMode" + i).Text)));
            }
        }

        [Fact]
        public void OutlineEditorShowsTheLiveScanUnderTheFields()
        {
            using (ScannerStandIn scanner = ScannerStandIn.Start())
            using (Joined dtms = new Joined())
            using (Form form = Gui.Show(dtms.Device.OpenControl(100)))
            {
                Editor editor = Gui.Find<Editor>(Gui.OpenPage(form, "Outline editor"), "graphicEditor");
                // The offline count is the baseline, and the live scan must add more than 500 dark
                // pixels to it.
                int offline = DarkPixels(editor);

                dtms.Connect();

                Assert.True(Gui.Until(() => DarkPixels(editor) > offline + 500), offline + " dark pixels offline, " + DarkPixels(editor) + " online");
            }
        }

        [Fact]
        public void FieldDrawnInTheEditorReachesTheScannerOnDownloadAndComesBackOnUpload()
        {
            const string outline = "polygon|4000;0|-2000;4000|-2000;-4000";
            using (ScannerStandIn scanner = ScannerStandIn.Start())
            using (Joined dtms = new Joined())
            using (Form form = Gui.Show(dtms.Device.OpenControl(100)))
            {
                Control page = Gui.OpenPage(form, "Outline editor");
                Editor editor = Gui.Find<Editor>(page, "graphicEditor");
                // Add mode draws the corners, and switching to select mode afterwards ends the
                // drawing.
                Gui.Find<RadioButton>(page, "rdChartAdd").PerformClick();
                foreach (PointF corner in new[] { new PointF(4000, 0), new PointF(-2000, 4000), new PointF(-2000, -4000) })
                    Gui.Click(editor, editor.Model.TransformToScreen(corner));
                Gui.Find<RadioButton>(page, "rdChartSelect").PerformClick();
                dtms.Connect();

                // The Yes answer is set before Download, so the prompt shown during it gets that
                // answer.
                PacDialog.Answer(MSGBOXBTN.MSGBOXYES);
                Assert.True(dtms.Device.Download());
                Assert.True(Gui.Until(() => dtms.Said("Download finished")), string.Join("\n", dtms.Device.Messages));
                Assert.Contains("\"VarFieldData1\":\"" + outline + "\"", scanner.AppData("VarFieldData1"));

                // the outline is deleted in the DTM, the upload brings it back from the scanner
                Gui.Find<Button>(page, "btDelete").PerformClick();
                Assert.Equal(0, editor.Model.ActiveLayer.Count);
                Assert.True(dtms.Device.Upload());
                Assert.True(Gui.Until(() => dtms.Said("Upload finished")), string.Join("\n", dtms.Device.Messages));
                // The upload reports finished before the editor has to show the outline, so this
                // is waited for as well.
                Assert.True(Gui.Until(() => editor.Model.ActiveLayer.Count == 1));
                Assert.Equal(outline, editor.Model.ActiveLayer.Objects[0].GetPersistentData());
                // The corner count on the field overview follows from the uploaded outline.
                Assert.Equal("3 points", Gui.Find<Control>(Gui.OpenPage(form, "Detection field setup"), "lblFieldType1").Text);
            }
        }
    }
}
