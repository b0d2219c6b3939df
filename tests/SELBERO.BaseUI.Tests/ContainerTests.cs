using CWBaseDefinitions;
using SELBERO.BaseUI;
using Xunit;

namespace SELBERO.BaseUI.Tests
{
    public class ContainerTests
    {
        [Fact]
        public void PageShowsAndWritesTheBusinessObjectsVariables()
        {
            UiDtm dtm = new UiDtm();
            TestContainer container = TestContainer.Open(dtm);
            TestPage page = container.Page;

            Assert.Equal("R2000", page.DeviceName.Text);
            Assert.Equal("Slow", page.Mode.Text);
            Assert.Equal("Fast", page.Fast.Text);
            Assert.False(page.Fast.Checked);
            Assert.Equal("Mode", page.ModeLabel.Text);

            page.Fast.Checked = true;
            page.DeviceName.SetValue("R2100");
            Assert.Equal(new[] { "VarMode=2", "VarName=R2100" }, dtm.Bo.Writes);
            Assert.Equal(2, dtm.Bo[Var.VarMode].Int);
            Assert.Equal("Fast", page.Mode.Text);

            dtm.Bo[Var.VarMode].Value = 0;
            Assert.Equal("Off", page.Mode.Text);
            Assert.False(page.Fast.Checked);
        }

        [Fact]
        public void ManualModeKeepsTheValueUntilTheFrameAppliesOrCancels()
        {
            UiDtm dtm = new UiDtm();
            TestContainer container = TestContainer.Open(dtm);
            container.DefaultWriteValueMode = enumWriteValueMode.Manual;

            container.Page.DeviceName.SetValue("R2100");
            Assert.Empty(dtm.Bo.Writes);
            container.CancelChanges();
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

            dtm.Bo[Var.VarName].Handling = HANDLING.HANDLING_READONLY;
            dtm.Bo[Var.VarMode].Validity = false;

            Assert.True(container.Page.DeviceName.ReadOnly);
            Assert.False(container.Page.Mode.Visible);
        }
    }
}
