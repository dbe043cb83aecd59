/*
 * Drives the portal's custom MVC model binders directly, with no request pipeline, by building a
 * binding context over a name-value collection and checking the value each binder returns. Each
 * test picks its binder, target type and posted values. The time and number tests fix the thread
 * culture to en-US before binding, so the expected parse does not depend on the machine running
 * them.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Threading;
using System.Web.Mvc;
using A4Survey.ModelBinder;
using Evsano.API.DTO;
using Xunit;

namespace Portal.Tests
{
    public class ModelBinderTests
    {
        /// <summary>
        /// Builds a binding context as MVC would for one model: metadata for the requested type,
        /// the given prefix as ModelName, and an invariant-culture provider over the values. The
        /// modules and data table tests pass an empty name, so properties are looked up by their
        /// bare names.
        /// </summary>
        static object Bind(IModelBinder binder, Type type, string name, NameValueCollection values)
        {
            var context = new ModelBindingContext
            {
                ModelName = name,
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, type),
                ValueProvider = new NameValueCollectionValueProvider(values, CultureInfo.InvariantCulture),
            };
            return binder.BindModel(new ControllerContext(), context);
        }

        [Fact]
        public void TimeSpanBinderReadsTheSpinControlsTime()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // The 12-hour text "10:26 PM" must come back as 22:26. The target is a nullable
            // TimeSpan, and its boxed result compares equal to a plain TimeSpan.
            Assert.Equal(new TimeSpan(22, 26, 0), Bind(new TimeSpanModelBinder(), typeof(TimeSpan?), "start", new NameValueCollection { { "start", "10:26 PM" } }));
        }

        [Fact]
        public void NumericBinderAcceptsThousandsSeparatorsAndLeavesOtherTextToTheBaseBinder()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // Under en-US the comma is a thousands separator, so "1,234" must bind to the int
            // 1234.
            Assert.Equal(1234, Bind(new NumericVariantModelBinder(), typeof(int), "n", new NameValueCollection { { "n", "1,234" } }));
            // Text with a decimal part is not taken as an int; the expected null is what this bare
            // context yields for "12.5".
            Assert.Null(Bind(new NumericVariantModelBinder(), typeof(int), "n", new NameValueCollection { { "n", "12.5" } }));
        }

        public class BaseModel { public string Name { get; set; } }
        public class DerivedModel : BaseModel { public int Lines { get; set; } }

        [Fact]
        public void ModulesBinderBuildsTheConcreteModelNamedByTheRequestAndRefusesOthers()
        {
            var values = new NameValueCollection { { "ModelName", typeof(DerivedModel).AssemblyQualifiedName }, { "Name", "Dialer" }, { "Lines", "4" } };
            var model = Assert.IsType<DerivedModel>(Bind(new ModulesViewModelBinder(), typeof(BaseModel), "", values));
            Assert.Equal(4, model.Lines);
            Assert.Equal("Dialer", model.Name);

            values["ModelName"] = typeof(Uri).AssemblyQualifiedName;
            // A type named in ModelName that is neither BaseModel nor derived from it, here Uri,
            // must make the binder throw rather than build it.
            Assert.Throws<InvalidOperationException>(() => Bind(new ModulesViewModelBinder(), typeof(BaseModel), "", values));
        }

        [Fact]
        public void DataTableParamsTakeTheSessionTimeZoneOverTheClients()
        {
            var session = PortalTestContext.NewSession();
            session.TimeZone = TimeZoneInfo.FindSystemTimeZoneById("Asia/Tokyo");
            var model = (DataTableParamsDTO)Bind(new DataTableParamsModelBinder(), typeof(DataTableParamsDTO), "", new NameValueCollection { { "UserTimeZone", "UTC" } });
            // The session's zone is UTC+9 while the client posts UTC; the bound parameters must
            // carry the session's 9-hour offset.
            Assert.Equal(TimeSpan.FromHours(9), model.UserTimeZone.BaseUtcOffset);
        }
    }
}
