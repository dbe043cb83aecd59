/*
 * Binds int models by parsing the raw text with the current thread culture, so values with group
 * separators bind. Everything else goes to the default binder.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.Mvc;
using System.Threading;

namespace A4Survey.ModelBinder
{
    /// <summary>
    /// Binder that will convert a string to an integer (i.e. parsing "1234" becomes 1234)
    /// </summary>
    public class NumericVariantModelBinder : DefaultModelBinder
    {
        public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            ValueProviderResult valueResult = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);

            //Convert string to number
            if (valueResult != null && !String.IsNullOrEmpty(valueResult.AttemptedValue) && bindingContext.ModelType == typeof(int))
            {
                int number;
                // NumberStyles.Number accepts signs, surrounding whitespace and group separators,
                // so under en-US "1,234" becomes 1234. Empty text, a failed parse or a model type
                // other than int, such as int?, falls back to the base binder.
                if (int.TryParse(valueResult.AttemptedValue, NumberStyles.Number, Thread.CurrentThread.CurrentCulture, out number))
                {
                    return number;
                }
            }

            return base.BindModel(controllerContext, bindingContext);
        }
    }
}
