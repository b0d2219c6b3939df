using CWBaseDefinitions;
using SELBERO.BaseUI;
using Xunit;

namespace SELBERO.BaseUI.Tests
{
    public class ContainerTests
    {
        [Fact]
        public void ManualModeKeepsTheValueUntilTheFrameAppliesOrCancels()
        {
            UiDtm dtm = new UiDtm();
            TestContainer container = TestContainer.Open(dtm);
            // In manual mode an edited value stays in the control, so no WriteGUIValue call may
            // show up until ApplyChanges.
            container.DefaultWriteValueMode = enumWriteValueMode.Manual;

            container.Page.DeviceName.SetValue("R2100");
            Assert.Empty(dtm.Bo.Writes);
            container.CancelChanges();
            // "R2000" is the initial value from UiBo; cancelling puts that value back into the
            // control.
            Assert.Equal("R2000", container.Page.DeviceName.Text);

            container.Page.DeviceName.SetValue("R2200");
            Assert.True(container.ApplyChanges());
            Assert.Equal("R2200", dtm.Bo[Var.VarName].String);
        }

        [Fact]
        public void TextThatIsNoNumberIsNotWrittenToANumber()
        {
            UiDtm dtm = new UiDtm();
            TestContainer container = TestContainer.Open(dtm);

            // "ten" cannot become a number, so VarLevel keeps its initial 5 while the control goes
            // on showing the typed text.
            container.Page.Level.SetValue("ten");

            Assert.Empty(dtm.Bo.Writes);
            Assert.Equal(5, dtm.Bo[Var.VarLevel].Value);
            Assert.Equal("ten", container.Page.Level.Text);
        }

        [Fact]
        public void HandlingAndValidityLockAndHideTheControl()
        {
            UiDtm dtm = new UiDtm();
            TestContainer container = TestContainer.Open(dtm);

            // Only the data objects are changed here, and the bound controls are expected to
            // follow without any further call.
            dtm.Bo[Var.VarName].Handling = HANDLING.HANDLING_READONLY;
            dtm.Bo[Var.VarMode].Validity = false;

            Assert.True(container.Page.DeviceName.ReadOnly);
            Assert.False(container.Page.Mode.Visible);
        }
    }
}
