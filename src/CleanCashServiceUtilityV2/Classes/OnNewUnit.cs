/*
 * Both delegates are distinct types from CleanCash's same-shaped OnErrLogReceivedHandler, so
 * neither converts implicitly to it.
 */
namespace CleanCashServiceUtilityV2.Classes
{
    public delegate void OnNewUnit(string OldUnitId, string NewUnitId);
    public delegate void OnErrorLogReceivedHandler();
}
