namespace Torrira.Installer
{
    /// <summary>
    /// Common torrira installer scripts types
    /// </summary>
    public enum ScriptType
    {
        /// <summary>
        /// Default value of the enum, returned by VersionStep for a step with no scripts.
        /// </summary>
        Unknow = 0, 
        /// <summary>
        /// Create Database
        /// </summary>
        Create = 1, 
        /// <summary>
        /// Update Database 
        /// </summary>
        Update = 2,
        /// <summary>
        /// Special case for scripts that must be executed anytime the database is installed (without incrementing version number)
        /// </summary>
        Always =3,
        /// <summary>
        /// Special case for scripts that must be executed no matter what version number of the database(in the middle)
        /// </summary>
        Mandatory = 4
    }

}
