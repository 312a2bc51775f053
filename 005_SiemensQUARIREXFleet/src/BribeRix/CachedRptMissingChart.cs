/*
 * Exposes the RptMissingChart report as a designer component that implements the Crystal Reports
 * ICachedReport interface, so a caching report source can create it and cache it. Its settings are
 * fixed. The three property setters discard what they are given, caching is always on, database
 * logon info is not shared, and the timeout is always CachedReportConstants.DEFAULT_TIMEOUT.
 */
namespace BribeRix {
    using System;
    using System.Drawing;
    using CrystalDecisions.Shared;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.CrystalReports.Engine;
    using System.ComponentModel;

    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedRptMissingChart : Component, ICachedReport {

        public CachedRptMissingChart() {
        }

        // ICachedReport methods for report caching implementation
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable {
            get {
                return true;
            }
            set {
                // do nothing
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo {
            get {
                return false;
            }
            set {
                // do nothing
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut {
            get {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set {
                // do nothing
            }
        }

        /// <summary>
        /// Every call builds a new report and passes this component's Site on to it.
        /// </summary>
        public virtual ReportDocument CreateReport() {
            RptMissingChart rpt = new RptMissingChart();
            rpt.Site = this.Site;
            return rpt;
        }
        
        /// <summary>
        /// Returning null means no customized key is supplied, whatever the request holds.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request) {
            return null;
        }
    }
}
