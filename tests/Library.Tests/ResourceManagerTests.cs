/*
 * Writes a resource file with a Save entry in EN and FR beside the test binaries. It also writes a
 * ResourceConfig.xml that selects XmlResourcesFetcher, points it at that file, and lists EN,FR
 * with EN as default. It then checks translation through a ResourceManager built with no
 * arguments, and deletes both files afterwards.
 */
using System;
using System.IO;
using Torrira.Resources.ResourceManager;
using Xunit;

namespace Library.Tests
{
    public class ResourceManagerTests
    {
        [Fact]
        public void TokensAreTranslatedFromTheConfiguredXmlResources()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string config = Path.Combine(folder, "ResourceConfig.xml");
            string resources = Path.Combine(folder, "resources.test.xml");
            File.WriteAllText(resources, "<Resources><LingResources>" +
                "<Resource LanguageID=\"EN\" ResourceName=\"Save\">Save</Resource>" +
                "<Resource LanguageID=\"FR\" ResourceName=\"Save\">Enregistrer</Resource>" +
                "</LingResources></Resources>");
            File.WriteAllText(config, "<Config><ResourceProviderConfig>" +
                "<ResourceProviderTypeName>Torrira.Resources.ResourceManager.XmlResourcesFetcher</ResourceProviderTypeName>" +
                "<ResourceProviderAttributs><Attribut name=\"XmlResourceFileName\" value=\"" + resources + "\" /></ResourceProviderAttributs>" +
                "</ResourceProviderConfig><GenericConfig><DefaultResourceLanguage>EN</DefaultResourceLanguage>" +
                "<AvailableLanguages>EN,FR</AvailableLanguages></GenericConfig></Config>");
            try
            {
                var manager = new ResourceManager(new object[0]);
                // Tokens sit between double hashes: ##Save## becomes the FR text even though the
                // language is given as lower-case fr. An unknown ##Missing## keeps its name
                // without the hashes, and a lone ## with no closing pair stays as it is.
                Assert.Equal("<b>Enregistrer</b> Missing ## fr", manager.GetStringTranslated("<b>##Save##</b> ##Missing## ## fr", "fr"));
                // The language argument EN00 still selects the EN text of the token.
                Assert.Equal("Save", manager.GetResource("##Save##", "EN00"));
                // The available languages keep the order of the configured list, EN before FR.
                Assert.Equal(new[] { "EN", "FR" }, new[] { (string)manager.GetAvailableLanguages().GetKey(0), (string)manager.GetAvailableLanguages().GetKey(1) });
            }
            finally
            {
                File.Delete(config);
                File.Delete(resources);
            }
        }
    }
}
