/*
 * Pairs a Crystal Reports report class, bound to the embedded layout RptVehActivitySummary.rpt,
 * with a factory component that the Crystal caching layer can use. CreateReport returns a new
 * report carrying the factory's Site. The remaining factory properties are constants: cacheable,
 * no shared database logon, and the library default timeout. The report class names its resource
 * and maps six section properties onto positions in the report definition.
 */
namespace BribeRix
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    using System;
    using System.ComponentModel;
    using System.Drawing;

    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedRptVehActivitySummary : Component, ICachedReport
    {
        public CachedRptVehActivitySummary()
        {
        }

        public virtual ReportDocument CreateReport()
        {
            // A new instance is built on every call; copying Site keeps it in this component's
            // container context.
            RptVehActivitySummary report = new RptVehActivitySummary();
            report.Site = this.Site;
            return report;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // Null supplies no request-specific cache key.
            return null;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                // Assignments are discarded, so caching stays enabled.
                return true;
            }
            set
            {
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                // Always false; the setter ignores values.
                return false;
            }
            set
            {
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get
            {
                // Fixed to the library default; the setter ignores values.
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
            }
        }
    }

    public class RptVehActivitySummary : ReportClass
    {
        public override string ResourceName
        {
            get
            {
                // Must equal the name of the embedded .rpt resource that ReportClass loads;
                // changes through the setter are ignored.
                return "RptVehActivitySummary.rpt";
            }
            set
            {
            }
        }

        /// <summary>
        /// Section properties index the report definition by position. Section6 is index 2, ahead
        /// of Section3, so the names do not give the order.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            get
            {
                return base.ReportDefinition.Sections[0];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section2
        {
            get
            {
                return base.ReportDefinition.Sections[1];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section Section6
        {
            get
            {
                return base.ReportDefinition.Sections[2];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section Section3
        {
            get
            {
                return base.ReportDefinition.Sections[3];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get
            {
                return base.ReportDefinition.Sections[4];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section Section5
        {
            get
            {
                // Index 5, the last section exposed here.
                return base.ReportDefinition.Sections[5];
            }
        }
    }
}
