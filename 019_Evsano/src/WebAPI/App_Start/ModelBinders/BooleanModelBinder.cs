/*
 * Binds boolean parameters from loosely written text, accepting true/false, yes/no and 1/0 in any
 * letter case.
 */
using System.Web.Http.Controllers;
using System.Web.Http.ModelBinding;

namespace Evsano.WebAPI.App_Start.ModelBinders
{
    public class BooleanModelBinder : IModelBinder
    {
        public bool BindModel(HttpActionContext actionContext, ModelBindingContext bindingContext)
        {
            var val = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
            if (val != null)
            {
                // For example, "Yes" becomes "yes" and binds true. Any other text, or a missing
                // value, returns false and leaves the model unset, so binding fails instead of
                // guessing.
                switch (val.AttemptedValue.ToLower())
                {
                    case "false":
                    case "no":
                    case "0":
                        bindingContext.Model = false;
                        return true;
                    case "true":
                    case "yes":
                    case "1":
                        bindingContext.Model = true;
                        return true;
                }
            }
            return false;
        }
    }

}
