/*
 * Supplies a static method that creates the Project area view-start page.
 */
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_ykysvzgv {
        
        /// <summary>
        /// The constructor is private, so no code outside the class can create an instance.
        /// </summary>
        private FastObjectFactory_app_web_ykysvzgv() {
        }
        
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }
    }
}
