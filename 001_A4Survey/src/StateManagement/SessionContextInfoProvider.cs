using Torrira.StateManagement;

namespace A4Survey.StateManagement
{
    /// <summary>The client and user that the data layer works for: those of the signed-in session.</summary>
    public class SessionContextInfoProvider : IContextInfoProvider
    {
        public int ClientId => Context.Current.Session.ClientId;

        public int UserId => Context.Current.Session.User.Id;
    }
}
