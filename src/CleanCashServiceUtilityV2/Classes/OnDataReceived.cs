/*
 * Declares a callback signature carrying one string argument, DataText.
 */
namespace CleanCashServiceUtilityV2.Classes
{
    public delegate void OnDataReceived(string DataText);
}
