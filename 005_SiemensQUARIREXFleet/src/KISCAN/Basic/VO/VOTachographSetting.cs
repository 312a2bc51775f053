/*
 * Groups the tachograph and scanner settings into eight Hashtables of name-value pairs, one flag,
 * three integers and an update stamp. The properties hand out the stored Hashtable references
 * themselves, so adding or changing an entry through a getter changes the table held by this
 * object, and a table set from outside stays shared with its caller. Each table is null until set,
 * so readers must check before looking up a key.
 */
using System;
using System.Collections;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Tachograph and scanner settings. The Hashtables map a setting name to its value;
	/// dtDriverName is the update stamp read when the page was loaded.
	/// </summary>
	public class VOTachographSetting
	{
		/// <summary>
		/// Hashtable keys and values are typed object, so a reader must cast each value back to the
		/// type its writer stored.
		/// </summary>
		private Hashtable m_htFleetSummaryListView;
		private Hashtable m_htDriverOverviewListview;
		private Hashtable m_htAssignment;
		private Hashtable m_htTakeFromPreviousChart;
		private Hashtable m_htAddNewDevice;
		private Hashtable m_htInfrgWarning;
		private Hashtable m_htScanSettings;
		private Hashtable m_htApplyToChartSettings;
		/// <summary>
		/// The flag and the LST integer go together by name only; the integer keeps its value while
		/// the flag is false.
		/// </summary>
		private bool m_bAutomaticAdjustChartOverlapLessThan;
		/// <summary>
		/// The integer settings default to 0 until set.
		/// </summary>
		private int m_iInsufficientBreakWarning;
		private int m_iExcessDailyDrivingWarning;
		private int m_iAutomaticAdjustChartOverlapLessThanLST;
		/// <summary>
		/// DateTime.MinValue until set.
		/// </summary>
		private DateTime m_dtDriverName;

		public Hashtable FleetSummaryListView
		{
			get { return m_htFleetSummaryListView; }
			set { m_htFleetSummaryListView = value; }
		}

		public Hashtable DriverOverviewListview
		{
			get { return m_htDriverOverviewListview; }
			set { m_htDriverOverviewListview = value; }
		}

		public Hashtable Assignment
		{
			get { return m_htAssignment; }
			set { m_htAssignment = value; }
		}

		public Hashtable TakeFromPreviousChart
		{
			get { return m_htTakeFromPreviousChart; }
			set { m_htTakeFromPreviousChart = value; }
		}

		public Hashtable AddNewDevice
		{
			get { return m_htAddNewDevice; }
			set { m_htAddNewDevice = value; }
		}

		public Hashtable InfrgWarning
		{
			get { return m_htInfrgWarning; }
			set { m_htInfrgWarning = value; }
		}

		public Hashtable ScanSettings
		{
			get { return m_htScanSettings; }
			set { m_htScanSettings = value; }
		}

		public Hashtable ApplyToChartSettings
		{
			get { return m_htApplyToChartSettings; }
			set { m_htApplyToChartSettings = value; }
		}

		public bool AutomaticAdjustChartOverlapLessThan
		{
			get { return m_bAutomaticAdjustChartOverlapLessThan; }
			set { m_bAutomaticAdjustChartOverlapLessThan = value; }
		}

		public int InsufficientBreakWarning
		{
			get { return m_iInsufficientBreakWarning; }
			set { m_iInsufficientBreakWarning = value; }
		}

		public int ExcessDailyDrivingWarning
		{
			get { return m_iExcessDailyDrivingWarning; }
			set { m_iExcessDailyDrivingWarning = value; }
		}

		public int AutomaticAdjustChartOverlapLessThanLST
		{
			get { return m_iAutomaticAdjustChartOverlapLessThanLST; }
			set { m_iAutomaticAdjustChartOverlapLessThanLST = value; }
		}

		public DateTime dtDriverName
		{
			get { return m_dtDriverName; }
			set { m_dtDriverName = value; }
		}
	}
}
