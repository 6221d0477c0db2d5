/*
 * Holds the logging levels as a nested enum, so Fatal is 0 and Trace is 5.
 */
namespace TelteFen.Tools
{
    public static class eNums
    {
        /// <summary>
        /// Least verbose first.
        /// </summary>
        public enum LoggingLevel
        {
            Fatal,
            Error,
            Warning,
            Info,
            Debug,
            Trace
        }
    }
}
