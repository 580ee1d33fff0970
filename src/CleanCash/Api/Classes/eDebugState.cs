namespace CleanCash.Api.Classes
{
    /// <summary>
    /// Level of a line written by Debug.WriteDebug.
    /// </summary>
    public enum eDebugState
    {
        Info,
        Debug,
        Warning,
        Error
    }
}
