using System.Windows.Forms;

using CleanCash.Controls.DipSwitch;
using Xunit;

namespace CleanCash.Tests
{
    public class DipSwitchTests
    {
        private class ClickableDipSwitch : DipSwitch
        {
            public void ClickIt() { OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 5, 20, 0)); }
        }

        [Fact]
        public void Click_TogglesAndRaisesDipSwitchChanged_UnlessPrevented()
        {
            using (ClickableDipSwitch dip = new ClickableDipSwitch())
            {
                eDipSwitchPosition? raised = null;
                dip.DipSwitchChanged += position => raised = position;
                dip.Value = eDipSwitchPosition.Up;

                dip.ClickIt();
                Assert.Equal(eDipSwitchPosition.Down, dip.Value);
                Assert.Equal(eDipSwitchPosition.Down, raised);

                raised = null;
                dip.PreventClick = true;
                dip.ClickIt();
                Assert.Equal(eDipSwitchPosition.Down, dip.Value);
                Assert.Null(raised);
            }
        }
    }
}
