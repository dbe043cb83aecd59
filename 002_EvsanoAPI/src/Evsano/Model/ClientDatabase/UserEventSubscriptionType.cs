namespace Evsano.Model.ClientDatabase
{
    /// <summary>
    /// This enum lists all the type of events a user can subscribe to.
    /// </summary>
    public enum UserEventSubscriptionType
    {
        /// <summary>
        /// Subscription to licensing events, for example when near limit
        /// </summary>
        Licensing,
    }
}
