namespace Torrira.Agent.Data
{
    /// <summary>
    /// Class containing the DataService class
    /// </summary>
    public class DataManager 
    {
        static MessagingData messagingData = new MessagingData();
        /// <summary>
        /// Gets the messaging data.
        /// </summary>
        /// <value>
        /// The messaging data.
        /// </value>
        public static MessagingData MessagingData
        {
            get { return messagingData; }
        }

        static UserData userData = new UserData();
        /// <summary>
        /// Gets the user data.
        /// </summary>
        /// <value>
        /// The user data.
        /// </value>
        public static UserData UserData
        {
            get { return userData; }
        }
        

        /// <summary>
        /// Initializes the specified database connection string.
        /// </summary>
        /// <param name="_dbConnectionString">The database connection string.</param>
        public static void Initialize(string _dbConnectionString)
        {
            // Both services keep their own static connection string, so each must be initialized;
            // skipping one leaves it querying with an empty string.
            MessagingData.Initialize(_dbConnectionString);
            UserData.Initialize(_dbConnectionString);
        }
      
    }
}
