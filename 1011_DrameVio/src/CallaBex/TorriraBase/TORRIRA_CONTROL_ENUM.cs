namespace CallaBex.TorriraBase
{
    /// <summary>
    /// Values are implicit 0 to 10 in declaration order; inserting or reordering members renumbers
    /// the rest.
    /// </summary>
    public enum TORRIRA_CONTROL_ENUM
    {
        CONTROL_INPUT_QUERY,
        CONTROL_ADD_SERVICE,
        CONTROL_LINE_GROUP,
        CONTROL_NAMING_SERVICE,
        CONTROL_SERVER_PARAMETERS,
        CONTROL_PROVIDER,
        CONTROL_ABOUTBOX,
        CONTROL_CALL_RESULT,
        CONTROL_ADDDEPENDENCY,
        CONTROL_ANIMATION,
        CONTROL_TORRIRA_LICENSE,
        // The names the configuration controls give the same dialogs (FormGlobal).
        TORRIRA_CONTROL_NONE = CONTROL_INPUT_QUERY,
        ADDTO_SCM_WIZARD = CONTROL_ADD_SERVICE,
        TORRIRA_LINES_GROUP_NODE = CONTROL_LINE_GROUP,
        TORRIRA_NAMING_NODE = CONTROL_NAMING_SERVICE,
        APP_OPTIONS_FORM = CONTROL_SERVER_PARAMETERS,
        TORRIRA_PROVIDER_NEW = CONTROL_PROVIDER,
        APP_ABOUT_FORM = CONTROL_ABOUTBOX,
        TORRIRA_CALL_RESULTS_NODE = CONTROL_CALL_RESULT,
        START_SERVICE_ANIMATION = CONTROL_ANIMATION,
        Win_Service = CONTROL_ANIMATION,
        PRONTO_LICENCE_FORM = CONTROL_TORRIRA_LICENSE

    
    }
}
