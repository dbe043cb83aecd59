/*
 * Checks that a choice list survives a JSON round trip through JsonChoiceListConverter, and that
 * reading ClientLicense from a value made by Encrypter.Encrypt throws. The constructor touches
 * TestConfig so that its static setup runs before any model code reads settings.
 */
using System;
using System.Linq;
using Evsano.API.Entities;
using Evsano.Model.SAT.Converters;
using Newtonsoft.Json;
using Torrira.SAT.DAL.Entities;
using Xunit;

namespace Evsano.Tests
{
    public class ModelTests
    {
        public ModelTests()
        {
            TestConfig.Use();
        }

        [Fact]
        public void CompiledChoiceListReadsBackItsChoicesAndTexts()
        {
            // The list holds two choices, ids 11 and 12, added in position order. Only the first
            // has an English text, and only the first is visible.
            var list = new ChoiceList { Id = 4, MaxChoicesCodeLength = 2 };
            var yes = new Choice { Id = 11, Value = "1", Position = 1, Visible = true };
            yes.Texts.Add(new ChoiceText { Language = "EN", Text = "Yes" });
            list.AddChoice(yes);
            list.AddChoice(new Choice { Id = 12, Value = "2", Position = 2, Visible = false });

            // The same converter type is given to both the writer and the reader, each built with
            // a null argument, and the list is read back as IChoiceList.
            string json = JsonConvert.SerializeObject(list, new JsonChoiceListConverter(null));
            var copy = JsonConvert.DeserializeObject<IChoiceList>(json, new JsonChoiceListConverter(null));

            Assert.Equal(4, copy.Id);
            Assert.Equal(new[] { "1", "2" }, copy.Choices.Select(c => c.Value).ToArray());
            Assert.Equal("Yes", copy.GetByValue("1").Texts.GetText("EN"));
            // Choice 12 was added with Visible false, so a false flag must survive the round trip.
            Assert.False(copy.GetById(12).Visible);
        }

        [Fact]
        public void LicenceCannotBeReadWithoutTheDeploymentsKeys()
        {
            var licence = new Evsano.Model.EvsanoDatabase.License { Value = Torrira.Util.Encrypter.Encrypt("{}") };
            Assert.ThrowsAny<Exception>(() => licence.ClientLicense);
        }
    }
}
