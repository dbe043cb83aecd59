/*
 * Creates the model as the concrete type named by the request's ModelName value, provided it is
 * assignable to the declared type.
 */
using System;
using System.Web.Mvc;

namespace A4Survey.ModelBinder
{
    public class ModulesViewModelBinder : DefaultModelBinder
    {
        protected override object CreateModel(ControllerContext controllerContext, ModelBindingContext bindingContext, Type modelType)
        {
            // Passing true makes an unknown type name throw instead of returning null.
            Type viewModel = Type.GetType((string)bindingContext.ValueProvider.GetValue("ModelName").ConvertTo(typeof(string)), true);
            if (!modelType.IsAssignableFrom(viewModel))
            {
                throw new InvalidOperationException("The requested model type is not supported.");
            }

            object model = Activator.CreateInstance(viewModel);
            // Swapping the metadata makes the default binder fill the concrete type's properties,
            // not just the declared type's.
            bindingContext.ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(() => model, viewModel);

            return model;
        }
    }
}
