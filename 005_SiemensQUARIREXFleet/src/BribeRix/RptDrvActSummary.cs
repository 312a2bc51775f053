/*
 * Binds the RptDrvActSummary.rpt layout to a typed Crystal Reports class and wraps it in an
 * ICachedReport component for cached serving. The report class exposes six sections by position.
 * The wrapper returns fixed cache settings, while CreateReport supplies a new, sited report each
 * time.
 */
using System;
using System.ComponentModel;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;

namespace BribeRix
{
	/// <summary>
	/// Summary description for RptDrvActSummary.
	/// </summary>
	public class RptDrvActSummary : ReportClass
	{
		public RptDrvActSummary()
		{
		}

		/// <summary>
		/// Read-only in effect: the empty setter keeps the embedded resource name constant.
		/// </summary>
		public override string ResourceName
		{
			get 
			{ 
				return "RptDrvActSummary.rpt";
			}
			set
			{
				// do nothing
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section1
		{
			get
			{
				return ReportDefinition.Sections[0];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section2
		{
			get
			{
				return ReportDefinition.Sections[1];
			}
		}

		/// <summary>
		/// Named Section6 but returns the third section (index 2); Section3 through Section5 follow
		/// at indexes 3 to 5.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section6
		{
			get
			{
				return ReportDefinition.Sections[2];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section3
		{
			get
			{
				return ReportDefinition.Sections[3];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section4
		{
			get
			{
				return ReportDefinition.Sections[4];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section5
		{
			get
			{
				return ReportDefinition.Sections[5];
			}
		}

	}

	[System.Drawing.ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
	public class CachedRptDrvActSummary : System.ComponentModel.Component, ICachedReport
	{
		public CachedRptDrvActSummary()
		{
		}

		/// <summary>
		/// IsCacheable, ShareDBLogonInfo and CacheTimeOut each return a constant and ignore the
		/// setter, so callers cannot change caching behaviour per instance.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsCacheable 
		{
			get
			{ 
				return true; 
			} 
			set
			{
				// Do nothing
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ShareDBLogonInfo
		{
			get
			{ 
				return false; 
			} 
			set
			{} 
		} 
    
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.TimeSpan CacheTimeOut
		{
			get
			{ 
				return  CachedReportConstants.DEFAULT_TIMEOUT;
			} 
			set
			{} 
		}
    
		/// <summary>
		/// Returns a new instance on each call, sharing this component's Site so designer services
		/// reach the report too.
		/// </summary>
		public virtual ReportDocument CreateReport()
		{
			RptDrvActSummary rptDrvActSummary = new RptDrvActSummary();
			rptDrvActSummary.Site = this.Site;
			return rptDrvActSummary;
		}
    
		/// <summary>
		/// Null means no customized cache key is supplied.
		/// </summary>
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			return null;
		}
	}
}
