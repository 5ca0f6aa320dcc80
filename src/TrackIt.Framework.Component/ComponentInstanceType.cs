namespace TrackIt.Framework.Component
{
    /// <summary>
    /// Kinds of component instances.
    /// </summary>
    public enum ComponentInstanceType
    {
        /// <summary>
        /// An instance running in this process.
        /// </summary>
        LocalInstance,

        /// <summary>
        /// An interceptor wrapping the implementation.
        /// </summary>
        Interceptor
    }
}
