/*
 * Binds as the default binder does, then writes the session's time zone onto bound
 * DataTableParamsDTO models.
 */
using A4Survey.StateManagement;
using Evsano.API.Charting;
using Evsano.API.DTO;
using Evsano.Data;
using Evsano.Framework;
using System;
using System.Web.Mvc;

namespace A4Survey.ModelBinder
{
    public class DataTableParamsModelBinder : DefaultModelBinder
    {
        protected override void OnModelUpdated(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            base.OnModelUpdated(controllerContext, bindingContext);
            
            //set the Users Timezone on the Data Table params
            if (bindingContext.ModelType == typeof(DataTableParamsDTO))
            {
                // Only the exact type matches. Derived types are left as bound.
                DataTableParamsDTO model = (DataTableParamsDTO)bindingContext.Model;

                model.UserTimeZone = Context.Current.Session.TimeZone;

            }
        }
    }
}
