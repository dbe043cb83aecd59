/*
 * Runs the config migration on a small web.config written next to the test binaries. It checks
 * that the httpCookies and authentication sections move into their own files and leave
 * configSource attributes behind. It then migrates the same file a second time to check that an
 * already migrated configuration stays as it is. The external files are deleted before the run, so
 * leftovers from an earlier run cannot satisfy the assertions. All three files are deleted
 * afterwards whether or not the assertions pass.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Torrira.ConfigMigrationExternal;
using Xunit;

namespace Library.Tests
{
    public class ConfigMigrationTests
    {
        [Fact]
        public void CookieAndAuthenticationSettingsMoveToExternalFiles()
        {
            // A path without a backslash keeps the external files in the tool's own folder.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string config = Path.Combine(folder, "migrate.web.config");
            string cookies = Path.Combine(folder, "Web.httpCookies.config");
            string authentication = Path.Combine(folder, "Web.authentication.config");
            File.Delete(cookies);
            File.Delete(authentication);
            File.WriteAllText(config, "<configuration><system.web><httpCookies httpOnlyCookies=\"true\" />" +
                                      "<authentication mode=\"Forms\"><forms loginUrl=\"~/Login\" /></authentication></system.web></configuration>");
            try
            {
                // The migration must return 0 for this input before any file content is checked.
                Assert.Equal(0, Util.MigrateConfigToExternelFile(config));

                XElement web = XDocument.Load(config).Root.Element("system.web");
                Assert.Equal("Web.httpCookies.config", (string)web.Element("httpCookies").Attribute("configSource"));
                Assert.Equal("Web.authentication.config", (string)web.Element("authentication").Attribute("configSource"));
                // The authentication element must lose its forms child, because that child now
                // lives only in the external file that is checked two lines below.
                Assert.False(web.Element("authentication").HasElements);
                Assert.Equal("true", (string)XDocument.Load(cookies).Root.Attribute("httpOnlyCookies"));
                Assert.Equal("~/Login", (string)XDocument.Load(authentication).Root.Element("forms").Attribute("loginUrl"));

                // A second run finds the configSource set and leaves everything as it is.
                string migrated = File.ReadAllText(config);
                Util.MigrateConfigToExternelFile(config);
                // Both sides go through XDocument, so the comparison is on the parsed tree and
                // formatting differences in the file text do not count.
                Assert.Equal(XDocument.Parse(migrated).ToString(), XDocument.Load(config).ToString());
            }
            finally
            {
                File.Delete(config);
                File.Delete(cookies);
                File.Delete(authentication);
            }
        }
    }
}
