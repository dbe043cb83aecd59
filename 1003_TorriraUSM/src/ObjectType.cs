namespace Torrira.USM.Model
{
    /// <summary>
    /// The USM object types whose permissions come from the information center (source 2) rather
    /// than from the application hierarchy (source 1); see USMUser's permission lookup.
    /// </summary>
    public enum ObjectType
    {
        APPSPACE = 1,
        EXPORTSCHEDULE = 2
    }
}
