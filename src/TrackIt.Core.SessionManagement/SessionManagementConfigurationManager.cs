namespace TrackIt.Core.SessionManagement
{
    using System.Diagnostics;
    using TrackIt.Core.Configuration;
    using TrackIt.Framework.Component;

    /// <summary>
    /// Configuration manager.
    /// </summary>
    [DebuggerNonUserCode]
    public class OtherSessionManagementConfiguration : OtherComponentConfiguration
    {
        /// <summary>
        /// Construction.
        /// </summary>
        internal OtherSessionManagementConfiguration()
            : base("TrackIt.Core.SessionManagement")
        {
            // Do nothing.
        }
    }

    #region .NET 2.0

    /// <summary>
    /// ConfigurationManager class.
    /// </summary>
    [DebuggerNonUserCode]
    public class SessionManagementConfigurationManager
    {
        /// <summary>
        /// Construction.
        /// </summary>
        internal SessionManagementConfigurationManager()
        {
            // Do nothing.
        }

        /// <summary>
        /// Stores ComponentDeploymentSpec.
        /// </summary>
        private ComponentDeploymentSpec _componentDeploymentSpec;

        /// <summary>
        /// Gets ComponentDeploymentSpec.
        /// </summary>
        public virtual ComponentDeploymentSpec DeploymentSpec
        {
            get
            {
                // Built on first read and reused for the life of this manager; the property is
                // virtual, so a subclass can supply its own spec.
                if (_componentDeploymentSpec == null)
                {
                    // This name literal must stay identical to the ones given to
                    // OtherSessionManagementConfiguration and SaveConfiguration, so all three
                    // address the same component.
                    _componentDeploymentSpec = new ComponentDeploymentSpec("TrackIt.Core.SessionManagement");
                }

                return _componentDeploymentSpec;
            }
        }

        /// <summary>
        /// Stores OtherSessionManagementConfiguration.
        /// </summary>
        private OtherSessionManagementConfiguration _otherSessionManagementConfiguration;

        /// <summary>
        /// Gets OtherSessionManagementConfiguration.
        /// </summary>
        public virtual OtherSessionManagementConfiguration OtherConfiguration
        {
            get
            {
                // Same lazy pattern as DeploymentSpec: created once, then the cached instance is
                // returned.
                if (_otherSessionManagementConfiguration == null)
                {
                    _otherSessionManagementConfiguration = new OtherSessionManagementConfiguration();
                }

                return _otherSessionManagementConfiguration;
            }
        }

        /// <summary>
        /// Saves the configuration by specifying a component root section.
        /// </summary>
        /// <param name="componentRootSection">Component root section.</param>
        public void SaveConfiguration(ConfigurationSection componentRootSection)
        {
            // Uses the same component name as the getters above; changing one literal without the
            // others splits reads and writes.
            RampComponentConfiguration.SaveComponentConfiguration("TrackIt.Core.SessionManagement",
                componentRootSection);
        }
    }

    #endregion
}
