/*
 * Exercises two directory-side services. The first test builds a phone template in memory, writes
 * it out with GetStream and parses it back, then lets a compiler pick a rule and a dial number for
 * a dialed string. The second test checks that the directory server service hands out one client
 * per session id.
 */
using System;
using System.IO;
using DirectoryServer.PhoneTemplate;
using Torrira.Service;
using Xunit;

namespace Platform.Tests
{
    public class DirectoryJobsTests
    {
        [Fact]
        public void PhoneTemplateRuleSurvivesItsStreamAndPicksTheDialNumber()
        {
            var template = PhoneTemplate.ParseStream(new StringReader(""));
            PhoneTemplateRule local = template.AddNewRule("Local");
            local.Conditions = new System.Collections.Generic.List<string> { "1?" };
            local.Action = "9ABC";

            // The compiler is built from a fresh parse of the template's own GetStream output, so
            // these assertions pass only if the added rule's conditions and action survive that
            // round trip.
            var compiler = new PhoneTemplateCompiler(PhoneTemplate.ParseStream(new StringReader(template.GetStream())));

            // 1555 is expected to match the Local rule's 1? condition. The expected 9155 is the
            // literal 9 followed by the first three dialed digits, one for each of A, B and C.
            PhoneTemplateCompiler.Result result = compiler.Execute("1555");
            Assert.Equal("Local", result.SelectedExpression.Name);
            Assert.Equal("9155", result.DialNumber);
            // 2555 fails the 1? condition and is expected to fall to the rule named
            // DEFAULT_RULE_NAME.
            Assert.Equal(PhoneTemplateRule.DEFAULT_RULE_NAME, compiler.GetMatchingRule("2555").Name);
        }

        [Fact]
        public void DirectoryServiceKeepsOneClientPerSessionAndRefusesSessionZero()
        {
            var service = new DefaultDirectoryServerService();
            // Startup takes the naming service address that each client created afterwards is
            // expected to carry.
            service.Startup("127.0.0.1");

            var client = service.GetDirectoryServer("tester", "system", "s1");
            Assert.Same(client, service.GetDirectoryServer("tester", "system", "s1"));
            Assert.Equal("127.0.0.1", client.NamingServiceAdress);
            // Assert.Throws matches the exact type, so session 0 must raise a plain Exception and
            // not a subclass.
            Assert.Throws<Exception>(() => service.GetDirectoryServer("tester", "system", "0"));

            service.RemoveDirectoryServer("s1");
            // After removal, the two-argument lookup with false returns null for the same session
            // id.
            Assert.Null(service.GetDirectoryServer("s1", false));
        }
    }
}
