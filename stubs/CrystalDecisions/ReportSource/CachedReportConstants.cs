// Stand-in for the report engine's cache constants (CrystalDecisions.ReportSource.CachedReportConstants).
using System;

namespace CrystalDecisions.ReportSource
{
	public class CachedReportConstants
	{
		/// <summary>
		/// How long a cached report stays valid when a report names no time of its own.
		/// </summary>
		public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(1);
	}
}
