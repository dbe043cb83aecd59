/*
 * Names the tool's controls, from input query to license; the eleven members take the implicit
 * values 0 to 10 in declaration order, so reordering them changes their numbers.
 */
namespace CallaBex.TorriraBase
{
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

    
    }
}
