/*
 * Pairs a Crystal Reports report class, bound to the embedded layout RptGAPOverview.rpt, with a
 * cache-aware factory component. The factory's CreateReport builds a new RptGAPOverview and passes
 * its own Site to it. The factory's fixed property values tell the Crystal caching layer three
 * things: the report may be cached, it does not share database logon information, and it expires
 * after the library's default timeout. The report class only names its resource and exposes the
 * definition's sections as typed properties.
 */
namespace BribeRix
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    using System;
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// As a Component, the class can be placed on a designer surface; the toolbox icon is the
    /// report.bmp resource from the assembly that holds ExportOptions.
    /// </summary>
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedRptGAPOverview : Component, ICachedReport
    {
        public CachedRptGAPOverview()
        {
        }

        public virtual ReportDocument CreateReport()
        {
            // Each call returns a new report instance rather than a shared one.
            RptGAPOverview report = new RptGAPOverview();
            // Copying Site puts the report in the same container context as this component; the
            // value is null when the component is not sited.
            report.Site = this.Site;
            return report;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // Returning null supplies no request-specific cache key.
            return null;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                // The setter discards assignments, so this stays true whatever a designer or
                // caller sets.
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
                // Always false; assignments are discarded.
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
                // Always the library default timeout; assignments are discarded.
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
            }
        }
    }

    public class RptGAPOverview : ReportClass
    {
        public override string ResourceName
        {
            get
            {
                // ReportClass loads the layout from the embedded resource with this name, so it
                // must match the .rpt file embedded in the assembly; the setter ignores changes.
                return "RptGAPOverview.rpt";
            }
            set
            {
            }
        }

        /// <summary>
        /// Each SectionN property returns the section at a fixed position in the report definition.
        /// The numbers in the names do not follow those positions: Section8 is index 2 and Section6
        /// is index 3. So the mapping depends on the section order inside the loaded layout.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            get
            {
                return base.ReportDefinition.Sections[0];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section Section2
        {
            get
            {
                return base.ReportDefinition.Sections[1];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section8
        {
            get
            {
                // Position 2 despite the name.
                return base.ReportDefinition.Sections[2];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section6
        {
            get
            {
                return base.ReportDefinition.Sections[3];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section Section3
        {
            get
            {
                return base.ReportDefinition.Sections[4];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section Section9
        {
            get
            {
                return base.ReportDefinition.Sections[5];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get
            {
                return base.ReportDefinition.Sections[6];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section5
        {
            get
            {
                // Position 7, the last section this class exposes.
                return base.ReportDefinition.Sections[7];
            }
        }
    }
}
