namespace Torrira.Common.Sql
{
    /// <summary>
    /// A SQL Server as the Directory Server describes it: where it runs, how to log in and its
    /// system database. Implemented by SqlServer.
    /// </summary>
    public interface ISqlServer
    {
        string HostName();
        string NamedInstance();
        int Port();
        string UserName();
        string Password();
        bool UseWindowsAuthentication();
        string SystemDatabase();
        string GetConnectionString(string _database);
        string GetConnectionString(string _database, bool _pooling);
    }
}
