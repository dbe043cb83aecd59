/*
 * Exposes string entries from a compiled resource set as static properties. Each property asks one
 * shared ResourceManager for the entry whose key matches its own name. The manager is built on
 * first use from a fixed base name and the assembly that holds Types, then kept in a static field.
 * Every lookup passes the optional Culture override. Because both fields are static, setting
 * Culture changes the language of every later read by any caller. Leaving it null lets each read
 * follow the calling thread's UI culture.
 */
namespace Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // The half of Types that its Designer files leave out: ResourceManager, Culture and the entries the code reads.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Types {
        
        /// <summary>
        /// Stays null until the ResourceManager getter first runs, then holds the manager that
        /// every property getter reuses.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// This culture is passed to every GetString call and is null by default. With null,
        /// ResourceManager uses the calling thread's CurrentUICulture and falls back through parent
        /// cultures to the neutral resources.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The class is only read through its static members, so this internal constructor keeps
        /// code in other assemblies from creating instances.
        /// </summary>
        internal Types() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The null check and the store are not locked, so two threads arriving together
                // may each build a manager. Both use the same base name and assembly, and
                // whichever assignment runs last is the one kept.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the manifest name of the embedded resources in the
                    // assembly that defines Types. If no resource set can be found under it for
                    // the neutral culture, GetString throws MissingManifestResourceException
                    // instead of returning text.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evsano.Resources.Types.Types", typeof(Types).Assembly);
                    resourceMan = temp;
                }
                // Later calls skip construction and return the stored manager, so its internal
                // cache of loaded resource sets is kept for the life of the process.
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            // A null return means no override is set, not that lookups fail.
            get {
                return resourceCulture;
            }
            // The setter is static, so one caller's choice affects every thread. Strings already
            // returned keep their old language; only reads made after the change pick up the new
            // culture.
            set {
                // Assigning null again restores per-thread lookup by CurrentUICulture.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each getter below reads its entry fresh on every access, using a key spelled exactly
        /// like the property name. If the key is absent from every culture in the fallback chain,
        /// the getter returns null rather than throwing, so callers that concatenate or format the
        /// value should expect null.
        /// </summary>
        public static string A4SReportTypeCrossTab {
            get {
                return ResourceManager.GetString("A4SReportTypeCrossTab", resourceCulture);
            }
        }
        
        public static string A4SReportTypeOpenEnd {
            get {
                return ResourceManager.GetString("A4SReportTypeOpenEnd", resourceCulture);
            }
        }
        
        public static string A4SReportTypeQuotas {
            get {
                return ResourceManager.GetString("A4SReportTypeQuotas", resourceCulture);
            }
        }
        
        public static string Access {
            get {
                return ResourceManager.GetString("Access", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two ApiKeyLocation entries differ only in suffix, yet each is a separate key.
        /// Renaming one in the resource data without updating its string here makes only that
        /// getter return null.
        /// </summary>
        public static string ApiKeyLocationHeader {
            get {
                return ResourceManager.GetString("ApiKeyLocationHeader", resourceCulture);
            }
        }
        
        public static string ApiKeyLocationQueryParams {
            get {
                return ResourceManager.GetString("ApiKeyLocationQueryParams", resourceCulture);
            }
        }
        
        /// <summary>
        /// Month names are ordinary entries. With Culture left null, reading April on two threads
        /// with different UI cultures can return different text.
        /// </summary>
        public static string April {
            get {
                return ResourceManager.GetString("April", resourceCulture);
            }
        }
        
        public static string Archive {
            get {
                return ResourceManager.GetString("Archive", resourceCulture);
            }
        }
        
        public static string Audio {
            get {
                return ResourceManager.GetString("Audio", resourceCulture);
            }
        }
        
        public static string August {
            get {
                return ResourceManager.GetString("August", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three AuthenticationMethod entries are looked up independently. Adding a fourth
        /// method needs both a new property and a matching key in the resource data.
        /// </summary>
        public static string AuthenticationMethodApiKey {
            get {
                return ResourceManager.GetString("AuthenticationMethodApiKey", resourceCulture);
            }
        }
        
        public static string AuthenticationMethodBasic {
            get {
                return ResourceManager.GetString("AuthenticationMethodBasic", resourceCulture);
            }
        }
        
        public static string AuthenticationMethodNone {
            get {
                return ResourceManager.GetString("AuthenticationMethodNone", resourceCulture);
            }
        }
        
        public static string Bar {
            get {
                return ResourceManager.GetString("Bar", resourceCulture);
            }
        }
        
        public static string Below {
            get {
                return ResourceManager.GetString("Below", resourceCulture);
            }
        }
        
        public static string Bottom {
            get {
                return ResourceManager.GetString("Bottom", resourceCulture);
            }
        }
        
        public static string BranchTo {
            get {
                return ResourceManager.GetString("BranchTo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The BreakdownTimeIntervalTypes entries include Empty alongside Fortnight, Month and
        /// Week. It is fetched the same way as the others and gets no special handling here.
        /// </summary>
        public static string BreakdownTimeIntervalTypesEmpty {
            get {
                return ResourceManager.GetString("BreakdownTimeIntervalTypesEmpty", resourceCulture);
            }
        }
        
        public static string BreakdownTimeIntervalTypesFortnight {
            get {
                return ResourceManager.GetString("BreakdownTimeIntervalTypesFortnight", resourceCulture);
            }
        }
        
        public static string BreakdownTimeIntervalTypesMonth {
            get {
                return ResourceManager.GetString("BreakdownTimeIntervalTypesMonth", resourceCulture);
            }
        }
        
        public static string BreakdownTimeIntervalTypesWeek {
            get {
                return ResourceManager.GetString("BreakdownTimeIntervalTypesWeek", resourceCulture);
            }
        }
        
        /// <summary>
        /// Properties follow ordinal key order, which is why CSV comes before CaseGenerator:
        /// uppercase S (0x53) sorts before lowercase a (0x61). Inserting a new entry by
        /// case-insensitive order would break that pattern.
        /// </summary>
        public static string CSV {
            get {
                return ResourceManager.GetString("CSV", resourceCulture);
            }
        }
        
        public static string CaseGenerator {
            get {
                return ResourceManager.GetString("CaseGenerator", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fourteen ChangeLogEventType entries follow, from Activate to Update. Each one calls
        /// GetString with its own literal key; nothing here builds the key from a prefix and
        /// suffix.
        /// </summary>
        public static string ChangeLogEventTypeActivate {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeActivate", resourceCulture);
            }
        }
        
        public static string ChangeLogEventTypeClear {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeClear", resourceCulture);
            }
        }
        
        public static string ChangeLogEventTypeCompleted {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeCompleted", resourceCulture);
            }
        }
        
        public static string ChangeLogEventTypeCopy {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeCopy", resourceCulture);
            }
        }
        
        public static string ChangeLogEventTypeCreate {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeCreate", resourceCulture);
            }
        }
        
        public static string ChangeLogEventTypeDeactivate {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeDeactivate", resourceCulture);
            }
        }
        
        public static string ChangeLogEventTypeDelete {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeDelete", resourceCulture);
            }
        }
        
        public static string ChangeLogEventTypeDeploy {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeDeploy", resourceCulture);
            }
        }
        
        public static string ChangeLogEventTypeError {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the full compound name FindAndReplace, so the resource entry must match it
        /// exactly, including case.
        /// </summary>
        public static string ChangeLogEventTypeFindAndReplace {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeFindAndReplace", resourceCulture);
            }
        }
        
        public static string ChangeLogEventTypeReset {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeReset", resourceCulture);
            }
        }
        
        public static string ChangeLogEventTypeRestore {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeRestore", resourceCulture);
            }
        }
        
        public static string ChangeLogEventTypeStarted {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeStarted", resourceCulture);
            }
        }
        
        public static string ChangeLogEventTypeUpdate {
            get {
                return ResourceManager.GetString("ChangeLogEventTypeUpdate", resourceCulture);
            }
        }
        
        public static string Column {
            get {
                return ResourceManager.GetString("Column", resourceCulture);
            }
        }
        
        public static string CommandCenter {
            get {
                return ResourceManager.GetString("CommandCenter", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ten CommandCenterReportType entries mirror the three A4SReportType ones for
        /// CrossTab, OpenEnd and Quotas. They are still separate keys, so their translated texts
        /// can differ.
        /// </summary>
        public static string CommandCenterReportTypeCallInbound {
            get {
                return ResourceManager.GetString("CommandCenterReportTypeCallInbound", resourceCulture);
            }
        }
        
        public static string CommandCenterReportTypeCallResult {
            get {
                return ResourceManager.GetString("CommandCenterReportTypeCallResult", resourceCulture);
            }
        }
        
        public static string CommandCenterReportTypeCapiTracking {
            get {
                return ResourceManager.GetString("CommandCenterReportTypeCapiTracking", resourceCulture);
            }
        }
        
        public static string CommandCenterReportTypeCrossTab {
            get {
                return ResourceManager.GetString("CommandCenterReportTypeCrossTab", resourceCulture);
            }
        }
        
        public static string CommandCenterReportTypeMonitoring {
            get {
                return ResourceManager.GetString("CommandCenterReportTypeMonitoring", resourceCulture);
            }
        }
        
        public static string CommandCenterReportTypeOpenEnd {
            get {
                return ResourceManager.GetString("CommandCenterReportTypeOpenEnd", resourceCulture);
            }
        }
        
        public static string CommandCenterReportTypePauseTime {
            get {
                return ResourceManager.GetString("CommandCenterReportTypePauseTime", resourceCulture);
            }
        }
        
        public static string CommandCenterReportTypeProductivity {
            get {
                return ResourceManager.GetString("CommandCenterReportTypeProductivity", resourceCulture);
            }
        }
        
        public static string CommandCenterReportTypeQuestionnaire {
            get {
                return ResourceManager.GetString("CommandCenterReportTypeQuestionnaire", resourceCulture);
            }
        }
        
        public static string CommandCenterReportTypeQuotas {
            get {
                return ResourceManager.GetString("CommandCenterReportTypeQuotas", resourceCulture);
            }
        }
        
        /// <summary>
        /// ComputeVariable and ComputedVariable are distinct keys one letter apart. A typo in
        /// either string silently returns null instead of the neighbour's text.
        /// </summary>
        public static string ComputeVariable {
            get {
                return ResourceManager.GetString("ComputeVariable", resourceCulture);
            }
        }
        
        public static string ComputedVariable {
            get {
                return ResourceManager.GetString("ComputedVariable", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three ConditionType entries are plain strings. Mapping them to actual and/or logic
        /// happens wherever callers use them, not in this class.
        /// </summary>
        public static string ConditionTypeAnd {
            get {
                return ResourceManager.GetString("ConditionTypeAnd", resourceCulture);
            }
        }
        
        public static string ConditionTypeCustom {
            get {
                return ResourceManager.GetString("ConditionTypeCustom", resourceCulture);
            }
        }
        
        public static string ConditionTypeOr {
            get {
                return ResourceManager.GetString("ConditionTypeOr", resourceCulture);
            }
        }
        
        public static string CreatePanelist {
            get {
                return ResourceManager.GetString("CreatePanelist", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last entry. Each new property added after it needs a key in the resource
        /// data spelled exactly like the property, or its getter will return null.
        /// </summary>
        public static string EvsanoSurvey {
            get {
                return ResourceManager.GetString("EvsanoSurvey", resourceCulture);
            }
        }
    }
}
