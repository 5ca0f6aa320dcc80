namespace TrackIt.Utility.Common
{
    using System;

    /// <summary>
    /// A stopwatch, started when it is made.
    /// </summary>
    public class Stopwatch
    {
        /// <summary>
        /// The stopwatch underneath.
        /// </summary>
        private System.Diagnostics.Stopwatch _stopwatch = System.Diagnostics.Stopwatch.StartNew();

        /// <summary>
        /// Gets the time since the stopwatch was made.
        /// </summary>
        internal TimeSpan Elapsed
        {
            // Never stopped or reset, so every read gives the time since construction.
            get { return _stopwatch.Elapsed; }
        }
    }
}
