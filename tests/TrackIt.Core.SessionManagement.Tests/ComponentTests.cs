/*
 * Checks how the SessionManagement component is wired together. The checks cover the factory's
 * interceptors and their shared observer, the order of observer callbacks, the saving and reading
 * back of configuration sections, error messages built from an error code, and the instance
 * information the factory reports.
 */
namespace TrackIt.Core.SessionManagement.Tests
{
    using System;
    using System.Linq;
    using TrackIt.Core.ClientSession;
    using TrackIt.Core.Configuration;
    using TrackIt.Framework.Component;
    using Xunit;

    public class ComponentTests : TestBase
    {
        /// <summary>
        /// Assert.Same requires both GetInstance overloads, the default one and the one taking host
        /// and port, to hand back the very same observer object, not two instances of the
        /// configured class.
        /// </summary>
        [Fact]
        public void FactoryGivesInterceptorsSharingTheConfiguredObserver()
        {
            SessionManagement first = SessionManagementFactory.GetInstance();
            SessionManagement second = SessionManagementFactory.GetInstance("localhost", 8080);

            Assert.IsType<SessionManagementInterceptor>(first);
            Assert.IsType<RecordingObserver>(first.Observer);
            Assert.Same(first.Observer, second.Observer);
        }

        [Fact]
        public void ObserverSeesEachCallBeforeAndAfterIt()
        {
            SessionManagement api = SessionManagementFactory.GetInstance();
            RecordingObserver observer = (RecordingObserver)api.Observer;
            // The observer is shared by every instance the factory gives, so calls made through
            // earlier instances are still in its list and must be cleared before the order is
            // checked.
            observer.Calls.Clear();

            // OpenSession runs to the end, Post hook included, before CloseSession starts, which
            // gives the four entries in the order asserted below.
            api.CloseSession(api.OpenSession(Login("tech", "tech")));

            Assert.Equal(new[] { "PreOpenSession", "PostOpenSession", "PreCloseSession", "PostCloseSession" }, observer.Calls);
        }

        [Fact]
        public void SavedConfigurationIsReadBack()
        {
            ConfigurationSection configuration = SessionManagement.Configuration;
            configuration["SessionTimeout"] = "45";
            SessionManagement.SaveConfiguration(configuration);
            ConfigurationSection remote = SessionManagement.RemoteConfiguration;
            remote["Host"] = "helpdesk.local";
            SessionManagement.SaveRemoteConfiguration(remote);

            Assert.Equal("45", SessionManagement.Configuration["SessionTimeout"]);
            // Saving a changed value must keep the two Technician subsections of the configuration
            // intact.
            Assert.Equal(2, SessionManagement.Configuration.GetSections("Technician").Count());
            Assert.Equal("helpdesk.local", SessionManagement.RemoteConfiguration["Host"]);
            // The default stays "20" after "45" was saved, so the defaults are read from a
            // separate source than the saved configuration.
            Assert.Equal("20", SessionManagement.ConfigurationDefault["SessionTimeout"]);
            // The name is matched only up to the comma because the DeploymentSpec holds an
            // assembly-qualified name, which is the type name followed by the assembly.
            Assert.StartsWith("TrackIt.Core.SessionManagement.SessionManagementSecureDelegator,",
                SessionManagement.ConfigurationManager.DeploymentSpec.ImplementationClass);
            // A key that is absent from OtherConfiguration reads as null rather than throwing.
            Assert.Null(SessionManagement.ConfigurationManager.OtherConfiguration["Anything"]);
        }

        [Fact]
        public void ExceptionMessageIsTheCodesDefaultMessageFormatted()
        {
            SessionManagementException exception = new SessionManagementException(
                SessionManagementErrorCode.InvalidLoginInformation, "no login name");

            Assert.Same(SessionManagementErrorCode.InvalidLoginInformation, exception.ErrorCode);
            // The code's default message is used as a format string, and the single argument is
            // put into it through string.Format.
            Assert.Equal("Invalid login information: no login name", exception.Message);
        }

        [Fact]
        public void InstanceInformationNamesComponentClassAndMachine()
        {
            InstanceInformation information = SessionManagementFactory.GetInstanceInformation();

            Assert.Equal("SessionManagement", information.ComponentName);
            // Unlike the DeploymentSpec, this is the type's full name with no assembly part.
            Assert.Equal(typeof(SessionManagementSecureDelegator).FullName, information.ImplementationClass);
            Assert.Equal(Environment.MachineName, information.HostName);
        }
    }
}
