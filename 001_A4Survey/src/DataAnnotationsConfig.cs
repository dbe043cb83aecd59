/*
 * Swaps in adapters so that MVC's data-annotation validation for required, required-when and range
 * attributes takes its error text from the ErrorMessages resources when an attribute names none of
 * its own. Initialize registers each attribute type with its adapter. MVC then builds that adapter
 * for each such attribute it meets when creating validators, and the adapter's constructor fills
 * in the defaults before the base adapter makes the client and server rules.
 */
using System.Web.Mvc;

namespace A4Survey
{
    public class DataAnnotationsConfig
    {
        /// <summary>
        /// Each registration replaces the adapter MVC would otherwise use for that attribute type,
        /// so attributes met after this call get the custom adapters below.
        /// </summary>
        internal static void Initialize()
        {
            // Added for replacing localized errors when using remote validation/unobtrusive validation
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(System.ComponentModel.DataAnnotations.RequiredAttribute), typeof(CustomRequiredAttributeAdapter));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(ValidationAttributes.RequiredWhenAttribute), typeof(CustomRequiredWhenAttributeAdapter));
            DataAnnotationsModelValidatorProvider.RegisterAdapter(typeof(System.ComponentModel.DataAnnotations.RangeAttribute), typeof(CustomRangeAttributeAdapter));
        }
    }

    public class CustomRequiredAttributeAdapter : RequiredAttributeAdapter
    {
        public CustomRequiredAttributeAdapter(ModelMetadata metadata, ControllerContext context, System.ComponentModel.DataAnnotations.RequiredAttribute attribute)
        : base(metadata, context, attribute)
        {
            // The ?? keeps any resource type or name already set on the attribute; only unset ones
            // fall back to the RequiredField entry.
            attribute.ErrorMessageResourceType = attribute.ErrorMessageResourceType ?? typeof(Resources.ErrorMessages);
            attribute.ErrorMessageResourceName = attribute.ErrorMessageResourceName ?? "RequiredField";
            // Forced to false, so an empty string fails the check even if the attribute itself
            // allowed empty strings.
            attribute.AllowEmptyStrings = false;
        }
    }

    public class CustomRequiredWhenAttributeAdapter : RequiredAttributeAdapter
    {
        public CustomRequiredWhenAttributeAdapter(ModelMetadata metadata, ControllerContext context, System.ComponentModel.DataAnnotations.RequiredAttribute attribute)
        : base(metadata, context, attribute)
        {
            attribute.ErrorMessageResourceType = attribute.ErrorMessageResourceType ?? typeof(Resources.ErrorMessages);
            attribute.ErrorMessageResourceName = attribute.ErrorMessageResourceName ?? "RequiredField";
            attribute.AllowEmptyStrings = false;
        }
    }

    public class CustomRangeAttributeAdapter : RangeAttributeAdapter
    {
        public CustomRangeAttributeAdapter(ModelMetadata metadata, ControllerContext context, System.ComponentModel.DataAnnotations.RangeAttribute attribute)
        : base(metadata, context, attribute)
        {
            attribute.ErrorMessageResourceType = attribute.ErrorMessageResourceType ?? typeof(Resources.ErrorMessages);
            // Range attributes fall back to the RangeValidation entry; unlike the required
            // adapters, only the message source is changed here.
            attribute.ErrorMessageResourceName = attribute.ErrorMessageResourceName ?? "RangeValidation";
        }
    }

}
