namespace TrackIt.Utility.Common
{
    /// <summary>
    /// Checks on values.
    /// </summary>
    public static class ValueUtility
    {
        /// <summary>
        /// Returns whether the string is null or empty.
        /// </summary>
        public static bool IsEmptyOrNullString(string value)
        {
            // Whitespace counts as content: " " is neither null nor empty.
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Returns whether the string holds at least one character.
        /// </summary>
        public static bool IsNotEmptyOrNullString(string value)
        {
            return !string.IsNullOrEmpty(value);
        }
    }
}
