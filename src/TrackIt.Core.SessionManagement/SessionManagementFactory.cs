namespace TrackIt.Core.SessionManagement
{
    using System;
    using System.Diagnostics;
    using TrackIt.Core.Configuration;
    using TrackIt.Core.Credential;
    using TrackIt.Framework.Component;
    using TrackIt.Framework.ErrorHandling;
    using TrackIt.Utility.Common;
    using TrackIt.Utility.Common.Logging;

    /// <summary>
    /// A factory class used to create instances of the SessionManagement class.
    /// A call to the factory method GetInstance(), retrieves an implementation of the
    /// SessionManagement class based on Ramp Configuration.  One for the remote location and one of
    /// the local location.
    /// </summary>
    [DebuggerNonUserCode]
    public static class SessionManagementFactory
    {
        /// <summary>
        /// Indicator to determine if factory is initialized.
        /// </summary>
        private static bool _isInitialized;

        /// <summary>
        /// Full namespace and class name of the implementation of the Session Management wrapper.
        /// </summary>
        private static string _wrapperImplementationClass;

        /// <summary>
        /// Session Management wrapper Type instance.
        /// </summary>
        private static Type _wrapperImplementationClassType;

        /// <summary>
        /// Session Management observer instance.
        /// </summary>
        private static AbstractSessionManagementObserver _observer;

        /// <summary>
        /// Full namespace and class name of the Session Management observer.
        /// </summary>
        private static string _observerClass;

        /// <summary>
        /// Session Management observer Type instance.
        /// </summary>
        private static Type _observerClassType;

        /// <summary>
        /// Read initialization information about the SessionManagement module from the Ramp Configuration.
        /// </summary>
        private static void InitializeDeploymentInformation()
        {
            // Both values come from the deployment spec, which reads the SessionManagement section
            // of the Ramp configuration.
            _wrapperImplementationClass =
                SessionManagement.ConfigurationManager.DeploymentSpec.ImplementationClass;

            _observerClass = SessionManagement.ConfigurationManager.DeploymentSpec.ObserverClass;
        }

        /// <summary>
        /// Returns the instance information of the appropriate instance of the SessionManagement module.
        /// </summary>
        /// <returns>Information regarding the SessionManagement class instance.</returns>
        public static InstanceInformation GetInstanceInformation()
        {
            return GetInstance().GetInstanceInformation();
        }

        /// <summary>
        /// Returns the appropriate instance of the SessionManagement module based on a variety of settings:
        /// Interface Layer, Client Location .
        /// </summary>
        /// <remarks>
        /// This method reads the information set in the SessionManagement Deployment section of the Ramp
        /// Configuration and determines which implementation of the SessionManagement to return as defined
        /// in the passed in parameters.
        /// </remarks>
        /// <returns>Appropriate SessionManagement class instance.</returns>
        public static SessionManagement GetInstance()
        {
            return GetInstance(TrackIt.Framework.Component.ComponentInstanceType.LocalInstance, null, 0);
        }

        /// <summary>
        /// Returns the appropriate instance of the SessionManagement module based on a variety of settings:
        /// Interface Layer, Client Location .
        /// </summary>
        /// <remarks>
        /// This method reads the information set in the SessionManagement Deployment section of the Ramp
        /// Configuration and determines which implementation of the SessionManagement to return as defined
        /// in the passed in parameters.
        /// </remarks>
        /// <returns>Appropriate SessionManagement class instance.</returns>
        public static SessionManagement GetInstance(string host, int port)
        {
            return GetInstance(TrackIt.Framework.Component.ComponentInstanceType.LocalInstance, host, port);
        }

        /// <summary>
        /// Returns the appropriate instance of the SessionManagement module based on a variety of settings:
        /// Interface Layer, Client Location, and the required Component InstanceType.
        /// </summary>
        /// <remarks>
        /// This method reads the information set in the SessionManagement Deployment section of the Ramp
        /// Configuration and determines which implementation of the SessionManagement to return as defined
        /// in the passed in parameters.
        /// </remarks>
        /// <returns>Appropriate SessionManagement class instance.</returns>
        private static SessionManagement GetInstance(
            ComponentInstanceType requestedInstanceType,
            string host,
            int port)
        {
            string componentInstanceType;
            TrackIt.Utility.Common.Stopwatch sw;
            string[] wrapperImplementationClass;
            string wrapperImplementationClassTypeString;
            try
            {
                if (!_isInitialized)
                {
                    // Double-checked lock: the outer test skips locking once set up, and the inner
                    // test stops a thread that waited on the lock from initializing again.
                    lock (FactoryInitializationLock)
                    {
                        if (!_isInitialized)
                        {
                            InitializeDeploymentInformation();

                            // Fails early with a configuration error before any string parsing is
                            // attempted.
                            if (ValueUtility.IsEmptyOrNullString(_wrapperImplementationClass))
                            {
                                throw new ConfigurationException(
                                    ConfigurationErrorCode.ConfigurationBoostrapError,
                                    "Implementation class not specified in configuration.");
                            }

                            // The built type name always ends in "Interceptor".
                            componentInstanceType = ComponentInstanceType.Interceptor.ToString();

                            sw = Log.TraceIn(SessionManagement.ServiceLoggingCategory);

                            // Only the first two comma parts are used (type name and assembly);
                            // any further parts such as version or culture are dropped.
                            wrapperImplementationClass =
                                _wrapperImplementationClass.Split(new char[] { ',' });

                            // Replaces the last segment of the configured type name. Example:
                            // "X.Y.Impl,X.Y" becomes "X.Y.SessionManagementInterceptor,X.Y". A
                            // value with no dot or no comma throws inside this try block and
                            // reaches the caller wrapped as ComponentInitializationError.
                            wrapperImplementationClassTypeString =
                                wrapperImplementationClass[0].Substring(0, wrapperImplementationClass[0].LastIndexOf("."))
                                + ".SessionManagement" + componentInstanceType + "," + wrapperImplementationClass[1];

                            _wrapperImplementationClassType = Type.GetType(wrapperImplementationClassTypeString);

                            if (_wrapperImplementationClassType == null)
                            {
                                throw new ConfigurationException(
                                  ConfigurationErrorCode.ConfigurationBoostrapError,
                                  "Cannot load type: " + wrapperImplementationClassTypeString);
                            }

                            // The observer is optional: with no class configured,
                            // _observerClassType stays null and no observer is attached.
                            if (ValueUtility.IsNotEmptyOrNullString(_observerClass))
                            {
                                _observerClassType = Type.GetType(_observerClass);

                                if (_observerClassType == null)
                                {
                                    throw new ConfigurationException(
                                      ConfigurationErrorCode.ConfigurationBoostrapError,
                                      "Cannot load type: " + _observerClass);
                                }
                            }

                            Log.TraceOut(SessionManagement.ServiceLoggingCategory, sw);
                            // Set only after every step succeeds, so a failed attempt leaves the
                            // flag false and the next call tries again.
                            _isInitialized = true;
                        }
                    }
                }

                SessionManagement api = null;

                if (_wrapperImplementationClassType != null)
                {
                    // A new SessionManagement is created on every call; only the resolved types
                    // and the observer are shared.
                    api = (SessionManagement)Activator.CreateInstance(_wrapperImplementationClassType);
                    // Host is applied only when non-empty and Port only when positive, so
                    // GetInstance() with null and 0 keeps the instance's own defaults.
                    if (ValueUtility.IsNotEmptyOrNullString(host))
                    {
                        api.Host = host;
                    }
                    if (port > 0)
                    {
                        api.Port = port;
                    }
                    // Host and Port are assigned before OnInit runs, so any use of them during
                    // initialization sees the overrides.
                    api.OnInit(null);
                    if (_observerClassType != null)
                    {
                        // One observer instance is created on first use and then shared by every
                        // SessionManagement this factory returns.
                        if (Observer == null)
                        {
                            Observer = (AbstractSessionManagementObserver)Activator.CreateInstance(_observerClassType);
                        }

                        api.Observer = Observer;
                    }
                }

                return api;
            }
            catch (BaseException)
            {
                // Exceptions already of type BaseException propagate unchanged, keeping their
                // stack trace; anything else is logged and wrapped below.
                throw;
            }
            catch (Exception ex)
            {
                Log.Error(SessionManagement.ServiceLoggingCategory, ex);
                throw new SessionManagementException(
                    ex,
                    ErrorCode.ComponentInitializationError);
            }
        }

        /// <summary>
        /// Gets the observer used to log SessionManagement API calls.
        /// </summary>
        private static AbstractSessionManagementObserver Observer
        {
            get
            {
                return _observer;
            }

            set
            {
                _observer = value;
            }
        }

        /// <summary>
        /// Lock based on which a critical section of code should be locked.
        /// </summary>
        private static object FactoryInitializationLock = new object();
    }
}
