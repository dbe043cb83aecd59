/*
 * Throttling filter whose limits come from application configuration. When a setting is absent it
 * falls back to 20 requests per second, 200 per minute, 2000 per hour and 20000 per day. The week
 * limit is left at the default value, per-IP throttling is on unless configured off, and counters
 * are held in a CacheRepository.
 */
using Evsano.Framework.Configuration;
using MvcThrottle;

namespace A4Survey.App_Start.Filters
{
    public class CustomMvcThrottleAttribute: ThrottlingFilter
    {
        public CustomMvcThrottleAttribute()
        {
            var limitSec = ConfigManager.ApplicationConfig.GetInt("LoginRateLimit_RequestPerSecond", 20);
            var limitMin = ConfigManager.ApplicationConfig.GetInt("LoginRateLimit_RequestPerMinute", 200);
            var limitHour = ConfigManager.ApplicationConfig.GetInt("LoginRateLimit_RequestPerHour", 2000);
            var limitDay = ConfigManager.ApplicationConfig.GetInt("LoginRateLimit_RequestPerDay", 20000);
            var limitPerIP = ConfigManager.ApplicationConfig.GetBoolean("LoginRateLimit_PerIP", true);

            // With stacking on, rejected requests still count toward the limits, so a client that
            // keeps sending while blocked stays blocked.
            Policy = new ThrottlePolicy(
                                        limitSec, //second
                                        limitMin, //minute
                                        limitHour, //hour
                                        limitDay, //day
                                        default //default week
                                        )
            {
                IpThrottling = limitPerIP, //throttling per user IP
                StackBlockedRequests = true
            };

            Repository = new CacheRepository();
        }
    }
}
