/*
 * Declares the callback signature that passes a dip switch's new eDipSwitchPosition.
 */
namespace CleanCash.Controls.DipSwitch
{
    public delegate void OnDipSwitchChangedHandler(eDipSwitchPosition NewValue);
}
