using System.ComponentModel.DataAnnotations;
using A4Survey.Areas.Project.Models;
using Evsano.API.Exceptions;
using Evsano.API.Surveys;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Framework;
using Resources;
using Evsano.Framework.Configuration;

namespace A4Survey.ValidationAttributes
{
    /// <summary>
    /// Only applies the required validation when the model has shifts enabled
    /// </summary>
    public class RequiredWithShiftsAttribute : ConditionalRequiredAttribute
    {
        /// <summary>
        /// Only these two model types can turn the requirement on. For any other model it is never
        /// required.
        /// </summary>
        public override bool IsEnabled<TModel>(TModel model)
        {
            ShiftSettingsModel shiftSettingsModel = model as ShiftSettingsModel;
            if (shiftSettingsModel != null)
                return shiftSettingsModel.HasShifts;

            CallBackSettingsModel callbackModel = model as CallBackSettingsModel;
            return ((callbackModel != null) && callbackModel.HasShifts);
        }
    }

    ///<summary>
    ///Only applies the required validation to A4S that are not SaaS
    ///</summary>
    public class RequiredNonSaaSAttribute : ConditionalRequiredAttribute
    {
        /// <summary>
        /// The SaaS setting is read on every validation.
        /// </summary>
        public override bool IsEnabled<TModel>(TModel model)
        {
            return !ConfigManager.ApplicationConfig.IsSaaS;
        }
    }
    
    ///<summary>
    ///Only applies the required validation to SaaS applications
    ///</summary>
    public class RequiredSaaSAttribute : ConditionalRequiredAttribute
    {
        public override bool IsEnabled<TModel>(TModel model)
        {
            return ConfigManager.ApplicationConfig.IsSaaS;
        }
    }
}
