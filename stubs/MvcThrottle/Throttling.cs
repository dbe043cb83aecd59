// Stand-in for the MvcThrottle library, which no registry serves: the members that the portal calls.
// A ThrottlingFilter counts the requests to actions marked [EnableThrottling], per client IP when
// IpThrottling is set, in fixed windows of a second, minute, hour, day and week; a request past a
// window's limit gets QuotaExceededResult (429 by default).
using System;
using System.Net;
using System.Web;
using System.Web.Caching;
using System.Web.Mvc;
using System.Web.Routing;

namespace MvcThrottle
{
    /// <summary>
    /// Only a marker here: MvcThrottle's EnableThrottling attribute also takes per-period limits
    /// for the action it marks, which this stub cannot set, so the policy's limits apply to every
    /// marked action.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public class EnableThrottlingAttribute : Attribute
    {
    }

    public class ThrottlePolicy
    {
        public ThrottlePolicy(long? perSecond = null, long? perMinute = null, long? perHour = null, long? perDay = null, long? perWeek = null)
        {
            Limits = new[] { perSecond, perMinute, perHour, perDay, perWeek };
        }

        internal long?[] Limits { get; private set; }

        public bool IpThrottling { get; set; }

        /// <summary>Blocked requests count against the limits too.</summary>
        public bool StackBlockedRequests { get; set; }
    }

    public interface IThrottleRepository
    {
        /// <summary>Adds by to the counter under the key for the window that ends at expires, and returns it.</summary>
        long Increment(string key, DateTime expires, long by);
    }

    public class CacheRepository : IThrottleRepository
    {
        private static readonly object sync = new object();

        public long Increment(string key, DateTime expires, long by)
        {
            lock (sync)
            {
                long[] counter = HttpRuntime.Cache[key] as long[];
                if (counter == null)
                {
                    counter = new long[1];
                    HttpRuntime.Cache.Insert(key, counter, null, expires, Cache.NoSlidingExpiration);
                }
                counter[0] += by;
                return counter[0];
            }
        }
    }

    public class ThrottlingFilter : ActionFilterAttribute
    {
        private static readonly TimeSpan[] periods = { TimeSpan.FromSeconds(1), TimeSpan.FromMinutes(1), TimeSpan.FromHours(1), TimeSpan.FromDays(1), TimeSpan.FromDays(7) };
        private static readonly string[] periodNames = { "second", "minute", "hour", "day", "week" };

        public ThrottlePolicy Policy { get; set; }

        public IThrottleRepository Repository { get; set; }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var action = filterContext.ActionDescriptor;
            if (Policy == null || Repository == null
                || !(action.IsDefined(typeof(EnableThrottlingAttribute), true) || action.ControllerDescriptor.IsDefined(typeof(EnableThrottlingAttribute), true)))
                return;

            string client = Policy.IpThrottling ? filterContext.HttpContext.Request.UserHostAddress : "*";
            string id = "throttle_" + client + "_" + action.ControllerDescriptor.ControllerName + "_" + action.ActionName;
            DateTime now = DateTime.UtcNow;
            bool blocked = false;
            for (int i = 0; i < periods.Length && !blocked; i++)
            {
                long? limit = Policy.Limits[i];
                if (!limit.HasValue || limit.Value <= 0)
                    continue;
                // Windows start on whole multiples of the period, so a minute window ends at the
                // next whole UTC minute; MvcThrottle instead starts a window at the request that
                // opens its counter.
                long window = now.Ticks / periods[i].Ticks;
                DateTime expires = new DateTime((window + 1) * periods[i].Ticks, DateTimeKind.Utc);
                long requests = Repository.Increment(id + "_" + i + "_" + window, expires, 1);
                if (requests > limit.Value)
                {
                    blocked = true;
                    if (!Policy.StackBlockedRequests)
                        Repository.Increment(id + "_" + i + "_" + window, expires, -1);
                    string message = string.Format("HTTP request quota exceeded! maximum admitted {0} per {1}", limit.Value, periodNames[i]);
                    filterContext.Result = QuotaExceededResult(filterContext.RequestContext, message, (HttpStatusCode)429, Guid.NewGuid().ToString());
                }
            }
        }

        protected virtual ActionResult QuotaExceededResult(RequestContext filterContext, string message, HttpStatusCode responseCode, string requestId)
        {
            return new HttpStatusCodeResult(responseCode, message);
        }
    }
}
