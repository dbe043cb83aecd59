/*
 * Sets the default layout page for the views this start page runs ahead of, and exposes the
 * running application object as a global_asax.
 */
namespace ASP
{

public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
{ 
     public _Page_Views__ViewStart_cshtml() 
     { 
     } 
      
     /// <summary> 
     /// Gets the application instance. 
     /// </summary> 
     protected global_asax ApplicationInstance 
     { 
          get 
          { 
               // The cast throws InvalidCastException if the application instance is not a
               // global_asax.
               return ((global_asax)(this.Context.ApplicationInstance)); 
          } 
     } 
      
     /// <summary> 
     /// Executes the RazorView. 
     /// </summary> 
     public override void Execute()
     {
          // Views that run after this page can still replace it by assigning their own Layout.
          Layout = "~/Home/Views/Shared/_Layout.cshtml";
     }
}
}
