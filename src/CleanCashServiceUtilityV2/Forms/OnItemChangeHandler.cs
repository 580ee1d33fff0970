/*
 * Declares a callback signature that takes the new item as one string.
 */
namespace CleanCashServiceUtilityV2.Forms
{
    public delegate void OnItemChangeHandler(string NewItem);
}
