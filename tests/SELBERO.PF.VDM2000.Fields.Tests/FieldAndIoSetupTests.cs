/*
 * Each test starts a device DTM from a project that holds the given variable values, opens its
 * configuration GUI through `OpenControl(100)`, and drives it through the `Gui` helper. The helper
 * opens a page by title, finds controls by name, and clicks, chooses, types, raises events or
 * applies. The test then checks either what the controls show or what the DTM holds in its offline
 * dataset, which `Value` reads back by variable name. `Click` turns editor model coordinates into
 * screen points, so clicks land on the intended corners whatever the editor's zoom. Every DTM is
 * started through one `Hosts` instance, and `Dispose` releases that instance after the test.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CWBaseDefinitions;
using CWGenericBase;
using Frame;
using Xunit;
using Editor = SELBERO.GraphicEditor.GraphicEditor;

namespace SELBERO.PF.VDM2000.Fields.Tests
{
    /// <summary>
    /// The detection field and IO setup jobs of the device DTM (offline), each through the
    /// configuration GUI (function 100) of the DTM as the frame stand-in creates it.
    /// </summary>
    public class FieldAndIoSetupTests : IDisposable
    {
        /// <summary>
        /// Persistent form of a three-corner polygon with corners (4000,0), (-2000,4000) and
        /// (-2000,-4000). It serves both as seeded field data and as the expected result of
        /// clicking those three corners.
        /// </summary>
        private const string CTRIANGLE = "polygon|4000;0|-2000;4000|-2000;-4000";

        /// <summary>
        /// xUnit creates a new class instance for every test, so each test has its own `Hosts`,
        /// released in `Dispose`.
        /// </summary>
        private readonly Hosts m_Hosts = new Hosts();

        public void Dispose()
        {
            m_Hosts.Dispose();
        }

        /// <summary>A device DTM loaded from a project holding these variable values.</summary>
        private DtmHost Device(params string[] nameValues)
        {
            // `nameValues` alternates variable name and value, for example "VarChannelIOMode2",
            // "2". Variables left out keep the project's defaults, which the tests also check.
            return m_Hosts.Start(FrameWindow.DeviceProgId, null, Project.Data("R2000", nameValues));
        }

        private static string Value(DtmHost host, string name)
        {
            // Reads the stored string through the business object: the id is looked up by name and
            // the object is then fetched in the offline dataset. This shows what the DTM keeps,
            // not what a control displays.
            CWBaseBusinessObject bo = ((CWBaseDTM)host.Dtm).BOModule;
            return bo.GetObject(DATASET.DATASET_OFFLINE, bo.GetIdByName(DATASET.DATASET_OFFLINE, name)).String;
        }

        /// <summary>
        /// `xy` is a flat list of model x,y pairs, so `Click(editor, 4000, 0, -2000, 4000)` makes
        /// two clicks.
        /// </summary>
        private static void Click(Editor editor, params int[] xy)
        {
            for (int i = 0; i < xy.Length; i += 2)
                Gui.Click(editor, editor.Model.TransformToScreen(new PointF(xy[i], xy[i + 1])));
        }

        #region jobs

        [Fact]
        public void FieldOverviewListsTheFourFieldsAndOpensTheEditorOrTheEvaluationOfTheChosenOne()
        {
            // Only field 3 is seeded, with a name, the triangle outline and its point-count text.
            // Fields 1, 2 and 4 stay at their defaults.
            DtmHost device = Device("VarFieldName3", "Door", "VarFieldData3", CTRIANGLE, "VarFieldDataNumPointsDisplay3", "3 points");
            using (Form form = Gui.Show(device.OpenControl(100)))
            {
                Control page = Gui.OpenPage(form, "Detection field setup");
                Assert.Equal(new[] { "Field 1", "Field 2", "Field 3", "Field 4" }, Enumerable.Range(1, 4).Select(i => Gui.Find<Control>(page, "lblCField" + i).Text));
                Assert.Equal("Door", Gui.Find<Control>(page, "txtFieldName3").Text);
                // The type label of a field with an outline shows the stored point-count text as
                // it stands.
                Assert.Equal("3 points", Gui.Find<Control>(page, "lblFieldType3").Text);
                // A field without outline data shows "empty".
                Assert.Equal("empty", Gui.Find<Control>(page, "lblFieldType4").Text);
                // the headline stripe is drawn darker than the page, down to black on a black page
                Control overview = Gui.Find<Control>(page, "MenuDetectionFieldOverview");
                overview.BackColor = Color.Black;
                // The colours are compared as ARGB values because `Color` equality also compares
                // names, so a computed black would not equal `Color.Black`.
                Assert.Equal(Color.Black.ToArgb(), Gui.Find<Control>(overview, "panelHeadline").BackColor.ToArgb());
                TabControl tabs = Gui.Find<TabControl>(page, "tabData");

                // The label has no `PerformClick`, so its `OnClick` is raised directly. Clicking a
                // field's type label switches to the outline editor on that field.
                Gui.Raise(Gui.Find<Control>(page, "lblFieldType3"), "OnClick", EventArgs.Empty);
                Assert.Equal("Outline editor", tabs.SelectedTab.Text);
                Editor editor = Gui.Find<Editor>(page, "graphicEditor");
                // The editor keeps a layer per field, and the layer id "F3" belongs to field 3.
                Assert.Equal("F3", editor.Model.ActiveLayer.Id);
                // The seeded outline reaches the editor unchanged.
                Assert.Equal(CTRIANGLE, editor.Model.ActiveLayer.Objects[0].GetPersistentData());

                tabs.SelectedIndex = 0;
                // Lets the tab switch finish before the next click.
                Gui.Pump();
                // Field-numbered labels count from 1, but the evaluation controls count from 0, so
                // field 2 maps to `ctrlFieldEvaluationConfiguration1`. Only the chosen field's
                // control is visible.
                Gui.Raise(Gui.Find<Control>(page, "lblFieldAlgorithm2"), "OnClick", EventArgs.Empty);
                Assert.Equal("Evaluation", tabs.SelectedTab.Text);
                Assert.True(Gui.Find<Control>(page, "ctrlFieldEvaluationConfiguration1").Visible);
                Assert.False(Gui.Find<Control>(page, "ctrlFieldEvaluationConfiguration2").Visible);
            }
        }

        [Fact]
        public void OutlineEditorDrawsEditsAndDeletesFieldsWithUndoRedoAndFieldSwitch()
        {
            // No seeded values, so all four fields start without an outline.
            DtmHost device = Device();
            using (Form form = Gui.Show(device.OpenControl(100)))
            {
                Control page = Gui.OpenPage(form, "Outline editor");
                Editor editor = Gui.Find<Editor>(page, "graphicEditor");
                Button delete = Gui.Find<Button>(page, "btDelete");
                Button undo = Gui.Find<Button>(page, "btUndo");

                // draw field 1 round the device, corner by corner
                Gui.Find<RadioButton>(page, "rdChartAdd").PerformClick();
                // Five corners: the three of `CTRIANGLE`, then (2000,-4000) and (4000,-1000).
                Click(editor, 4000, 0, -2000, 4000, -2000, -4000, 2000, -4000, 4000, -1000);
                Gui.Find<RadioButton>(page, "rdChartSelect").PerformClick();
                // The stored outline lists the corners in click order, so it is `CTRIANGLE` with
                // two corners appended.
                Assert.Equal(CTRIANGLE + "|2000;-4000|4000;-1000", Value(device, "VarFieldData1"));
                Assert.Equal("5 points", Value(device, "VarFieldDataNumPointsDisplay1"));

                // move one corner, delete another
                Gui.Find<RadioButton>(page, "rdChartEdit").PerformClick();
                // Drags corner (4000,0) to (5000,0).
                Gui.Drag(editor, editor.Model.TransformToScreen(new PointF(4000, 0)), editor.Model.TransformToScreen(new PointF(5000, 0)));
                // Selects corner (2000,-4000), which the Delete key then removes. That leaves four
                // corners with the first one moved.
                Click(editor, 2000, -4000);
                Gui.Raise(editor, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal("polygon|5000;0|-2000;4000|-2000;-4000|4000;-1000", Value(device, "VarFieldData1"));
                undo.PerformClick();
                // Undo brings back only the deleted corner, at its old place, and the earlier move
                // stays.
                Assert.Equal("polygon|5000;0|-2000;4000|-2000;-4000|2000;-4000|4000;-1000", Value(device, "VarFieldData1"));
                Gui.Find<Button>(page, "btRedo").PerformClick();
                // Redo deletes the corner again, so the count returns to four.
                Assert.Equal("4 points", Value(device, "VarFieldDataNumPointsDisplay1"));

                // field 2 gets its own outline, field 1 keeps its own
                Gui.Choose(Gui.Find<ComboBox>(page, "cmbSelectField"), 1);
                Gui.Find<RadioButton>(page, "rdChartAdd").PerformClick();
                Click(editor, 4000, 0, -2000, 4000, -2000, -4000);
                Gui.Find<RadioButton>(page, "rdChartSelect").PerformClick();
                Assert.Equal(CTRIANGLE, Value(device, "VarFieldData2"));
                Gui.Choose(Gui.Find<ComboBox>(page, "cmbSelectField"), 0);
                // Switching back to field 1 shows its edited four-corner outline, untouched by the
                // drawing on field 2.
                Assert.Equal("polygon|5000;0|-2000;4000|-2000;-4000|4000;-1000", editor.Model.ActiveLayer.Objects[0].GetPersistentData());

                // The button removes the whole outline of field 1, not just one corner. The stored
                // data becomes empty and the count reads "empty".
                delete.PerformClick();
                Assert.Equal("", Value(device, "VarFieldData1"));
                Assert.Equal("empty", Value(device, "VarFieldDataNumPointsDisplay1"));
                // With nothing left to delete, the button is disabled.
                Assert.False(delete.Enabled);
                undo.PerformClick();
                // Undo restores the whole four-corner outline.
                Assert.Equal("4 points", Value(device, "VarFieldDataNumPointsDisplay1"));
            }
        }

        [Fact]
        public void EvaluationSetsAlgorithmObjectSizeAndShadowThresholdPerField()
        {
            DtmHost device = Device();
            using (Form form = Gui.Show(device.OpenControl(100)))
            {
                Control page = Gui.OpenPage(form, "Evaluation");
                Gui.Choose(Gui.Find<ComboBox>(page, "cmbSelectField"), 1);
                Control field2 = Gui.Find<Control>(page, "ctrlFieldEvaluationConfiguration1");
                Assert.True(field2.Visible);
                // Algorithm index 2 is chosen for field 2 and applied, so the DTM holds it before
                // the page is opened again.
                Gui.Choose(Gui.Find<ComboBox>(field2, "cmbAlgorithm"), 2);
                Gui.Apply(form);

                // the options of the trigger algorithm are offered once it is set
                page = Gui.OpenPage(form, "Evaluation");
                field2 = Gui.Find<Control>(page, "ctrlFieldEvaluationConfiguration1");
                Assert.True(Gui.Find<Control>(field2, "lblCObjectSize").Visible);
                Gui.Find<CheckBox>(field2, "chkShadowDetectEnable").Checked = true;
                Gui.Find<NumericUpDown>(field2, "updownObjectSize").Value = 25;
                Gui.Find<NumericUpDown>(field2, "updownShadowDetect").Value = 3;
                Gui.Apply(form);

                // Field 2 holds the entered values, and the check box is stored as "1". Field 1
                // keeps its defaults (algorithm 0, object size 10), which shows the values are
                // kept per field.
                Assert.Equal("2", Value(device, "VarFieldAlgorithm2"));
                Assert.Equal("25", Value(device, "VarFieldObjectSize2"));
                Assert.Equal("1", Value(device, "VarFieldShadowThresholdEnable2"));
                Assert.Equal("3", Value(device, "VarFieldShadowThreshold2"));
                Assert.Equal("0", Value(device, "VarFieldAlgorithm1"));
                Assert.Equal("10", Value(device, "VarFieldObjectSize1"));
            }
        }

        [Fact]
        public void ElectricalFunctionSetsPolarityPulseExtensionAndOutputFunctionPerChannel()
        {
            // Seeds channel 2 with IO mode 2; channel 1 keeps the defaults checked at the end.
            DtmHost device = Device("VarChannelIOMode2", "2");
            using (Form form = Gui.Show(device.OpenControl(100)))
            {
                Control page = Gui.OpenPage(form, "Electrical function");
                // Index 1 selects channel 2, whose control carries suffix 1 because the controls
                // count from 0.
                Gui.Choose(Gui.Find<ComboBox>(page, "cmbSelectChannel"), 1);
                Control channel2 = Gui.Find<Control>(page, "ctrlChannelElectricalFunction1");
                Assert.True(channel2.Visible);
                Gui.Choose(Gui.Find<ComboBox>(channel2, "cmbOutputPolarity"), 1);
                Gui.Choose(Gui.Find<ComboBox>(channel2, "cmbOutputFunctionality"), 1);
                Gui.Type(channel2, "txtPulseExtension", "250");
                Gui.Apply(form);

                Assert.Equal("1", Value(device, "VarChannelOutputPolarity2"));
                Assert.Equal("1", Value(device, "VarChannelOutputFunctionality2"));
                Assert.Equal("250", Value(device, "VarChannelPulseExtension2"));
                // Channel 1 keeps polarity 0 and pulse extension 100, so the entries went to
                // channel 2 only.
                Assert.Equal("0", Value(device, "VarChannelOutputPolarity1"));
                Assert.Equal("100", Value(device, "VarChannelPulseExtension1"));
            }
        }

        [Fact]
        public void LogicalFunctionCombinesInvertedInputsWithTheirOperatorsAndShowsTheResult()
        {
            // Channel 1 has four input signals and channel 2 has two, and channel 2's I1/I2
            // operation is preset to 1.
            DtmHost device = Device("VarChannelIOMode1", "2", "VarChannelNumOfSignals1", "4", "VarChannelIOMode2", "2", "VarChannelNumOfSignals2", "2", "VarInputLogOp12_2", "1");
            using (Form form = Gui.Show(device.OpenControl(100)))
            {
                Control page = Gui.OpenPage(form, "Logical function");
                Control channel1 = Gui.Find<Control>(page, "ctrlChannelLogicalFunction0");
                // The output LED's `Value` is read by reflection, so the test needs no
                // compile-time type for it. A value of 2 goes with a true result and 0 with a
                // false one in the traces below.
                Func<Control, int> ledOf = channel => { Control output = Gui.Find<Control>(channel, "ctrlLEDOutput"); return (int)output.GetType().GetProperty("Value").GetValue(output); };
                // `box(i, ...)` takes a zero-based input index, so `box(0, ...)` is input I1.
                Func<int, string, CheckBox> box = (i, name) => Gui.Find<CheckBox>(Gui.Find<Control>(channel1, "ctrlLogicInputSignal" + i), name);
                Func<string, ComboBox> operation = name => Gui.Find<ComboBox>(Gui.Find<Control>(channel1, name), "cmbOperation");

                // (I1 OR NOT I2) XOR (NOT I3 AND NOT I4), tried with I1 set and the others clear
                Gui.Choose(operation("ctrlLogicOperation12"), 1);
                Gui.Choose(operation("ctrlLogicOperation1234"), 2);
                box(0, "chkTest").Checked = true;
                Gui.Pump();
                Assert.Equal(2, ledOf(channel1));
                box(1, "chkInvert").Checked = true;
                // Inverting I2 and I3: (1 OR NOT 0) XOR (NOT 0 AND 0) = 1 XOR 0 = 1, LED still 2.
                box(2, "chkInvert").Checked = true;
                Gui.Pump();
                Assert.Equal(2, ledOf(channel1));
                // Inverting I4 too: (1 NOT-OR...) gives 1 XOR (1 AND 1) = 0, so the LED goes to 0.
                box(3, "chkInvert").Checked = true;
                Gui.Pump();
                Assert.Equal(0, ledOf(channel1));

                // With two inputs the I1/I2 operation gives the result: I1 OR I2, tried with I1 set
                Control channel2 = Gui.Find<Control>(page, "ctrlChannelLogicalFunction1");
                // Channel 2 uses only the preset I1/I2 operation: 1 OR 0 = 1, LED 2.
                Gui.Find<CheckBox>(Gui.Find<Control>(channel2, "ctrlLogicInputSignal0"), "chkTest").Checked = true;
                Gui.Pump();
                Assert.Equal(2, ledOf(channel2));
                Gui.Apply(form);

                // Channel 1's operations are stored as 1 (OR), 0 (AND) and 2 (XOR) for I1/I2,
                // I3/I4 and the combination of both.
                Assert.Equal(new[] { "1", "0", "2" }, new[] { "VarInputLogOp12_1", "VarInputLogOp34_1", "VarInputLogOp1234_1" }.Select(n => Value(device, n)));
                // Input I1 is not inverted, and I2 to I4 are.
                Assert.Equal(new[] { "0", "1", "1", "1" }, Enumerable.Range(1, 4).Select(i => Value(device, "VarInputInvert" + i + "_1")));
            }
        }

        #endregion
    }
}
