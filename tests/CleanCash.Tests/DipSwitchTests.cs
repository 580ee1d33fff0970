/*
 * Checks the DipSwitch control through a subclass that can fire a mouse click and read the picture
 * it shows. A click flips Value, swaps the picture and raises DipSwitchChanged with the new
 * position. With PreventClick set, a click changes nothing and raises nothing.
 */
using System.Drawing;
using System.Windows.Forms;

using CleanCash.Controls.DipSwitch;
using Xunit;

namespace CleanCash.Tests
{
    public class DipSwitchTests
    {
        private class ClickableDipSwitch : DipSwitch
        {
            /// <summary>
            /// One left click at point (5, 20), sent straight to OnMouseClick without a form or
            /// message loop.
            /// </summary>
            public void ClickIt() { OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 5, 20, 0)); }
            // The up picture has its dark block in the upper half.
            public bool ShowsUp { get { return ((Bitmap)((PictureBox)Controls[0]).Image).GetPixel(7, 5).R < 128; } }
        }

        [Fact]
        public void Click_TogglesAndRaisesDipSwitchChanged_UnlessPrevented()
        {
            using (ClickableDipSwitch dip = new ClickableDipSwitch())
            {
                eDipSwitchPosition? raised = null;
                dip.DipSwitchChanged += position => raised = position;
                Assert.Equal(eDipSwitchPosition.Up, dip.Value);
                Assert.True(dip.ShowsUp);
                // Assigns the value the switch already has; the click below must still go from Up
                // to Down.
                dip.Value = eDipSwitchPosition.Up;

                dip.ClickIt();
                Assert.Equal(eDipSwitchPosition.Down, dip.Value);
                Assert.False(dip.ShowsUp);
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
