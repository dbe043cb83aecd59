/*
 * Adds a keep-alive filter, built with the cache expiration minutes given to the constructor, to
 * actions in any routed area except "Project". The session must have the command-center mode flag
 * set and a positive client id and command-center user id. Requests without an area data token get
 * no filter.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using A4Survey.StateManagement;
using Evsano.Framework;

namespace A4Survey
{
    public class CommandCenterKeepAliveFilterProvider : IFilterProvider
    {
        private int cacheExpirationMinutes;

        public CommandCenterKeepAliveFilterProvider(int cacheExpirationMinutes)
        {
            this.cacheExpirationMinutes = cacheExpirationMinutes;
        }

        public IEnumerable<Filter> GetFilters(ControllerContext controllerContext, ActionDescriptor actionDescriptor)
        {
            if (controllerContext.RouteData.DataTokens.ContainsKey("Area"))
            {
                Session session = controllerContext.Controller.GetContext()?.Session;
                bool isProjectArea = Convert.ToString(controllerContext.RouteData.DataTokens["Area"]).Equals("Project", StringComparison.CurrentCultureIgnoreCase);

                // A null context leaves the session null, so no filter is returned.
                if (session != null && session.ApplicationMode.HasFlag(ApplicationMode.CommandCenterActive) && session.ClientId > 0 && session.CommandCenterUser.Id > 0 && !isProjectArea)
                {
                    yield return new Filter(new CommandCenterKeepAliveAttribute(cacheExpirationMinutes), FilterScope.Action, null);
                }
            }
        }
    }
}
