using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELBERO.DTM.General;
using SELBERO.PF.VDM2000.General;
using Xunit;

namespace SELBERO.PF.VDM2000.ScanData.Tests
{
    /// <summary>
    /// The jobs of the Scan data view, each through the communication DTM and the device DTM joined as the
    /// frame joins them, against the scanner stand-in.
    /// </summary>
    public class ScanDataViewTests
    {
        /// <summary>The stand-in's scene (stubs/Scanner/ScanStream.cs): a room around the scanner, a doorway
        /// in its wall y = 3000 (x 500..1500), and a moving object that echoes with amplitude 900.</summary>
        private const double CWALLLEFT = -2500, CWALLRIGHT = 4500, CWALLBOTTOM = -2000, CWALLTOP = 3000;
        private const double CDOORFROM = 500, CDOORTO = 1500;
        private const int CObjectAmplitude = 900;

        /// <summary>A point off the moving object lies on the room's wall, or is invalid where its ray leaves through the doorway.</summary>
        private static bool OnTheRoom(ScanPoint p)
        {
            double dx = Math.Cos(p.Angle), dy = Math.Sin(p.Angle);
            double tx = dx > 1e-12 ? CWALLRIGHT / dx : dx < -1e-12 ? CWALLLEFT / dx : double.MaxValue;
            double ty = dy > 1e-12 ? CWALLTOP / dy : dy < -1e-12 ? CWALLBOTTOM / dy : double.MaxValue;
            bool door = ty <= tx && dy > 0 && dx * ty > CDOORFROM && dx * ty < CDOORTO;
            return door ? !p.Valid : p.Valid && Math.Abs(p.Distance - Math.Min(tx, ty)) <= 20;
        }

        /// <summary>Mean angle of the object's points, degrees.</summary>
        private static double ObjectAngle(ScanDataView view)
        {
            List<ScanPoint> points = view.Parameter.PointList.Where(p => p.Valid && p.Amplitude == CObjectAmplitude).ToList();
            Assert.NotEmpty(points);
            return points.Average(p => p.Angle) * 180 / Math.PI;
        }

        [Fact]
        public void OpenedWhileConnectedItShowsTheScannersRoomAndFollowsTheMovingObject()
        {
            using (ScanDataView view = new ScanDataView())
            {
                Assert.True(view.HasScan());
                List<ScanPoint> points = view.Parameter.PointList;
                Assert.Equal(3600, points.Count);
                Assert.Empty(points.Where(p => p.Amplitude != CObjectAmplitude && !OnTheRoom(p)).Select(p => p.Angle));
                Assert.Contains(points, p => !p.Valid);

                double angle = ObjectAngle(view);
                Assert.True(Gui.Until(() => Math.Abs(ObjectAngle(view) - angle) > 1), "the object stays at " + angle);
            }
        }

        [Fact]
        public void PauseKeepsThePointsAndPlayResumesTheScan()
        {
            using (ScanDataView view = new ScanDataView())
            {
                Assert.True(view.HasScan());

                Gui.Find<RadioButton>(view.Form, "rdPause").PerformClick();
                Assert.True(Gui.Until(() => view.Scanner.Requests("release_handle") == 1));
                Gui.Until(() => false, 300);
                string paused = view.Points();
                Gui.Until(() => false, 1000);
                Assert.Equal(paused, view.Points());

                Gui.Find<RadioButton>(view.Form, "rdPlay").PerformClick();
                Assert.True(Gui.Until(() => view.Points() != paused));
                Assert.Equal(2, view.Scanner.Requests("start_scanoutput"));
            }
        }

        [Fact]
        public void ZoomRotationOffsetGridsDrawModesInvalidPointsAndEchoDisplaysChangeTheDrawing()
        {
            using (ScanDataView view = new ScanDataView())
            {
                Assert.True(view.HasScan());
                Gui.Find<RadioButton>(view.Form, "rdPause").PerformClick();
                Assert.True(Gui.Until(() => view.Scanner.Requests("release_handle") == 1));
                Func<string, CheckBox> box = name => Gui.Find<CheckBox>(view.Form, name);
                Func<string, RadioButton> radio = name => Gui.Find<RadioButton>(view.Form, name);
                var steps = new List<KeyValuePair<string, Action>>
                {
                    new KeyValuePair<string, Action>("zoom in", () => Gui.Press(view.Chart, Keys.Add)),
                    new KeyValuePair<string, Action>("rotate", () => Gui.Press(view.Chart, Keys.Multiply)),
                    new KeyValuePair<string, Action>("move up", () => Gui.Press(view.Chart, Keys.Up)),
                    new KeyValuePair<string, Action>("cartesian grid", () => box("chkCartesianCoordinates").Checked ^= true),
                    new KeyValuePair<string, Action>("polar grid", () => box("chkPolarCoordinates").Checked ^= true),
                    new KeyValuePair<string, Action>("rotated coordinates", () => box("chkRotateCoordinateSystem").Checked ^= true),
                    new KeyValuePair<string, Action>("connected points", () => radio("rdPointsConnect").PerformClick()),
                    new KeyValuePair<string, Action>("invalid points", () => box("chkShowInvalidScanPoints").Checked ^= true),
                    new KeyValuePair<string, Action>("long jumps not connected", () => radio("rdPointsConnectSuppressDistance").PerformClick()),
                    new KeyValuePair<string, Action>("points only", () => radio("rdPointsOnly").PerformClick()),
                    new KeyValuePair<string, Action>("echo scale", () => box("chkEchoAmplitude").Checked ^= true),
                    new KeyValuePair<string, Action>("reflectors", () => box("chkShowReflector").Checked ^= true),
                };
                foreach (KeyValuePair<string, Action> step in steps)
                {
                    using (System.Drawing.Bitmap before = view.Drawing())
                    {
                        step.Value();
                        using (System.Drawing.Bitmap after = view.Drawing())
                            Assert.False(Gui.SameDrawing(before, after), step.Key + " leaves the drawing as it was");
                    }
                }
            }
        }

        [Fact]
        public void ClosingTheViewStopsTheStreamAndReleasesTheHandle()
        {
            using (ScanDataView view = new ScanDataView())
            {
                Assert.True(view.HasScan());
                Assert.Equal(0, view.Scanner.Requests("stop_scanoutput"));

                view.Form.Close();

                Assert.True(Gui.Until(() => view.Scanner.Requests("stop_scanoutput") == 1 && view.Scanner.Requests("release_handle") == 1));
            }
        }

        [Fact]
        public void ChartDefaultsComeFromR2000Cfg()
        {
            string cfg = Path.Combine(Path.GetDirectoryName(typeof(ScanDataViewTests).Assembly.Location), "SELBERO.PF.VDM2000", "R2000.CFG");
            byte[] shipped = File.ReadAllBytes(cfg);
            try
            {
                IniFile ini = new IniFile(cfg);
                ini.IniWriteValue("ScanDataView", "RasterWidth", "80");
                ini.IniWriteValue("ScanDataView", "DefaultRotationAngle", "45");
                ini.IniWriteValue("ScanDataView", "InvalidDistance", "30000");
                using (ScanDataView view = new ScanDataView(false))
                {
                    Assert.Equal(80, view.Chart.RasterWidth);
                    Assert.Equal(45, view.Chart.InitialRotationAngle);
                    Assert.Equal(30000, view.Parameter.InvalidDistance);
                }
            }
            finally
            {
                File.WriteAllBytes(cfg, shipped);
            }
        }
    }
}
