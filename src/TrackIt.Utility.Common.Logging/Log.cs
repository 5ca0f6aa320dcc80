namespace TrackIt.Utility.Common.Logging
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Writes log entries: traces through System.Diagnostics.Trace, warnings and errors to standard error.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Traces the entry into a block of code.
        /// </summary>
        /// <returns>A started stopwatch to hand to <see cref="TraceOut"/>.</returns>
        public static TrackIt.Utility.Common.Stopwatch TraceIn(LoggingCategory category)
        {
            // A null category throws NullReferenceException here, before anything is written.
            Trace.WriteLine("In", category.Name);
            // Timing starts here. The caller must pass this stopwatch to TraceOut.
            return new TrackIt.Utility.Common.Stopwatch();
        }

        /// <summary>
        /// Traces the exit from a block of code and the time spent in it.
        /// </summary>
        public static void TraceOut(LoggingCategory category, TrackIt.Utility.Common.Stopwatch stopwatch)
        {
            // Fractional milliseconds, such as "Out after 12.5 ms", formatted with the current
            // culture's decimal separator.
            Trace.WriteLine("Out after " + stopwatch.Elapsed.TotalMilliseconds + " ms", category.Name);
        }

        /// <summary>
        /// Writes a warning.
        /// </summary>
        public static void Warn(LoggingCategory category, string message)
        {
            Console.Error.WriteLine("WARN [" + category.Name + "] " + message);
        }

        /// <summary>
        /// Writes an error.
        /// </summary>
        public static void Error(LoggingCategory category, Exception exception)
        {
            // ToString() writes the type, message, stack trace and inner exceptions.
            Console.Error.WriteLine("ERROR [" + category.Name + "] " + exception);
        }
    }
}
