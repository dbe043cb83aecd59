/*
 * Registers custom model binders for TimeSpan and nullable TimeSpan (separate instances of one
 * binder), DataTableParamsDTO and ProntoModel, so MVC uses them whenever an action parameter has
 * one of these types.
 */
using A4Survey.Areas.Project.Models;
using A4Survey.ModelBinder;
using Evsano.API.DTO;
using System;
using System.Web.Mvc;

namespace A4Survey
{
    public class ModelBinderConfig
    {
        internal static void Register()
        {
            ModelBinders.Binders.Add(typeof(TimeSpan), new TimeSpanModelBinder());
            ModelBinders.Binders.Add(typeof(TimeSpan?), new TimeSpanModelBinder());
            ModelBinders.Binders.Add(typeof(DataTableParamsDTO), new DataTableParamsModelBinder());
            ModelBinders.Binders.Add(typeof(ProntoModel), new ModulesViewModelBinder());
        }
    }
}
