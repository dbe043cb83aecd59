/*
 * Checks the application settings, the SaaS and custom survey access switches, and the permission
 * cache. TestConfig.Use runs in the constructor, so each test starts from the test settings.
 */
using Evsano.API.Enums.Security;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Framework.StateManagement;
using Xunit;

namespace Evsano.Tests
{
    public class ConfigurationTests
    {
        public ConfigurationTests()
        {
            TestConfig.Use();
        }

        [Fact]
        public void ApplicationConfigReadsItsSettings()
        {
            var config = ConfigManager.ApplicationConfig;
            // GetInt returns the stored value when one exists; the 5 passed is only the fallback.
            Assert.Equal(250, config.GetInt("MaxRows", 5));
            Assert.Equal("Data Source=127.0.0.1;Initial Catalog=Evsano;Integrated Security=True", config.GetConnectionString("Evsano_DBConnectionString"));
            Assert.True(config.ApplicationMode.HasFlag(ApplicationMode.MultiMode));
            Assert.True(config.ApplicationMode.HasFlag(ApplicationMode.SaaS));
        }

        [Fact]
        public void MissingOrUnreadableSettingsFallBackToTheirDefault()
        {
            var config = ConfigManager.ApplicationConfig;
            Assert.Equal(5, config.GetInt("NoSuchSetting", 5));
            // BadNumber is present but not an integer, so the default 7 comes back instead of an
            // exception.
            Assert.Equal(7, config.GetInt("BadNumber", 7));
            Assert.Equal("x", config.GetString("NoSuchSetting", "x"));
            // A missing connection string gives null, since there is no default to pass.
            Assert.Null(config.GetConnectionString("NoSuchConnection"));
        }

        [Fact]
        public void SaaSNeedsItsSecurityAssemblyBesideTheSetting()
        {
            // The setting says SaaS, but Evsano.SaaS.dll is not there: the check stays in force.
            Assert.False(ConfigManager.ApplicationConfig.IsSaaS);
        }

        [Fact]
        public void CustomSurveyAccessIsDisabledWithoutItsDll()
        {
            Assert.False(ConfigManager.CustomAccessModeConfig.IsEnabled);
        }

        [Fact]
        public void PermissionsAreCachedPerUserUntilCleared()
        {
            // An in-memory provider backs the application cache for this test.
            ApplicationCache.Initialize(new Torrira.StateManagement.InMemoryCacheProvider());
            var first = PermissionCache.GetPermissions(42);
            Assert.Same(first, PermissionCache.GetPermissions(42));
            // A call with an ObjectTypes filter is expected to give a different object than the
            // unfiltered call for the same user.
            Assert.NotSame(first, PermissionCache.GetPermissions(42, ObjectTypes.Feature));

            PermissionCache.ClearUserPermissions(42);
            Assert.NotSame(first, PermissionCache.GetPermissions(42));
        }
    }
}
