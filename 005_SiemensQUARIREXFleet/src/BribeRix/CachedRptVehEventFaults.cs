/*
 * Supplies the Crystal Reports cache with RptVehEventFaults documents. CreateReport builds a fresh
 * report on each call and hands it this component's Site, while the fixed properties mark it
 * cacheable with the default timeout and no shared database logon. The setters on these properties
 * ignore their values.
 */
#pragma warning disable 1591

namespace BribeRix {
    using CrystalDecisions.Shared;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using System.ComponentModel;
    using System.Drawing;
    
    
    [ToolboxBitmapAttribute(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedRptVehEventFaults : Component, ICachedReport {
        
        public CachedRptVehEventFaults() {
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable {
            get {
                return true;
            }
            // The setter discards the value, so IsCacheable reads true whatever a designer or
            // caller assigns.
            set {
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo {
            get {
                return false;
            }
            set {
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.TimeSpan CacheTimeOut {
            get {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set {
            }
        }
        
        public virtual ReportDocument CreateReport() {
            RptVehEventFaults rpt = new RptVehEventFaults();
            rpt.Site = this.Site;
            return rpt;
        }
        
        /// <summary>
        /// Returns null for every request, so no request-specific cache key is supplied.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request) {
            return null;
        }
    }
}
