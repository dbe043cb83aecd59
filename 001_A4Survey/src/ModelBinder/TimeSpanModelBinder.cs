using System;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System.Diagnostics.Contracts;
using Resources;

namespace A4Survey.ModelBinder
{
    /// <summary>
    /// The spin controls pass the time in this format ("10:26 PM"), so we have to parse it into a strongly typed timespan instance.
    /// </summary>
    public class TimeSpanModelBinder : DefaultModelBinder
    {
        public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            ValueProviderResult valueResult = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);

            if (valueResult != null && !String.IsNullOrEmpty(valueResult.AttemptedValue))
            {
                if (bindingContext.ModelType == typeof(TimeSpan) || bindingContext.ModelType == typeof(TimeSpan?))
                {
                    DateTime value;
                    // Parsed in the current culture, so "10:26 PM" gives 22:26:00 and the date
                    // part is discarded. Unparseable text falls to the base binder.
                    if (DateTime.TryParse(valueResult.AttemptedValue, out value))
                    {
                        return value.TimeOfDay;
                    }
                }
            }

            return base.BindModel(controllerContext, bindingContext);
        }
    }
}
