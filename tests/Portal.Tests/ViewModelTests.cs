using System.Collections.Specialized;
using System.Globalization;
using System.Web.Mvc;
using A4Survey.Areas.Project.Models;
using Evsano.API.Projects;
using Xunit;

namespace Portal.Tests
{
    public class ViewModelTests
    {
        // Job 42: the open-ends radio list of a TXT extraction posts the disposition as its number; the task saves it as
        // the member name the TXT adaptor parses (Enum.Parse of OpenEndDisposition), and a saved task shows it again.
        [Fact]
        public void PostedOpenEndDispositionIsSavedAsTheNameTheTxtAdaptorReads()
        {
            var values = new NameValueCollection { { "ExtractTaskConfiguration.OpenEndDispositionValue", "1" } };
            var context = new ModelBindingContext
            {
                ModelName = "ExtractTaskConfiguration",
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(ExtractTaskConfigurationModel)),
                ValueProvider = new NameValueCollectionValueProvider(values, CultureInfo.InvariantCulture),
            };
            var posted = (ExtractTaskConfigurationModel)new DefaultModelBinder().BindModel(new ControllerContext(), context);

            var dto = posted.Convert();

            Assert.Equal("InTheRecord", dto.OpenEndDisposition);
            Assert.Equal(TxtIncludeOpenEnd.InTheRecord, new ExtractTaskConfigurationModel(dto).OpenEndDispositionValue);
        }
    }
}
