namespace TrackIt.Utility.Common.Logging
{
    /// <summary>
    /// A named category of log entries.
    /// </summary>
    public class LoggingCategory
    {
        /// <summary>
        /// The name of the category.
        /// </summary>
        private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoggingCategory"/> class.
        /// </summary>
        /// <param name="name">The name of the category.</param>
        public LoggingCategory(string name)
        {
            // Stored as given. A null name shows as "[]" in warnings and errors.
            _name = name;
        }

        /// <summary>
        /// Gets the name of the category.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }
    }
}
