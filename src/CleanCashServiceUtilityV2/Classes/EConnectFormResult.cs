/*
 * Lists four connect outcomes; with no access modifier the enum is internal.
 */
namespace CleanCashServiceUtilityV2.Classes
{
    enum EConnectFormResult
    {
        Success = 0,
        NoConnection = 1,
        ExitApp = 2,
        Failure = 3
    }
}
