/*
 * Tests the process-wide service broker and the XML-backed Configuration it serves. UseConfig
 * first initializes the broker with only a ConfigService type, then loads the given XML into that
 * service. Because every test here replaces that shared broker state, these classes belong to the
 * non-parallel broker collection. Dotted keys reach child elements and attributes, repeated
 * elements collect into arrays, and Subset strips a key prefix.
 */
using System;
using System.Collections;
using System.Xml;
using Torrira.Service;
using Xunit;

namespace Platform.Tests
{
    /// <summary>Tests that replace the process-wide service broker run one after the other.</summary>
    [CollectionDefinition("broker", DisableParallelization = true)]
    public class BrokerCollection { }

    [Collection("broker")]
    public class ServiceBrokerTests
    {
        /// <summary>Gives the broker a ConfigService holding these settings, as a program's config section does.</summary>
        internal static void UseConfig(string xml)
        {
            // The broker is rebuilt first so that ConfigService.Instance resolves to a
            // DefaultConfigService, which the cast below requires.
            ServiceBroker.Initialize(new Configuration(new Hashtable
            {
                { "ConfigService.type", "Torrira.Service.DefaultConfigService, Torrira.Service.Config" }
            }));
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            ((DefaultConfigService)ConfigService.Instance).SetConfiguration(new Configuration(doc));
        }

        [Fact]
        public void ConfigServiceServesTheSettingsOfItsConfiguration()
        {
            UseConfig("<config><ServerPort>8070</ServerPort><Db timeout=\"30\">main</Db></config>");

            Assert.Equal(8070, ConfigService.Instance.GetInt("ServerPort"));
            // Db.timeout reads the timeout attribute of the Db element, while a plain Db key reads
            // that element's text.
            Assert.Equal(30, ConfigService.Instance.GetInt("Db.timeout"));
            Assert.Equal("main", ConfigService.Instance.GetString("Db"));
            // A key with no entry returns the supplied default.
            Assert.Equal(5, ConfigService.Instance.GetInt("Missing", 5));
        }

        [Fact]
        public void BrokerFallsBackToTheBackupNameAndRefusesAServiceWithoutType()
        {
            UseConfig("<config><AppName>Reporting</AppName></config>");

            // Looking the service up by the AppName value returns the same instance as the default
            // Instance lookup.
            Assert.Same(ConfigService.Instance, ConfigService.GetInstance("Reporting"));
            // A service name that has no type entry in the broker configuration throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => ServiceBroker.Instance.GetService("NoSuchService"));
        }

        [Fact]
        public void RepeatedElementsAppendAndSubsetStripsThePrefix()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<c><hosts><host>a</host><host>b</host></hosts><db><port>x</port></db></c>");
            var config = new Configuration(doc);

            Assert.Equal(new[] { "a", "b" }, config.GetStringArray("hosts.host"));
            Assert.Equal("x", config.Subset("db").GetString("port"));
            // An unparsable value gives 0, not the default.
            Assert.Equal(0, config.GetInt("db.port", 7));
        }
    }
}
