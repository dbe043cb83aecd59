/*
 * Presents a respondent listing as a report component that can be cached, for use with the caching
 * report infrastructure. Its caching settings are fixed: cacheable, no shared database logon, and
 * the default cache timeout. CreateReport returns a new report attached to this component's site.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using Torrira.Business;
using Torrira.Data;
using Vx_Common;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Web.Browse
{
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedRespondentListing : Component, ICachedReport
    {
        public virtual bool IsCacheable
        {
            get
            {
                return true;
            }
            set
            {
                // Setters on these properties discard the assigned value, so the getters always
                // return the same fixed values.
                ;
            }
        }
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                return false;
            }
            set
            {
                ;
            }
        }
        public virtual TimeSpan CacheTimeOut
        {
            get
            {

                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
                ;
            }
        }
        public virtual ReportDocument CreateReport()
        {
            ReportDocument report = (new RespondentListing());

            // The new report is given this component's Site so it shares the hosting container.
            report.Site = this.Site;
            return report;
        }
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // Returns null, so no customised cache key is added for any request.
            string key = null;

            return key;
        }
    }
}
