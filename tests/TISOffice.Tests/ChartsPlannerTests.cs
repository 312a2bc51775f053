/*
 * UI tests drive the chart list, chart scanning, driver activity setup and driver planner pages
 * through PageKit, and read the results back from the seeded database with SQL. Each test inserts
 * its own driver, with a code from 9001 to 9004, plus any charts, events or analysis rows it
 * needs. It does the page work inside PageKit.Run, which returns a list of message texts, and then
 * compares those texts with resource strings read in en-GB. Dialogs that a page opens are handled
 * by the PageKit.Answer callback, and confirmations by PageKit.Reply. Tests that insert rows
 * delete them in finally blocks, child rows before the driver row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// Chart details, chart scanning and the driver activity setup through the pages as the menu opens
/// them, on the seeded databases, behind the key check (PageKit.Login). Each test removes what it adds.
/// </summary>
public class ChartsPlannerTests
{
	/// <summary>
	/// Resource text of the general error message; the tests assert that it is absent from the
	/// messages returned by each run.
	/// </summary>
	private static readonly string Error = T("Forms.CommonError");

	/// <summary>
	/// Reads the en-GB resource value, so the assertions don't depend on the machine's UI culture.
	/// </summary>
	private static string T(string key) { return ResourceHandler.GetValue(key, "en-GB"); }

	[Fact]
	public void TheChartListShowsTheChartsOfADriver()
	{
		// First day of the current month: on the 17th, AddDays(1 - 17) moves back 16 days to the
		// 1st.
		DateTime month = DateTime.Today.AddDays(1 - DateTime.Today.Day);
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				// A driver with two charts this month (the company database opens with the login).
				PageKit.Query("INSERT INTO KT_DRIVER (KF_DRV_CODE, KF_DRV_ID_NO, KF_SUR_NM, KF_FOR_NM, KF_SITE_CODE, KF_HIRING_DT) VALUES (9001, 'CPD1', 'Chart', 'Carl', 1, @P0)", false, month.AddYears(-1));
				// Chart 9001 starts on the 1st and chart 9002 on the 2nd, because the start date
				// is month plus (chart - 9001) days. Both fall in this month, so the list is
				// expected to show two items.
				foreach (int chart in new[] { 9001, 9002 })
					PageKit.Query("INSERT INTO KT_CHART_DRIVER_VEHICLE (KF_CHART_CODE, KF_DRV_CODE, KF_CHART_ST_DT, KF_CHART_ST_TM, KF_CHART_FN_DT, KF_CHART_FN_TM, KF_CHART_DAT_SC, KF_SOURCE_DC) VALUES (@P0, 9001, @P1, 360, @P1, 1000, 1, '0')", false, chart, month.AddDays(chart - 9001));
				// Clears any evaluation month left in the shared session before the page opens.
				Globals.GetInstance().SessionInfo["EvaluationMonth"] = null;
				PageKit.Open("ChartDetails");
				// The driver combo text is expected as surname, forename, ID number.
				Assert.Equal("Chart, Carl, CPD1", PageKit.Find<ComboBox>("cbxDriverList").Text);
				Assert.Equal(2, PageKit.Find<ListView>("lstChartList").Items.Count);
			});
			Assert.DoesNotContain(Error, messages);
		}
		finally
		{
			// Charts are removed before the driver row they refer to by KF_DRV_CODE.
			PageKit.Query("DELETE FROM KT_CHART_DRIVER_VEHICLE WHERE KF_DRV_CODE = 9001", false);
			PageKit.Query("DELETE FROM KT_DRIVER WHERE KF_DRV_CODE = 9001", false);
		}
	}

	[Fact]
	public void TheScanPageOpensAScanIsRefusedWithoutAScannerAndLeavingShowsTheMainWindow()
	{
		List<string> messages = PageKit.Run(() =>
		{
			PageKit.Open("ScanCharts");
			// The page instance is read from the private static m_ObjScanReference field, and its
			// private cmdScan button is clicked directly.
			UIScanTachographChart page = (UIScanTachographChart)typeof(UIScanTachographChart)
				.GetField("m_ObjScanReference", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			((Button)typeof(UIScanTachographChart).GetField("cmdScan", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page)).PerformClick();
			PageKit.Wait(300);
			// Opening the scan page again and then the Drivers page must leave the main window
			// visible.
			PageKit.Open("ScanCharts");
			PageKit.Open("Drivers");
			Assert.True(PageKit.Window.Visible);
		});
		// Exactly one message is expected, the scanner check text, so the refused scan must raise
		// no other message.
		Assert.Equal(new[] { T("UIScanTachographChart.CheckOptiscan") }, messages);
	}

	[Fact]
	public void AnActivityEventIsAddedAndDeletedAndABuiltInOneIsRefusedForDelete()
	{
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				PageKit.Open("DriverActivitySetup");
				DataGrid grid = PageKit.Find<DataGrid>("dbgrdDriverList");
				// Row 0 is taken to be a built-in event, so this delete is refused with the
				// standard-event message asserted as the first message below.
				grid.CurrentRowIndex = 0;
				PageKit.Click("m_cmdDelete");
				PageKit.Click("m_cmdAdd");
				PageKit.Set("m_txtEventName", "CP event");
				PageKit.Set("m_txtAbbreviation", "CP");
				PageKit.Find<ComboBox>("m_cboEventType").SelectedIndex = 0;
				PageKit.Click("m_cmdSave");
				DataView rows = PageKit.GridRows(grid);
				// Finds the row of the new event after the save. If the name appeared twice, the
				// last match would win.
				for (int i = 0; i < rows.Count; i++)
					if (Convert.ToString(rows[i]["KF_EVENT_NAME"]) == "CP event")
						grid.CurrentRowIndex = i;
				// Confirms the delete prompt.
				PageKit.Reply = text => "Yes";
				PageKit.Click("m_cmdDelete");
			});
			Assert.DoesNotContain(Error, messages);
			Assert.Equal(T("DriverActivitySetup.StandardEvent"), messages[0]);
			Assert.Contains(T("DriverActivitySetup.SaveSuccess"), messages);
			// The new event must be gone after its delete, and the table must be back to its
			// seeded 11 rows.
			Assert.Null(PageKit.Scalar("SELECT KF_EVENT_ID FROM KT_DP_DEFEVENTS WHERE KF_EVENT_NAME = @P0", false, "CP event"));
			Assert.Equal(11, Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_DP_DEFEVENTS", false)));
		}
		finally
		{
			// Removes the event in case the delete above never ran.
			PageKit.Query("DELETE FROM KT_DP_DEFEVENTS WHERE KF_EVENT_NAME = @P0", false, "CP event");
		}
	}

	[Fact]
	public void AnEventIsAddedForADriverWithNoLeavingDate()
	{
		// The same date string is used for start and end, so the event lies within one day.
		string day = CommonFunctions.DateToString(DateTime.Today);
		string hiring = null, leaving = null;
		int result = -1;
		try
		{
			PageKit.Run(() =>
			{
				// The insert leaves KF_LEAVING_DT unset, which is the case under test.
				PageKit.Query("INSERT INTO KT_DRIVER (KF_DRV_CODE, KF_DRV_ID_NO, KF_SUR_NM, KF_FOR_NM, KF_SITE_CODE, KF_HIRING_DT) VALUES (9003, 'CPD3', 'Planner', 'Sam', 1, @P0)", false, DateTime.Today.AddYears(-1));
				// The hiring and leaving strings are passed by ref and start as null. A result of
				// 0 is expected.
				result = new BODriverPlanner().AddEvent(1, day, 480, day, 960, "", 9003, ref hiring, ref leaving);
			});
			Assert.Equal(0, result);
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_DP_EVENTS WHERE KF_DRV_CODE = 9003", false);
			PageKit.Query("DELETE FROM KT_DRIVER WHERE KF_DRV_CODE = 9003", false);
		}
	}

	[Fact]
	public void APlannerEventIsAddedModifiedUnchangedAndDeleted()
	{
		DateTime month = DateTime.Today.AddDays(1 - DateTime.Today.Day);
		object added = null, modified = null, shown = null;
		List<Form> dialogs = new List<Form>();
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				// Handles every dialog the planner opens. UIShowPlannerEvents runs the add, open
				// and delete steps, and each UIAddModifyDriverEvents opened from it is answered
				// here too. Other forms return false.
				PageKit.Answer = form =>
				{
					dialogs.Add(form);
					if (form is UIAddModifyDriverEvents)
					{
						ComboBox events = PageKit.Find<ComboBox>("m_cboEvent");
						// In Add mode the dialog fills in an event and dates. In modify mode it
						// only records the event shown, and OK is clicked without changes.
						if (Globals.GetInstance().CurrentOperation.ToString() == "Add")
						{
							events.SelectedIndex = 1;
							PageKit.Set("m_txtStartDate", CommonFunctions.DateToString(month));
							PageKit.Set("m_txtEndDate", CommonFunctions.DateToString(month));
						}
						else
							shown = events.SelectedValue;
						PageKit.Click("m_cmdOk");
						return true;
					}
					if (!(form is UIShowPlannerEvents))
						return false;
					PageKit.Click("m_cmdAdd");
					// After the add, exactly one event row exists for driver 9002.
					added = PageKit.Scalar("SELECT KF_EVENT_ID FROM KT_DP_EVENTS WHERE KF_DRV_CODE = 9002", false);
					ListView list = PageKit.Find<ListView>("m_lvwEventsList");
					Assert.Equal(1, list.Items.Count);
					list.Items[0].Selected = true;
					// Double-clicking opens the modify dialog for the selected event. The event ID
					// read afterwards must equal the added one, because nothing was changed.
					PageKit.Invoke(list, "OnDoubleClick", EventArgs.Empty);
					modified = PageKit.Scalar("SELECT KF_EVENT_ID FROM KT_DP_EVENTS WHERE KF_DRV_CODE = 9002", false);
					// The list is looked up again after the modify dialog closes.
					list = PageKit.Find<ListView>("m_lvwEventsList");
					list.Items[0].Checked = true;
					PageKit.Reply = text => "Yes";
					PageKit.Click("m_cmdDelete");
					form.Close();
					return true;
				};
				// The leaving date 50 years ahead keeps the driver active for the dates used.
				PageKit.Query("INSERT INTO KT_DRIVER (KF_DRV_CODE, KF_DRV_ID_NO, KF_SUR_NM, KF_FOR_NM, KF_SITE_CODE, KF_HIRING_DT, KF_LEAVING_DT) VALUES (9002, 'CPD2', 'Planner', 'Pat', 1, @P0, @P1)", false, month.AddYears(-1), month.AddYears(50));
				PageKit.Open("DriverPlanner");
				ComboBox drivers = PageKit.Find<ComboBox>("m_cboDriver");
				// Selects the test driver by its ID number within the combo text.
				for (int i = 0; i < drivers.Items.Count; i++)
					if (drivers.GetItemText(drivers.Items[i]).Contains("CPD2"))
						drivers.SelectedIndex = i;
				PageKit.Click("m_cmdShowEvents");
				// The page leaves its closed dialogs to the finalizer, which under Mono lays out
				// their owner after the test has disposed it.
				dialogs.ForEach(d => d.Dispose());
			});
			Assert.DoesNotContain(Error, messages);
			Assert.NotNull(added);
			// Both values are converted to int, since the combo's SelectedValue and the scalar
			// result need not share a type.
			Assert.Equal(Convert.ToInt32(added), Convert.ToInt32(shown));
			Assert.Equal(added, modified);
			Assert.Null(PageKit.Scalar("SELECT KF_EVENT_ID FROM KT_DP_EVENTS WHERE KF_DRV_CODE = 9002", false));
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_DP_EVENTS WHERE KF_DRV_CODE = 9002", false);
			PageKit.Query("DELETE FROM KT_DRIVER WHERE KF_DRV_CODE = 9002", false);
		}
	}

	/// <summary>Deleting two events, the first inside an analysed period, marks the analysis as changed.</summary>
	[Fact]
	public void DeletingEventsMarksTheAnalysisWhenAnyEventIsInItsPeriod()
	{
		DateTime month = DateTime.Today.AddDays(1 - DateTime.Today.Day);
		List<Form> dialogs = new List<Form>();
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				PageKit.Answer = form =>
				{
					dialogs.Add(form);
					if (!(form is UIShowPlannerEvents))
						return false;
					foreach (ListViewItem item in PageKit.Find<ListView>("m_lvwEventsList").Items)
						item.Checked = true;
					PageKit.Reply = text => "Yes";
					PageKit.Click("m_cmdDelete");
					form.Close();
					return true;
				};
				PageKit.Query("INSERT INTO KT_DRIVER (KF_DRV_CODE, KF_DRV_ID_NO, KF_SUR_NM, KF_FOR_NM, KF_SITE_CODE, KF_HIRING_DT, KF_LEAVING_DT) VALUES (9004, 'CPD4', 'Planner', 'Pam', 1, @P0, @P1)", false, month.AddYears(-1), month.AddYears(50));
				// Adds two whole-day events, on the 1st and 2nd, using the lowest defined event
				// ID.
				foreach (DateTime day in new[] { month, month.AddDays(1) })
					PageKit.Query("INSERT INTO KT_DP_EVENTS (KF_DRV_CODE, KF_EVENT_ID, KF_START_DATE, KF_START_TIME, KF_END_DATE, KF_END_TIME, KF_UPDATE_DATE) SELECT 9004, MIN(KF_EVENT_ID), @P0, 0, @P0, 1439, GETDATE() FROM KT_DP_DEFEVENTS", false, day);
				// An analysis of the first morning (times in seconds).
				PageKit.Query("INSERT INTO KT_INF_ANL_PARAM (KF_ANL_RL, KF_ANL_STATUS, KF_DRV_CODE, KF_DT_MDF, KF_AP_ST_DT, KF_AP_ST_TM, KF_AP_FN_DT, KF_AP_FN_TM) VALUES (5, 0, 9004, 0, @P0, 0, @P0, 43200)", false, month);
				PageKit.Open("DriverPlanner");
				ComboBox drivers = PageKit.Find<ComboBox>("m_cboDriver");
				for (int i = 0; i < drivers.Items.Count; i++)
					if (drivers.GetItemText(drivers.Items[i]).Contains("CPD4"))
						drivers.SelectedIndex = i;
				PageKit.Click("m_cmdShowEvents");
				dialogs.ForEach(d => d.Dispose());
			});
			Assert.DoesNotContain(Error, messages);
			Assert.Null(PageKit.Scalar("SELECT KF_EVENT_ID FROM KT_DP_EVENTS WHERE KF_DRV_CODE = 9004", false));
			// After both deletes, the analysis flag must read 1.
			Assert.Equal(1, Convert.ToInt32(PageKit.Scalar("SELECT KF_DT_MDF FROM KT_INF_ANL_PARAM WHERE KF_DRV_CODE = 9004", false)));
		}
		finally
		{
			// Analysis and event rows are removed before the driver.
			PageKit.Query("DELETE FROM KT_INF_ANL_PARAM WHERE KF_DRV_CODE = 9004", false);
			PageKit.Query("DELETE FROM KT_DP_EVENTS WHERE KF_DRV_CODE = 9004", false);
			PageKit.Query("DELETE FROM KT_DRIVER WHERE KF_DRV_CODE = 9004", false);
		}
	}

	[Fact]
	public void APlannerEventDeletedMeanwhileIsReportedAndNotOpened()
	{
		DateTime month = DateTime.Today.AddDays(1 - DateTime.Today.Day);
		List<Form> dialogs = new List<Form>();
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				PageKit.Answer = form =>
				{
					dialogs.Add(form);
					if (!(form is UIShowPlannerEvents))
						return false;
					ListView list = PageKit.Find<ListView>("m_lvwEventsList");
					list.Items[0].Selected = true;
					// Another user deletes the event before this one opens it.
					PageKit.Query("DELETE FROM KT_DP_EVENTS WHERE KF_DRV_CODE = 9003", false);
					PageKit.Invoke(list, "OnDoubleClick", EventArgs.Empty);
					form.Close();
					return true;
				};
				PageKit.Query("INSERT INTO KT_DRIVER (KF_DRV_CODE, KF_DRV_ID_NO, KF_SUR_NM, KF_FOR_NM, KF_SITE_CODE, KF_HIRING_DT, KF_LEAVING_DT) VALUES (9003, 'CPD3', 'Planner', 'Pia', 1, @P0, @P1)", false, month.AddYears(-1), month.AddYears(50));
				PageKit.Query("INSERT INTO KT_DP_EVENTS (KF_DRV_CODE, KF_EVENT_ID, KF_START_DATE, KF_START_TIME, KF_END_DATE, KF_END_TIME, KF_UPDATE_DATE) SELECT 9003, MIN(KF_EVENT_ID), @P0, 0, @P0, 1439, GETDATE() FROM KT_DP_DEFEVENTS", false, month);
				PageKit.Open("DriverPlanner");
				ComboBox drivers = PageKit.Find<ComboBox>("m_cboDriver");
				for (int i = 0; i < drivers.Items.Count; i++)
					if (drivers.GetItemText(drivers.Items[i]).Contains("CPD3"))
						drivers.SelectedIndex = i;
				PageKit.Click("m_cmdShowEvents");
				dialogs.ForEach(d => d.Dispose());
			});
			// The only message must be the deleted-event text, and no modify dialog may have
			// opened.
			Assert.Equal(new[] { T("DriverPlanner.EventDelete") }, messages.ToArray());
			Assert.DoesNotContain(dialogs, d => d is UIAddModifyDriverEvents);
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_DP_EVENTS WHERE KF_DRV_CODE = 9003", false);
			PageKit.Query("DELETE FROM KT_DRIVER WHERE KF_DRV_CODE = 9003", false);
		}
	}
}
