namespace TrackIt.Framework.Component
{
    using System;

    /// <summary>
    /// Lifecycle of a TrackIt component.
    /// </summary>
    public interface IComponent : IDisposable
    {
        /// <summary>
        /// Initializes the component.
        /// </summary>
        void OnInit(object initData);

        /// <summary>
        /// Initializes the component with new data.
        /// </summary>
        void OnReinit(object initData);

        /// <summary>
        /// Called after OnInit.
        /// </summary>
        void OnRegister();

        /// <summary>
        /// Releases the component's remote resources.
        /// </summary>
        void OnRelease();

        /// <summary>
        /// Cleans up the component.
        /// </summary>
        void OnDispose();

        /// <summary>
        /// Returns information regarding this instance of the component.
        /// </summary>
        InstanceInformation GetInstanceInformation();

        /// <summary>
        /// Host used when accessing the component.
        /// </summary>
        string Host { get; set; }

        /// <summary>
        /// Port used when accessing the component.
        /// </summary>
        int Port { get; set; }
    }
}
