/*
 * Log severities as integers, from Fatal at 0 to Debug at 4.
 */
namespace JalraZo.Log
{
    #region LogLevel
    public enum LogLevel
        : int
    {
        Fatal = 0,
        Error = 1,
        Warn = 2,
        Info = 3,
        Debug = 4
    }
    #endregion
}
