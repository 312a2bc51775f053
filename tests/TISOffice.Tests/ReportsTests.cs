/*
 * Runs the application's report pages and report queries against fixture rows in its database.
 * Charts clears and then inserts two drivers, two vehicles, six charts (three days for each
 * driver) with their activities, first-day faults and overspeed records, plus one driver group and
 * one vehicle group. Dispose deletes these rows again by the same codes. The UI tests open a page
 * through PageKit, pick site, report and rows in Preview, and read the report's DataTables out of
 * the viewer by reflection; the other tests call BOReports query methods directly and check the
 * DataSets those methods fill. WithSetting, the culture switch and PassiveRestInfringements change
 * shared state only inside try/finally, so the state is restored even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// The driver, vehicle and security reports, each through its page as MainWindow opens it, on
/// known charts of the current month (two drivers, two vehicles, a driver and a vehicle group,
/// three days of charts and activities, written here until an import writes them), asserting the
/// rows the report viewer holds.
/// </summary>
public class ReportsTests : IDisposable
{
	public ReportsTests()
	{
		// Each start of the program begins without the connected-user check (Startup); the
		// login of an earlier test in this process left it on.
		Globals.GetInstance().checkDBValues = false;
	}

	/// <summary>
	/// The first day of the month at the time the type is initialised. All charts and date ranges
	/// are built from it, so Day1.AddDays(2) is the third day.
	/// </summary>
	private static readonly DateTime Day1 = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

	/// <summary>The charts are removed after each test, so that other pages' tests see their own rows only.</summary>
	public void Dispose()
	{
		RemoveCharts();
	}

	private static void RemoveCharts()
	{
		// Child rows are deleted before the rows they refer to: first activities, centre, faults
		// and history by chart code, then group links, then drivers, vehicles and the transport
		// type. The range 9301-9313 covers every chart code Charts creates.
		foreach (string sql in new string[] {
			"DELETE FROM KT_CHART_ACTIVITY WHERE KF_CHART_CODE BETWEEN 9301 AND 9313",
			"DELETE FROM KT_CHART_CENTER WHERE KF_CHART_CODE BETWEEN 9301 AND 9313",
			"DELETE FROM KT_CHART_FAULTS WHERE KF_CHART_CODE BETWEEN 9301 AND 9313",
			"DELETE FROM KT_CHART_HISTORY WHERE KF_CHART_CODE BETWEEN 9301 AND 9313",
			"DELETE FROM KT_OVERSPEED_PROTOCOL WHERE KF_DRV_CODE IN (9101, 9102)",
			"DELETE FROM KT_CHART_DRIVER_VEHICLE WHERE KF_CHART_CODE BETWEEN 9301 AND 9313",
			"DELETE FROM KT_DRIVER_CONFIG_GROUP WHERE KF_DRV_CODE IN (9101, 9102)",
			"DELETE FROM KT_VEHICLE_CONFIG_GROUP WHERE KF_VEH_CODE IN (9201, 9202)",
			"DELETE FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE IN ('RPT-DG', 'RPT-VG')",
			"DELETE FROM KT_DRIVER WHERE KF_DRV_CODE IN (9101, 9102)",
			"DELETE FROM KT_VEHICLE WHERE KF_VEH_CODE IN (9201, 9202)",
			"DELETE FROM KT_TRANSPORT_TYPE WHERE KF_TRANS_TYPE_CODE = 91" })
			PageKit.Query(sql, false);
	}

	/// <summary>Drivers 9101/9102 drive vehicles 9201/9202 on days 1-3; driver 9101 and vehicle 9201 are in a group.</summary>
	private static void Charts()
	{
		// Deleting first lets a test run even when rows from an earlier aborted run are still
		// present.
		RemoveCharts();
		for (int n = 1; n <= 2; n++)
		{
			PageKit.Query("INSERT INTO KT_DRIVER (KF_DRV_CODE, KF_SUR_NM, KF_FOR_NM, KF_DRV_ID_NO, KF_SITE_CODE, KF_HIRING_DT, KF_LEAVING_DT, KF_STATUS) VALUES (@P0, @P1, @P2, @P3, 1, @P4, @P5, 1)",
				false, 9100 + n, n == 1 ? "Ash" : "Birch", "Rpt", "RPT-D" + n, new DateTime(2000, 1, 1), new DateTime(2099, 12, 31));
			PageKit.Query("INSERT INTO KT_VEHICLE (KF_VEH_CODE, KF_VEH_ID_NO, KF_VEH_REG_NO, KF_SITE_CODE, KF_TRANSPORT_TYPE_CODE) VALUES (@P0, @P1, @P2, 1, 91)",
				false, 9200 + n, "RPT-V" + n, "RPT " + n);
			for (int d = 0; d < 3; d++)
			{
				// n = 1 gives charts 9301-9303 and n = 2 gives 9311-9313, so the tens digit
				// separates the two drivers.
				int chart = 9300 + 10 * (n - 1) + d + 1;
				// Chart times are minutes from midnight: 360 is 06:00 and 1080 is 18:00, a 12-hour
				// shift.
				PageKit.Query("INSERT INTO KT_CHART_DRIVER_VEHICLE (KF_CHART_CODE, KF_DRV_CODE, KF_VEH_CODE, KF_CHART_ST_DT, KF_CHART_ST_TM, KF_CHART_FN_DT, KF_CHART_FN_TM, KF_SOURCE_DC, KF_SLOT) VALUES (@P0, @P1, @P2, @P3, 360, @P3, 1080, 'Y', 0)",
					false, chart, 9100 + n, 9200 + n, Day1.AddDays(d));
				// The totals match the activities inserted below: driving 240 + 300 = 540, work
				// 60, availability 30, rest 45 + 45 = 90, and distance 400 from the two 200-unit
				// drives.
				PageKit.Query("INSERT INTO KT_CHART_CENTER (KF_CHART_CODE, KF_CHART_READ_DATE, KF_ST_ODO, KF_FN_ODO, KF_DRV_DST, KF_TOT_DRIVING, KF_TOT_ACTIVE, KF_TOT_PASSIVE, KF_TOT_RESTING) VALUES (@P0, @P1, 1000, 1400, 400, 540, 60, 30, 90)",
					false, chart, Day1.AddDays(d));
				PageKit.Query("INSERT INTO KT_CHART_HISTORY (KF_CHART_CODE, KF_ACT_ST_DT, KF_DRV_CODE, KF_VEH_CODE, KF_CHART_ST_DT, KF_CHART_ST_TM, KF_CHART_FN_DT, KF_CHART_FN_TM, KF_CHART_READ_DATE, KF_TOT_DRIVING, KF_TOT_ACTIVE, KF_TOT_PASSIVE, KF_TOT_RESTING, KF_DST_SPLIT) VALUES (@P0, @P3, @P1, @P2, @P3, 360, @P3, 1080, @P3, 540, 60, 30, 90, 400)",
					false, chart, 9100 + n, 9200 + n, Day1.AddDays(d));
				// Only the first day gets a fault and an overspeed record, so each driver has
				// exactly one of each.
				if (d == 0)
				{
					// The fault runs from minute 400 to 410, and @P3 and @P4 carry the matching
					// date-times.
					PageKit.Query("INSERT INTO KT_CHART_FAULTS (KF_CHART_CODE, KF_FAULT_ID, KF_EVENT_START_DT, KF_EVENT_START_TM, KF_EVENT_END_DT, KF_EVENT_END_TM, KF_VEH_CODE, KF_DRV_CODE) VALUES (@P0, '7', @P3, 400, @P4, 410, @P2, @P1)",
						false, chart, 9100 + n, 9200 + n, Day1.AddMinutes(400), Day1.AddMinutes(410));
					PageKit.Query("INSERT INTO KT_OVERSPEED_PROTOCOL (KF_DRV_CODE, KF_VEH_CODE, KF_EVNT_ST_DT, KF_EVNT_ED_DT, KF_MAX_SPD, KF_AVG_SPD, KF_REC_PURPOSE_DEC) VALUES (@P0, @P1, @P2, @P3, 98, 92, '0')",
						false, 9100 + n, 9200 + n, Day1.AddHours(7), Day1.AddHours(7).AddMinutes(2));
				}
				// driving, work (2), availability (3), two equal rests, driving
				int[,] acts = { { 1, 360, 240 }, { 2, 600, 60 }, { 3, 660, 30 }, { 4, 690, 45 }, { 4, 735, 45 }, { 1, 780, 300 } };
				// Each row is type, start minute and duration, and each start follows on from the
				// last: 360 + 240 = 600, 600 + 60 = 660, and so on up to 780 + 300 = 1080. Only
				// the driving rows carry a distance, 200 each.
				for (int a = 0; a < acts.GetLength(0); a++)
					PageKit.Query("INSERT INTO KT_CHART_ACTIVITY (KF_CHART_CODE, KF_ACT_TYPE, KF_ACT_ST_DT, KF_ACT_ST_TM, KF_ACT_DUR, KF_ACT_DST, KF_SPLIT_FLAG, KF_SLOT) VALUES (@P0, @P1, @P2, @P3, @P4, @P5, 0, 0)",
						false, chart, acts[a, 0], Day1.AddDays(d), acts[a, 1], acts[a, 2], acts[a, 0] == 1 ? 200 : 0);
			}
		}
		PageKit.Query("INSERT INTO KT_TRANSPORT_TYPE (KF_TRANS_TYPE_CODE, KF_TRANS_TYPE_DESC) VALUES (91, 'Report lorries')", false);
		PageKit.Query("INSERT INTO KT_CONFIGURATION_GROUP (KF_GROUP_CODE, KF_GROUP_DESC, KF_GROUP_TYPE) VALUES ('RPT-DG', 'Report drivers', 2)", false);
		PageKit.Query("INSERT INTO KT_CONFIGURATION_GROUP (KF_GROUP_CODE, KF_GROUP_DESC, KF_GROUP_TYPE) VALUES ('RPT-VG', 'Report vehicles', 1)", false);
		// The database generates the group ids, so the membership rows select them by group code.
		PageKit.Query("INSERT INTO KT_DRIVER_CONFIG_GROUP (KF_DRV_CODE, KF_GROUP_ID) SELECT 9101, KF_GROUP_ID FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE = 'RPT-DG'", false);
		PageKit.Query("INSERT INTO KT_VEHICLE_CONFIG_GROUP (KF_VEH_CODE, KF_GROUP_ID) SELECT 9201, KF_GROUP_ID FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE = 'RPT-VG'", false);
	}

	/// <summary>The tables of the report the named viewer shows (null when it shows none).</summary>
	private static List<DataTable> Viewer(string name)
	{
		// The viewer is looked up by name and its ReportSource is read through reflection. A null
		// source means nothing was previewed.
		object report = PageKit.Find(name).GetType().GetProperty("ReportSource").GetValue(PageKit.Find(name), null);
		if (report == null)
			return null;
		// GetField does not return private fields declared on a base class, so the loop climbs the
		// base types until one of them declares m_Tables.
		for (Type t = report.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField("m_Tables", BindingFlags.Instance | BindingFlags.NonPublic);
			if (f != null)
				return (List<DataTable>)f.GetValue(report);
		}
		return null;
	}

	/// <summary>Picks the first site, the report (its text key) and the list rows whose column key is in ids, and previews it.</summary>
	private static void Preview(string list, string combo, string report, string button, int key, params string[] ids)
	{
		ComboBox site = PageKit.Find<ComboBox>("m_cboSite");
		// Setting SelectedIndex to its current value raises no change event. The site is therefore
		// moved off index 1 first, so the next line reloads the page's lists.
		if (site.SelectedIndex == 1)
			site.SelectedIndex = 0;
		site.SelectedIndex = 1;
		PageKit.Wait(100);
		ComboBox box = PageKit.Find<ComboBox>(combo);
		// Report types are matched by their localised text rather than by key. FindStringExact
		// returns -1 when nothing matches, which clears the selection.
		box.SelectedIndex = box.FindStringExact(Text(report));
		PageKit.Wait(100);
		ListView lvw = PageKit.Find<ListView>(list);
		// Every row is set, so rows ticked by an earlier preview on the same page are unticked.
		// key selects the subitem compared with ids: 3 for driver codes and 1 for vehicle
		// registrations.
		foreach (ListViewItem item in lvw.Items)
			item.Checked = Array.IndexOf(ids, item.SubItems[key].Text) >= 0;
		PageKit.Click(button);
		// These waits give the page's handlers time to run before the next step reads their
		// result.
		PageKit.Wait(300);
	}

	private static string Text(string key) { return ResourceHandler.GetValue(key, Globals.GetInstance().Culture); }

	/// <summary>Opens the page of the menu entry, previews the report for the listed rows and returns the viewer's tables.</summary>
	private static List<DataTable> Report(string menu, string report, params string[] ids)
	{
		bool drivers = menu == "DriverReports";
		PageKit.Open(menu);
		if (drivers)
			Preview("m_lvwDriverList", "m_cboDriverReportType", report, "m_cmdPrint", 3, ids);
		else
			Preview("m_lvwVehicleList", "m_cboVehicleReportType", report, "m_cmdPreview", 1, ids);
		// Only the daily driver activity protocol uses the second viewer. Any exception while
		// reading becomes null, so that Table can report the failure together with the collected
		// messages.
		try { return Viewer(report == "DriverReport.DailyDriverActivityProtocol" ? "m_crystalReportViewer1" : "m_crystalReportViewer"); }
		catch (Exception) { return null; }
	}

	private static DataTable Table(List<DataTable> tables, string name)
	{
		// On failure the assertion text lists every message PageKit collected, which shows why no
		// report appeared.
		Assert.True(tables != null, "no report shown; messages: " + string.Join(" | ", PageKit.Messages));
		foreach (DataTable t in tables)
			if (t.TableName == name)
				return t;
		throw new Exception("no table " + name);
	}

	[Fact]
	public void DriverActivityReportsSumTheDaysOfTheCharts()
	{
		PageKit.Run(() =>
		{
			Charts();
			// Two drivers × three days gives six rows, and every row must have its date filled in.
			DataTable protocol = Table(Report("DriverReports", "DriverReport.DriverActivityProtocol", "9101", "9102"), "KT_DRIVER_OVERVIEW");
			Assert.Equal(6, protocol.Rows.Count);
			Assert.All(protocol.Rows.Cast<DataRow>(), r => Assert.NotEqual("", Convert.ToString(r["KF_DATE"])));
			// The 60 and 30 minutes of work and availability appear in hours:minutes form.
			Assert.All(protocol.Rows.Cast<DataRow>(), r => Assert.Equal("01:00,00:30", r["TotAct"] + "," + r["TotPass"]));
			// one row a day: work (type 2) and availability (type 3) apart, both rests counted
			DataTable period = Table(Report("DriverReports", "DriverReport.DriverActivitySpecialPeriodProtocol", "9101", "9102"), "V_DRIVER_OVERVIEW");
			Assert.Equal(6, period.Rows.Count);
			foreach (DataRow r in period.Rows)
			{
				// 540 is the sum of the 240-minute and 300-minute drives.
				Assert.Equal(540, Convert.ToInt32(r["TotDrv"]));
				Assert.Equal(60, Convert.ToInt32(r["TotAct"]));
				Assert.Equal(30, Convert.ToInt32(r["TotPass"]));
				Assert.Equal(90, Convert.ToInt32(r["TotRest"]));
			}
		});
	}

	[Fact]
	public void DailyDriverActivityProtocolOfIndividualDrivers()
	{
		PageKit.Run(() =>
		{
			Charts();
			DataTable rows = Table(Report("DriverReports", "DriverReport.DailyDriverActivityProtocol", "9101"), "V_DDAP1");
			// One driver over three days × six activities gives 18 rows.
			Assert.Equal(18, rows.Rows.Count);
			// 10:00 is minute 600, the type 2 work activity, which shows as A with 60 minutes.
			// 11:00 is minute 660, the availability, which shows as P.
			DataRow work = rows.Select("ST = '10:00'")[0];
			Assert.Equal("A", Convert.ToString(work["Act"]));
			Assert.Equal(60, Convert.ToInt32(work["AT"]));
			Assert.Equal("P", Convert.ToString(rows.Select("ST = '11:00'")[0]["Act"]));
		});
	}

	/// <summary>The driver report's CSV of the listed drivers, saved where the save dialog is told; its lines.</summary>
	private static string[] DriverCsv(string report, params string[] ids)
	{
		// The path is fixed and deleted first, so a file left from an earlier run cannot satisfy
		// the read.
		string file = Path.Combine(Path.GetTempPath(), "reports-test.csv");
		File.Delete(file);
		// The callback fills in any form shown during the click. It types the path into the last
		// editable combo box and presses the button whose text is Save once the & mnemonic is
		// removed.
		PageKit.Answer = form =>
		{
			PageKit.All(form).OfType<ComboBox>().Last(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
			PageKit.All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
			return true;
		};
		PageKit.Open("DriverReports");
		Preview("m_lvwDriverList", "m_cboDriverReportType", report, "m_cmdGenerateCSV", 3, ids);
		// The success message is asserted before the file is read.
		Assert.Contains(Text("DriverReport.CSVSuccessful"), PageKit.Messages);
		return File.ReadAllLines(file);
	}

	[Fact]
	public void DriverActivityProtocolCsvWritesADayALine()
	{
		PageKit.Run(() =>
		{
			Charts();
			// Only data lines contain ",RPT-D", so header lines and lines for other drivers are
			// dropped.
			string[] days = DriverCsv("DriverReport.DriverActivityProtocol", "9101", "9102").Where(l => l.Contains(",RPT-D")).ToArray();
			Assert.Equal(6, days.Length);
			// reference, name, start and end, shift and driving, ..., distance and average speed
			Assert.All(days, l => Assert.Matches(",RPT-D[12],(Ash|Birch) Rpt,06:00,18:00,12:00,09:00,.*,400,44,$", l));
		});
	}

	[Fact]
	public void DailyDriverActivityProtocolCsvHoldsEveryTickedDriver()
	{
		PageKit.Run(() =>
		{
			Charts();
			string[] lines = DriverCsv("DriverReport.DailyDriverActivityProtocol", "9101", "9102");
			// Each driver gets 18 lines: three days × six activities.
			Assert.Equal(18, lines.Count(l => l.Contains(",Ash Rpt,")));
			Assert.Equal(18, lines.Count(l => l.Contains(",Birch Rpt,")));
		});
	}

	[Fact]
	public void DriverTachographChartSummaryCsvWritesAChartALine()
	{
		PageKit.Run(() =>
		{
			Charts();
			string[] charts = DriverCsv("DriverReport.DriverTachographChartSummaryReport", "9101", "9102").Where(l => l.StartsWith("RPT-D")).ToArray();
			Assert.Equal(6, charts.Length);
			// reference, name, day and date, vehicle, start, finish and shift time, odometer start and end
			Assert.All(charts, l => Assert.Matches("^RPT-D([12]),(Ash|Birch) Rpt,\\w+,\\d\\d-\\w+,RPT \\1,06:00,18:00,12:00,1000,1400,", l));
		});
	}

	[Fact]
	public void DriverListAndGroupReportsListTheDrivers()
	{
		PageKit.Run(() =>
		{
			Charts();
			DataTable list = Table(Report("DriverReports", "DriverReport.DriverListReport"), "KT_DRIVER");
			// The list includes every driver in the database, so only the two fixture drivers are
			// counted, by their RPT-D ids.
			Assert.Equal(2, list.Select("KF_DRV_ID_NO LIKE 'RPT-D*'").Length);
			DataTable groups = Table(Report("DriverReports", "DriverReport.DriverGroupList"), "KT_DRIVER_CONFIG_GROUP");
			// The group report is compared with the whole table's row count, because rows of other
			// groups may also exist.
			Assert.Equal(Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_DRIVER_CONFIG_GROUP", false)), groups.Rows.Count);
		});
	}

	[Fact]
	public void DriverEventsAndHoursLawReports()
	{
		PageKit.Run(() =>
		{
			Charts();
			DataTable faults = Table(Report("DriverReports", "DriverReport.DriverEventAndFaultProtocol", "9101", "9102"), "KT_CHART_FAULTS");
			// There is one fault per driver, on the first day, and both are fault id 7.
			Assert.Equal(2, faults.Rows.Count);
			Assert.All(faults.Rows.Cast<DataRow>(), r => Assert.Equal(Text("TCO.IDS_FAULTS7"), Convert.ToString(r["KF_FAULT_DESC"])));
			Assert.All(faults.Rows.Cast<DataRow>(), r => Assert.Equal("General events", Convert.ToString(r["KF_EVENT_CATEGORY"])));
			// no hours law service here: the request is refused each time, and nothing is queued for it
			for (int i = 0; i < 2; i++)
			{
				PageKit.Messages.Clear();
				Report("DriverReports", "DriverReport.DriverInfringementReport", "9101");
				// Each request must show exactly one message. The second pass checks that a
				// repeated request is refused in the same way.
				Assert.Equal(new[] { Text("HLAW.ServiceNotRunning") }, PageKit.Messages.ToArray());
			}
			// After both refusals, no parameter row names the driver.
			Assert.Equal(0, Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_HLSER_PARAM WHERE KF_DRV_LIST LIKE '%9101%'", true)));
		});
	}

	[Fact]
	public void VehicleActivityProtocolListsTheCharts()
	{
		PageKit.Run(() =>
		{
			Charts();
			DataTable history = Table(Report("VehicleReports", "VehicleReport.VehicleActivityProtocol", "RPT 1", "RPT 2"), "KT_CHART_HISTORY");
			Assert.Equal(6, history.Rows.Count);
			Assert.All(history.Rows.Cast<DataRow>(), r => Assert.NotEqual("", Convert.ToString(r["KF_DATE"])));
		});
	}

	[Fact]
	public void VehicleEventAndFaultProtocolHoldsTheLastDayOfTheMonth()
	{
		PageKit.Run(() =>
		{
			Charts();
			// The first of the next month minus one day, for example the 31st in a 31-day month.
			DateTime last = Day1.AddMonths(1).AddDays(-1);
			PageKit.Query("INSERT INTO KT_CHART_FAULTS (KF_CHART_CODE, KF_FAULT_ID, KF_EVENT_START_DT, KF_EVENT_START_TM, KF_EVENT_END_DT, KF_EVENT_END_TM, KF_VEH_CODE, KF_DRV_CODE) VALUES (9301, '7', @P0, 600, @P1, 610, 9201, 9101)",
				false, last.AddHours(10), last.AddHours(10).AddMinutes(10));
			DataTable events = Table(Report("VehicleReports", "VehicleReport.VehicleEventFaultProtocol", "RPT 1"), "KT_Vehicle_Event");
			// The two rows are the day-one fault and the last-day fault of vehicle 9201.
			Assert.Equal(2, events.Rows.Count);
			Assert.All(events.Rows.Cast<DataRow>(), r => Assert.Equal(2, Convert.ToInt32(r["CntGen"])));
		});
	}

	[Fact]
	public void VehicleListAndGroupReportsListTheVehicles()
	{
		PageKit.Run(() =>
		{
			Charts();
			DataTable list = Table(Report("VehicleReports", "VehicleReport.VehicleList"), "KT_VEHICLE");
			Assert.Equal(2, list.Select("KF_VEH_REG_NO LIKE 'RPT *'").Length);
			DataTable groups = Table(Report("VehicleReports", "VehicleReport.VehicleGroupList"), "KT_VEHICLE_CONFIG_GROUP");
			Assert.Equal(Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_VEHICLE_CONFIG_GROUP", false)), groups.Rows.Count);
		});
	}

	[Fact]
	public void ListOfUsersReportListsTheUsers()
	{
		PageKit.Run(() =>
		{
			PageKit.Open("SecurityReports");
			// The report type combo is found by its contents: it is the one that offers the List
			// of Users text.
			ComboBox type = PageKit.All(PageKit.Window).OfType<ComboBox>().First(c => c.FindStringExact(Text("SecurityReport.ListofUsers")) >= 0);
			type.SelectedIndex = type.FindStringExact(Text("SecurityReport.ListofUsers"));
			foreach (CheckBox box in PageKit.All(PageKit.Window).OfType<CheckBox>().Where(c => c.Text == Text("SecurityReport.Active") || c.Text == Text("SecurityReport.Inactive")))
				box.Checked = true;
			PageKit.All(PageKit.Window).OfType<Button>().First(b => b.Text == Text("VehicleReport.Preview")).PerformClick();
			PageKit.Wait(300);
			DataTable users = Table(Viewer("m_crystalReportViewer"), "KT_LOGIN_DETAILS");
			// ADMIN must appear exactly once and TISOFFICEDBA not at all. Other users may also be
			// listed.
			Assert.Single(users.Select("KF_USER_CODE = 'ADMIN'"));
			Assert.Empty(users.Select("KF_USER_CODE = 'TISOFFICEDBA'"));
		});
	}

	/// <summary>The company's setting of the given name holds value while body runs.</summary>
	private static void WithSetting(string name, object value, Action body)
	{
		// The old value is read first and written back in finally, even when body throws.
		object old = Globals.GetInstance().Settings[name];
		Globals.GetInstance().Settings[name] = value;
		try { body(); }
		finally { Globals.GetInstance().Settings[name] = old; }
	}

	/// <summary>
	/// The date Day1 plus d days, formatted by CommonFunctions.DateToString as the report queries
	/// expect it.
	/// </summary>
	private static string Day(int d) { return CommonFunctions.DateToString(Day1.AddDays(d)); }

	[Fact]
	public void DailyDriverActivityShowsAverageSpeedInTheSpeedUnit()
	{
		PageKit.Run(() =>
		{
			Charts();
			// distances in km, speeds in miles an hour: 200 km driven in 240 minutes is 50 km/h, 31.07 mph
			WithSetting("Speed", "Miles/hr", () =>
			{
				var reports = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOReports();
				// Each array holds one entry: the name as surname and forename, the driver code,
				// and a single empty string for the unused lists.
				string[] name = { "Ash,Rpt" }, code = { "9101" }, none = { "" };
				DataSet reading, activity, chart;
				// Each query returns 0 on success and fills a V_DDAP2 table with one average speed
				// per activity row.
				Assert.Equal(0, reports.GetDailyDriverReadingDate("1", "S", 0, Day(0), Day(2), name, none, none, code, "", false, true, out reading));
				Assert.Equal(0, reports.GetDailyDriverActivityProtocol("1", "S", 0, Day(0), Day(2), name, none, none, code, "", false, true, out activity));
				Assert.Equal(0, reports.GetDailyDriverDateOfChart("1", "S", 0, Day(0), Day(2), name, none, none, code, "", false, true, out chart));
				foreach (DataSet ds in new[] { reading, activity, chart })
					Assert.Equal(31.07, ds.Tables["V_DDAP2"].Rows.Cast<DataRow>().Max(r => Convert.ToDouble(r["AvgSpd"])), 2);
			});
		});
	}

	[Fact]
	public void DailyDriverReadingDateListsOnlyInactiveDriversOfTheSiteOrGroup()
	{
		PageKit.Run(() =>
		{
			Charts();
			// Birch left long ago and is in no group; a month without readings leaves Ash without activity
			PageKit.Query("UPDATE KT_DRIVER SET KF_LEAVING_DT = @P0 WHERE KF_DRV_CODE = 9102", false, new DateTime(2001, 1, 1));
			var reports = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOReports();
			// The generated id of the driver group is passed as the list id for type "D".
			string group = Convert.ToString(PageKit.Scalar("SELECT KF_GROUP_ID FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE = 'RPT-DG'", false));
			string[] name = { "Ash,Rpt" }, code = { "9101" }, none = { "" };
			// Each pair is a list type and its id: "S" with site 1, then "D" with the driver
			// group.
			foreach (string[] list in new[] { new[] { "S", "1" }, new[] { "D", group } })
			{
				DataSet ds;
				// Day(40) to Day(42) lies after every fixture day, so no driver has any activity
				// in the range.
				Assert.Equal(0, reports.GetDailyDriverReadingDate(list[1], list[0], 0, Day(40), Day(42), name, none, none, code, "", true, false, out ds));
				// Other drivers in the database may appear, so only RPT-D ids are kept before
				// comparing.
				Assert.Equal(new[] { "RPT-D1" }, ds.Tables["V_DDAP21"].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["KF_DRV_ID_NO"])).Where(i => i.StartsWith("RPT-D")).ToArray());
			}
		});
	}

	[Fact]
	public void DriverCardReminderListsADriverWhoseDownloadsWereDeleted()
	{
		PageKit.Run(() =>
		{
			Charts();
			try
			{
				// Ash's only download was deleted from the archive, Birch's was archived
				for (int n = 1; n <= 2; n++)
				{
					PageKit.Query("INSERT INTO KT_DRIVER_CARD (KF_DRV_CODE, KF_DRIVERCARD_NO) VALUES (@P0, @P1)", false, 9100 + n, "RPTCARD" + n);
					// The first driver's file has archive status deleted and the second driver's
					// has success. KF_DCFILE_DETAIL links each file to its driver through the
					// generated download id.
					PageKit.Query("INSERT INTO KT_DOWNLOAD_FILES (KF_ORIGINAL_FILENAME, KF_FILE_FORMAT, KF_ARCHIVE_STATUS) VALUES (@P0, 'B', @P1)", false, "RptCard" + n + ".DDD", n == 1 ? "deleted" : "success");
					PageKit.Query("INSERT INTO KT_DCFILE_DETAIL (KF_DOWNLOAD_ID, KF_DRV_CODE, KF_DRIVERCARD_NO, KF_LASTDOWNLOAD_DATE) SELECT KF_DOWNLOAD_ID, @P0, @P1, @P2 FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME = @P3",
						false, 9100 + n, "RPTCARD" + n, Day1, "RptCard" + n + ".DDD");
				}
				// Both last downloads are dated Day1. With the reminder setting at 28, both
				// drivers must be listed, including the one whose file was deleted.
				WithSetting("DCADowlloadReminder", "28", () =>
				{
					DataTable due = new Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.Dataset_DownloadReminder.KT_DRIVER_CARDDataTable();
					Assert.Equal(0, new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOReports().GetADrvDownloadReminder(ref due));
					Assert.Equal(new[] { "RPT-D1", "RPT-D2" }, due.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["drv_code"])).Where(i => i.StartsWith("RPT-D")).OrderBy(i => i).ToArray());
				});
			}
			finally
			{
				// Rows are deleted in reverse order of insertion: the details, which refer to the
				// downloads, go first.
				PageKit.Query("DELETE FROM KT_DCFILE_DETAIL WHERE KF_DRV_CODE IN (9101, 9102)", false);
				PageKit.Query("DELETE FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME IN ('RptCard1.DDD', 'RptCard2.DDD')", false);
				PageKit.Query("DELETE FROM KT_DRIVER_CARD WHERE KF_DRV_CODE IN (9101, 9102)", false);
			}
		});
	}

	[Fact]
	public void OverSpeedProtocolsInMilesUnderADecimalComma()
	{
		PageKit.Run(() =>
		{
			Charts();
			// The culture is saved so that finally can restore it. Under de-DE, ToString("d")
			// gives day.month.year and numbers use a decimal comma.
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				// 98 and 92 km/h are 60.86 and 57.13 mph
				WithSetting("Distance", "Miles", () =>
				{
					var reports = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOReports();
					string from = Day1.ToString("d"), to = Day1.AddDays(2).ToString("d");
					DataSet vehicle = new Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.dsVehicleOverSpeed();
					Assert.Equal(0, reports.GetVehicleOverSpeedProtocol(from, to, new[] { "RPT 1" }, "S", "1", ref vehicle));
					DataRow v = vehicle.Tables["Vehicle_Over_speed"].Rows.Cast<DataRow>().Single();
					// Both speeds are rounded to two places. They come from the first-day
					// overspeed record of driver 9101 with vehicle 9201.
					Assert.Equal(new[] { 60.86, 57.13 }, new[] { Math.Round(Convert.ToDouble(v["max_speed"]), 2), Math.Round(Convert.ToDouble(v["avg_speed"]), 2) });
					DataSet driver = new Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.dsDrvOverSpeed();
					Assert.Equal(0, reports.GetDriverOverSpeedRpt(from, to, new[] { "9101" }, ref driver));
					DataRow d = driver.Tables["Drv_Over_speed"].Rows.Cast<DataRow>().Single();
					Assert.Equal(new[] { 60.86, 57.13 }, new[] { Math.Round(Convert.ToDouble(d["Max_Speed"]), 2), Math.Round(Convert.ToDouble(d["Avg_Speed"]), 2) });
				});
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		});
	}

	/// <summary>
	/// Ash has an I20 infringement on day 1, Birch an I10; beside the system's passive-rest setting (0: passive
	/// time is work, I20 is left out) the user's operator has a row of its own (1) while body runs.
	/// </summary>
	private static void PassiveRestInfringements(Action body)
	{
		// The system row, operator code 0, is saved first. The finally block deletes every row of
		// this name and then reinserts the system row with the saved value.
		object setting = PageKit.Scalar("SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_NAME = 'IncludePassiveAsRestActivity' AND KF_OPER_CODE = 0", false);
		try
		{
			PageKit.Query("INSERT INTO KT_PARAM_SETTINGS (KF_PARAM_CODE, KF_PARAM_NAME, KF_OPER_CODE, KF_PARAM_VALUE) VALUES (21, 'IncludePassiveAsRestActivity', @P0, '1')", false, Convert.ToString(Globals.OperCode));
			// Both infringements fall on Day1 at 08:00, inside the Day(0) to Day(2) range the
			// tests query.
			PageKit.Query("INSERT INTO KT_INF_INFRINGEMENT (KF_DRV_CODE, KF_INF_CODE, KF_INF_DT, KF_INF_TM) VALUES (9101, 'I20', @P0, '08:00')", false, Day1);
			PageKit.Query("INSERT INTO KT_INF_INFRINGEMENT (KF_DRV_CODE, KF_INF_CODE, KF_INF_DT, KF_INF_TM) VALUES (9102, 'I10', @P0, '08:00')", false, Day1);
			body();
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_INF_INFRINGEMENT WHERE KF_DRV_CODE IN (9101, 9102)", false);
			PageKit.Query("DELETE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_NAME = 'IncludePassiveAsRestActivity'", false);
			PageKit.Query("INSERT INTO KT_PARAM_SETTINGS (KF_PARAM_CODE, KF_PARAM_NAME, KF_OPER_CODE, KF_PARAM_VALUE, KF_UPDATE_USER, KF_UPDATE_DATE) VALUES (21, 'IncludePassiveAsRestActivity', 0, @P0, 'ADMIN', GETDATE())", false, setting);
		}
	}

	[Fact]
	public void FaultAndInfringementCountsFollowTheSystemPassiveRestSetting()
	{
		PageKit.Run(() =>
		{
			Charts();
			PassiveRestInfringements(() =>
			{
				// the report's own data set, as the driver reports page creates it
				DataSet counts = new Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.dsDrvFaultInf();
				Assert.Equal(0, new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOReports().GetDrvFaultInfringement(Day(0), Day(2), new[] { "9101", "9102" }, false, ref counts));
				// Each row becomes "code,count" and the list is sorted, so row order does not
				// matter. 9101 counts 0 because its I20 is left out, and 9102 counts 1 for its
				// I10.
				Assert.Equal(new[] { "9101,0", "9102,1" }, counts.Tables["KT_Fault_Infringement"].Rows.Cast<DataRow>().Select(r => r["KF_DRV_CODE"] + "," + r["cntTotInf"]).OrderBy(r => r).ToArray());
			});
		});
	}

	[Fact]
	public void DriversWithoutInfringementsFollowTheSystemPassiveRestSetting()
	{
		PageKit.Run(() =>
		{
			Charts();
			PassiveRestInfringements(() =>
			{
				var reports = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOReports();
				string[] drivers = { "9101", "9102" };
				string mode = Text("ActivityDateDR.True");
				// clean returns the driver ids in KT_Sub_infringement, one per row.
				Func<DataSet, string[]> clean = ds => ds.Tables["KT_Sub_infringement"].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["KF_DRV_ID_NO"])).ToArray();
				DataSet letter = new DataSet(), infringements = new DataSet();
				Assert.Equal(0, reports.GetDriverLetterrpt(Day(0), Day(2), mode, false, drivers, ref letter));
				Assert.Equal(0, reports.GetDriverInfringementrpt(Day(0), Day(2), drivers, false, ref infringements));
				// Only the first driver is listed, because its I20 is not counted, while the
				// second driver's I10 is.
				Assert.Equal(new[] { "RPT-D1" }, clean(letter));
				Assert.Equal(new[] { "RPT-D1" }, clean(infringements));
				// without any setting row I20 is still left out, and I10 still counts
				PageKit.Query("DELETE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_NAME = 'IncludePassiveAsRestActivity'", false);
				// A new DataSet ensures the second call's rows are not added to those of the first
				// call.
				letter = new DataSet();
				Assert.Equal(0, reports.GetDriverLetterrpt(Day(0), Day(2), mode, false, drivers, ref letter));
				Assert.Equal(new[] { "RPT-D1" }, clean(letter));
			});
		});
	}

	[Fact]
	public void DriverEventAndFaultListHoldsDriversWithoutALeavingDate()
	{
		PageKit.Run(() =>
		{
			Charts();
			// Ash, in the driver group, is still employed with no leaving date; neither driver has faults the next month
			PageKit.Query("UPDATE KT_DRIVER SET KF_LEAVING_DT = NULL WHERE KF_DRV_CODE = 9101", false);
			int group = Convert.ToInt32(PageKit.Scalar("SELECT KF_GROUP_ID FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE = 'RPT-DG'", false));
			// Each tuple is a list type, its id and the expected drivers. Site 1 yields both
			// drivers; the driver group yields only the first, its only member.
			foreach (var list in new[] { Tuple.Create("S", 1, new[] { "RPT-D1", "RPT-D2" }), Tuple.Create("D", group, new[] { "RPT-D1" }) })
			{
				DataSet ds = new BribeRix.dsDrvEventFault();
				Assert.Equal(0, new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOReports().GetDrvEventFaultReport(CommonFunctions.DateToString(Day1.AddMonths(1)),
					CommonFunctions.DateToString(Day1.AddMonths(1).AddDays(2)), Text("ActivityDateDR.True"), new[] { "9101", "9102" }, list.Item1, list.Item2, false, ref ds));
				// Ids are filtered to the fixture drivers and sorted before comparing, because
				// other drivers may also be returned.
				Assert.Equal(list.Item3, ds.Tables["KT_DRIVER"].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["KF_DRV_ID_NO"])).Where(i => i.StartsWith("RPT-D")).OrderBy(i => i).ToArray());
			}
		});
	}
}
