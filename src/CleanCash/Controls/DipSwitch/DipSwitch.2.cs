using System.Windows.Forms;

namespace CleanCash.Controls.DipSwitch
{
    /// <summary>
    /// Zero is Down, so a default value reads as Down.
    /// </summary>
    public enum eDipSwitchPosition
    {
        Down = 0,
        Up = 1
    }

    /// <summary>
    /// Receives only the new position; the previous one is not passed.
    /// </summary>
    public delegate void OnDipSwitchChangedHandler(eDipSwitchPosition NewValue);
}
