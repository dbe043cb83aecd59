namespace Resources {
    public partial class Labels {
        
        public static string WorkstationListFolders {
            get {
                return ResourceManager.GetString("WorkstationListFolders", resourceCulture);
            }
        }
        
        public static string WorkstationListName {
            get {
                return ResourceManager.GetString("WorkstationListName", resourceCulture);
            }
        }
        
        public static string WorkstationLists {
            get {
                return ResourceManager.GetString("WorkstationLists", resourceCulture);
            }
        }
        
        public static string WorkstationName {
            get {
                return ResourceManager.GetString("WorkstationName", resourceCulture);
            }
        }
        
        public static string Workstations {
            get {
                return ResourceManager.GetString("Workstations", resourceCulture);
            }
        }
        
        public static string WorkstationType {
            get {
                return ResourceManager.GetString("WorkstationType", resourceCulture);
            }
        }
        
        public static string XPath {
            get {
                return ResourceManager.GetString("XPath", resourceCulture);
            }
        }
        
        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static string YesDisplayMessage {
            get {
                return ResourceManager.GetString("YesDisplayMessage", resourceCulture);
            }
        }
        
        public static string YesRedirectURL {
            get {
                return ResourceManager.GetString("YesRedirectURL", resourceCulture);
            }
        }
    }
}
