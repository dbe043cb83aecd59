/*
 * Extension methods that HTML-encode or HTML-decode one named property of a question action in
 * place: they read its value, convert it with HttpUtility and write it back.
 */
using System.Linq;
using System.Web;

namespace Evsano.API.Entities
{
   public static class IQuestionAction_Extensions
   {
      public static void EncodeActionProperty(this IQuestionAction action, string property)
      {
         // Names match ignoring case under the current culture; an unknown property leaves the
         // action untouched.
         if (action.Properties.Any(p => p.Name.Equals(property, System.StringComparison.CurrentCultureIgnoreCase)))
            action.SetPropertyValue(property, HttpUtility.HtmlEncode(action.GetPropertyValue(property)));
      }


      public static void DecodeActionProperty(this IQuestionAction action, string property)
      {
         if (action.Properties.Any(p => p.Name.Equals(property, System.StringComparison.CurrentCultureIgnoreCase)))
            action.SetPropertyValue(property, HttpUtility.HtmlDecode(action.GetPropertyValue(property)));
      }
   }
}
