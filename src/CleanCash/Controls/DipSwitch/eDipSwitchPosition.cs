/*
 * Two positions of a DIP switch: Down as 0, Up as 1.
 */
namespace CleanCash.Controls.DipSwitch
{
    public enum eDipSwitchPosition
    {
        Down = 0,
        Up = 1
    }
}
