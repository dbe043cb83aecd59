/*
 * Carries the settings needed to reach a SQL Server: host name, optional named instance, port,
 * user name, password and an integer ID. Each is a plain get/set property without validation.
 */
namespace Torrira.Installer.NS_SqlServerInfo
{
   public class SqlServerInfo
    {
       private int iD;

       private string serverHostName;

       private string userName;

       private string userPWD;

       /// <summary>
       /// Stays null until set; nothing here combines it with the host name.
       /// </summary>
       private string namedInstance;

       /// <summary>
       /// The port is kept as a string, so no numeric range is enforced here.
       /// </summary>
       private string serverPort;

       public  string ServerPort
       {
           get { return serverPort; }
           set { serverPort = value; }
       }
       

       public  string UserPWD
       {
           get { return userPWD; }
           set { userPWD = value; }
       }
       


       public  string UserName
       {
           get { return userName; }
           set { userName = value; }
       }
       

       public  string ServerHostName
       {
           get { return serverHostName; }
           set { serverHostName = value; }
       }
       
       public  string NamedInstance
       {
           get { return namedInstance; }
           set { namedInstance = value; }
       }
      
       
       public  int ID
       {
           get { return iD; }
           set { iD = value; }
       }
     

    }
}
