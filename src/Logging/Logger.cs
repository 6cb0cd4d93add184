using System.Diagnostics;

namespace Logging
{
    public enum InternalLogCategory
    {
        Trace,
        Informational
    }

    /// <summary>
    /// The frame's internal log: one line a message to the trace listeners.
    /// </summary>
    public static class Logger
    {
        public static void LogInternalMessage(InternalLogCategory category, string source, string message, string detail)
        {
            Trace.WriteLine(string.Format("{0}\t{1}\t{2}\t{3}", category, source, message, detail));
        }
    }
}
