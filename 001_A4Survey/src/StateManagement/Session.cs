/*
 * Exposes the signed-in user's values as typed properties, each reading or writing one named key
 * of a single IStateProvider on every access, so these objects cache nothing. The Session
 * constructor hands that same provider to six grouping classes, which only split the keys by area.
 * Where a getter passes a second argument to GetValue, that argument is the fallback it supplies.
 */
using System;
using Evsano.Framework;
using Torrira.StateManagement;

namespace A4Survey.StateManagement
{
    /// <summary>
    /// The signed-in user's values, kept in the session store under the keys that the data layer
    /// (MultiModeContext, the context info provider) reads.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// The one store behind every property; two Session objects built over the same provider
        /// see each other's writes.
        /// </summary>
        private readonly IStateProvider state;

        public Session(IStateProvider state)
        {
            this.state = state;
            // Each part gets the same provider, so the keys of all seven classes share one
            // namespace and must stay distinct.
            User = new SessionUser(state);
            Portal = new SessionPortal(state);
            MarketSight = new SessionMarketSight(state);
            CommandCenterUser = new SessionCommandCenterUser(state);
            Login = new SessionLogin(state);
            SAML = new SessionSAML(state);
        }

        public SessionUser User { get; private set; }
        public SessionPortal Portal { get; private set; }
        public SessionMarketSight MarketSight { get; private set; }
        public SessionCommandCenterUser CommandCenterUser { get; private set; }
        public SessionLogin Login { get; private set; }
        public SessionSAML SAML { get; private set; }

        public int ClientId { get => state.GetValue("ClientId", 0); set => state.SetValue("ClientId", value); }
        public string ClientName { get => state.GetValue<string>("ClientName"); set => state.SetValue("ClientName", value); }
        public int PanelId { get => state.GetValue("PanelId", 0); set => state.SetValue("PanelId", value); }
        /// <summary>
        /// Stored under TorriraLanguage, with "en" passed as the fallback.
        /// </summary>
        public string Language { get => state.GetValue("TorriraLanguage", "en"); set => state.SetValue("TorriraLanguage", value); }
        public bool IsSAML { get => state.GetValue("IsSAML", false); set => state.SetValue("IsSAML", value); }
        /// <summary>
        /// The fallback is the enum's zero value; with that stored, HasFlag below is true only for
        /// a zero mode.
        /// </summary>
        public ApplicationMode ApplicationMode { get => state.GetValue("ApplicationMode", default(ApplicationMode)); set => state.SetValue("ApplicationMode", value); }

        /// <summary>The user's time zone; the server's own until one is set.</summary>
        public TimeZoneInfo TimeZone
        {
            get
            {
                // Only the time zone's Id string is stored; an Id unknown to this machine makes
                // FindSystemTimeZoneById throw TimeZoneNotFoundException.
                string id = state.GetValue<string>("TorriraTimeZone");
                return string.IsNullOrEmpty(id) ? TimeZoneInfo.Local : TimeZoneInfo.FindSystemTimeZoneById(id);
            }
            // Assigning null stores null, after which the getter falls back to TimeZoneInfo.Local.
            set => state.SetValue("TorriraTimeZone", value?.Id);
        }

        /// <summary>
        /// True only when every bit of mode is set in the stored mode; passing the zero value
        /// always returns true.
        /// </summary>
        public bool HasFlag(ApplicationMode mode) => ApplicationMode.HasFlag(mode);
    }

    public class SessionUser
    {
        private readonly IStateProvider state;
        public SessionUser(IStateProvider state) { this.state = state; }
        public int Id { get => state.GetValue("UserId", 0); set => state.SetValue("UserId", value); }
        public string Name { get => state.GetValue<string>("TorriraUserName"); set => state.SetValue("TorriraUserName", value); }
        /// <summary>
        /// Kept apart from the command center's flag, which uses the key CommandCenterIsSysAdmin.
        /// </summary>
        public bool IsSysAdmin { get => state.GetValue("IsSysAdmin", false); set => state.SetValue("IsSysAdmin", value); }
    }

    public class SessionPortal
    {
        private readonly IStateProvider state;
        public SessionPortal(IStateProvider state) { this.state = state; }
        public int Id { get => state.GetValue("PortalId", 0); set => state.SetValue("PortalId", value); }
        /// <summary>
        /// A separate key from the session user's UserId, so the two ids can differ.
        /// </summary>
        public int UserId { get => state.GetValue("PortalUserId", 0); set => state.SetValue("PortalUserId", value); }
        public bool PortalMode { get => state.GetValue("PortalMode", false); set => state.SetValue("PortalMode", value); }
    }

    public class SessionMarketSight
    {
        private readonly IStateProvider state;
        public SessionMarketSight(IStateProvider state) { this.state = state; }
        public string AccountId { get => state.GetValue<string>("MarketSightAccountId"); set => state.SetValue("MarketSightAccountId", value); }
        public string UserId { get => state.GetValue<string>("MarketSightUserId"); set => state.SetValue("MarketSightUserId", value); }
    }

    public class SessionCommandCenterUser
    {
        private readonly IStateProvider state;
        public SessionCommandCenterUser(IStateProvider state) { this.state = state; }
        /// <summary>
        /// Every key here carries the CommandCenter prefix, which keeps it apart from the session
        /// user's UserId and IsSysAdmin.
        /// </summary>
        public int Id { get => state.GetValue("CommandCenterUserId", 0); set => state.SetValue("CommandCenterUserId", value); }
        public bool IsSysAdmin { get => state.GetValue("CommandCenterIsSysAdmin", false); set => state.SetValue("CommandCenterIsSysAdmin", value); }
        public string Token { get => state.GetValue<string>("CommandCenterToken"); set => state.SetValue("CommandCenterToken", value); }
        public string Context { get => state.GetValue<string>("CommandCenterContext"); set => state.SetValue("CommandCenterContext", value); }
        public int ContextId { get => state.GetValue("CommandCenterContextId", 0); set => state.SetValue("CommandCenterContextId", value); }
    }

    public class SessionLogin
    {
        private readonly IStateProvider state;
        public SessionLogin(IStateProvider state) { this.state = state; }
        /// <summary>
        /// Both flags are read with false as the fallback.
        /// </summary>
        public bool HasResetPassword { get => state.GetValue("HasResetPassword", false); set => state.SetValue("HasResetPassword", value); }
        public bool HasRegisterEmail { get => state.GetValue("HasRegisterEmail", false); set => state.SetValue("HasRegisterEmail", value); }
    }

    public class SessionSAML
    {
        private readonly IStateProvider state;
        public SessionSAML(IStateProvider state) { this.state = state; }
        /// <summary>
        /// The single sign-on flag itself is Session.IsSAML; these two keys hold only the name and
        /// the context.
        /// </summary>
        public string UserName { get => state.GetValue<string>("SAMLUserName"); set => state.SetValue("SAMLUserName", value); }
        public string Context { get => state.GetValue<string>("SAMLContext"); set => state.SetValue("SAMLContext", value); }
    }
}
