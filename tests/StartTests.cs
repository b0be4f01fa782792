/*
 * Checks that the factory, given a null engine and an empty Command, returns the
 * CustomBootstrapperApplication that the shipped configuration names.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace CustomBA.Tests
{
    public class StartTests
    {
        [Fact]
        public void FactoryCreatesTheApplicationNamedByTheShippedConfig()
        {
            Command command = new Command();

            IBootstrapperApplication application = new BootstrapperApplicationFactory().Create(null, ref command);

            Assert.IsType<CustomBootstrapperApplication>(application);
        }
    }
}
