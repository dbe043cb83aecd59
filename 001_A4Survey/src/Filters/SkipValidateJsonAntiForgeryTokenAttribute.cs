using System;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Filters
{
    /// <summary>
    /// This attribute is used to mark the Controller (used as a method level attribute)
    /// 
    /// It causes the 'CustomFilterProvider' to not enforce the
    /// ValidateJsonAntiForgeryTokenAttribute (this is used when a JSON token is presented via headers)
    /// </summary>
    public class SkipValidateJsonAntiForgeryTokenAttribute : Attribute
    {
    }
}
