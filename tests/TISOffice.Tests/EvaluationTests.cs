using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// Card and VU files (built as ParserTests builds them) transferred (menu TransferData) and imported
/// with archive and evaluation (menu ImportWizard), then evaluated by one pass of the evaluation
/// service stand-in (stubs/EvaluationService); what the pages read is read back.
/// </summary>
public class EvaluationTests
{
	private static readonly DateTime Day = new DateTime(2024, 3, 1);
	private const string VIN = "WDB9634031L654321";
	private const string VRN = "B-EV 2024";
	private const string Card1 = "DF00002000000100";
	private const string Card2 = "DF00002000000200";

	public EvaluationTests()
	{
		// Each start of the program begins without the connected-user check (Startup); the
		// login of an earlier test in this process left it on.
		Globals.GetInstance().checkDBValues = false;
	}

	/// <summary>
	/// In a logged-in window: the files, written into a new folder, transferred and imported with archive
	/// and evaluation, then one pass of the evaluation service (as start.sh lays it out in Bin).
	/// </summary>
	private static void TransferImportEvaluate(Dictionary<string, byte[]> files)
	{
		string folder = Path.Combine(Path.GetTempPath(), "evaluation-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		foreach (KeyValuePair<string, byte[]> file in files)
			File.WriteAllBytes(Path.Combine(folder, file.Key), file.Value);
		// The user's settings for the transfer of VU files (seeded off) and the site lists (seeded
		// empty, which leaves the wizard's site list empty), as the settings pages set them.
		Globals.GetInstance().Settings["vuTransDownFIle"] = "True";
		Globals.GetInstance().Settings["SiteDisplay"] = "Site code order by site code";
		PageKit.Open("TransferData");
		PageKit.Set("m_txtReadSource", folder);
		PageKit.Click("m_cmdSearch");
		foreach (ListViewItem item in PageKit.Find<ListView>("m_lvwDownloadFiles").Items)
			item.Checked = true;
		PageKit.Click("m_cmdSearch");
		PageKit.Open("ImportWizard");
		PageKit.Answer = form =>
		{
			((RadioButton)form.Controls.Find("m_rdbArchEval", true)[0]).Checked = true;
			((Button)form.Controls.Find("cmdOk", true)[0]).PerformClick();
			return true;
		};
		foreach (string list in new[] { "cmdDCFileDisplay", "cmdVUFileDisplay" })
		{
			PageKit.Invoke(PageKit.Find(list), "OnClick", EventArgs.Empty);
			foreach (ListViewItem item in PageKit.Find<ListView>("m_lvwFileList").Items)
				item.Checked = true;
			PageKit.Click("m_cmdImport");
		}
		Directory.Delete(folder, true);
		Evaluate();
	}

	/// <summary>One pass of the evaluation service (as start.sh lays it out in Bin).</summary>
	private static void Evaluate()
	{
		string exe = Path.Combine(RegistryHandler.ReadValueLM("TISOffice_HOME", RegistryHandler.COMMON_KEY), "Bin", "EvaluationService.exe");
		Process service = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" once") { UseShellExecute = false });
		Assert.True(service.WaitForExit(120000), "the evaluation service did not end");
		Assert.Equal(0, service.ExitCode);
		// A file the running service (start.sh) took first is done when its pass commits.
		for (int i = 0; i < 60 && Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_DOWNLOAD_FILES WHERE KF_PARSE_STATUS = 'In Process'", false)) > 0; i++)
			PageKit.Wait(500);
	}

	/// <summary>
	/// The wizard's list of a file source (DC or VU) with the file's row double-clicked on its evaluation
	/// status: the rows its conflict list shows, then each row double-clicked in turn, with the dialog it
	/// opens given to resolve (and closed if it stays open), and the rows shown after it.
	/// </summary>
	private static List<string[]> ResolveConflicts(string source, string file, Action<Form> resolve)
	{
		List<string[]> shown = new List<string[]>();
		PageKit.Open("ImportWizard");
		PageKit.Invoke(PageKit.Find("cmd" + source + "FileDisplay"), "OnClick", EventArgs.Empty);
		ListView list = PageKit.Find<ListView>("m_lvwFileList");
		ListViewItem row = list.Items.Cast<ListViewItem>().First(i => i.SubItems[source == "DC" ? 4 : 2].Text == file);
		PageKit.Answer = form =>
		{
			if (form.GetType().Name != "UIConflictList")
			{
				resolve(form);
				form.Close();
				return true;
			}
			ListView conflicts = form.Controls.OfType<ListView>().Single();
			Func<string[]> rows = () => conflicts.Items.Cast<ListViewItem>()
				.Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(t => t.Text))).ToArray();
			shown.Add(rows());
			for (int i = 0; i < conflicts.Items.Count; i++)
			{
				conflicts.Items[i].Selected = true;
				PageKit.Invoke(conflicts, "OnDoubleClick", EventArgs.Empty);
				shown.Add(rows());
			}
			form.DialogResult = DialogResult.Cancel;
			return true;
		};
		row.Selected = true;
		int status = source == "DC" ? 8 : 7;
		int x = list.Columns.Cast<ColumnHeader>().Take(status).Sum(c => c.Width) + list.Columns[status].Width / 2;
		PageKit.Invoke(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, row.Bounds.Y + row.Bounds.Height / 2, 0));
		PageKit.Invoke(list, "OnDoubleClick", EventArgs.Empty);
		return shown;
	}

	private static string[] Rows(DataTable table)
	{
		return table.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(v => v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm") : Convert.ToString(v)))).ToArray();
	}

	[Fact]
	public void ImportedFilesBecomeDriversVehicleAndActivities()
	{
		// The importing user's default transport type (a user setting) becomes the new vehicle's.
		const string Passenger = "UPDATE KT_PARAM_SETTINGS SET KF_PARAM_VALUE = @P0 WHERE KF_PARAM_CODE = 4 AND KF_PARAM_NAME = 'Passenger' AND KF_OPER_CODE = @P1";
		string oper = null;
		try
		{
			PageKit.Run(() =>
			{
				oper = Globals.OperCode;
				PageKit.Query(Passenger, false, "True", oper);
				TransferImportEvaluate(new Dictionary<string, byte[]>
				{
					{ "EvalCard1.DDD", DownloadFiles.Card(Card1, "EINS", "ERIKA", Day) },
					{ "EvalCard2.DDD", DownloadFiles.Card(Card2, "ZWEI", "ZORA", Day) },
					{ "EvalVehicle.DDD", DownloadFiles.VU(VIN, VRN, "EINS", "ERIKA", Card1, Day) },
				});
				Assert.Equal(1, new BOImportWizard().GetTISServiceStatus());

				Assert.Equal(new[] { "Success,Success,Success", "Success,Success,Success", "Success,Success,Success" },
					Rows(PageKit.Query("SELECT KF_PARSE_STATUS, KF_EVALUATION_STATUS, KF_ARCHIVE_STATUS FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME IN ('EvalCard1.DDD', 'EvalCard2.DDD', 'EvalVehicle.DDD')", false)));
				// Drivers hired from the card's issue date, leaving on the program's far-future date.
				Assert.Equal(new[] { "EINS,ERIKA,2023-01-15 00:00,2078-12-31 00:00", "ZWEI,ZORA,2023-01-15 00:00,2078-12-31 00:00" },
					Rows(PageKit.Query("SELECT d.KF_SUR_NM, d.KF_FOR_NM, d.KF_HIRING_DT, d.KF_LEAVING_DT FROM KT_DRIVER d INNER JOIN KT_DRIVER_CARD c ON c.KF_DRV_CODE = d.KF_DRV_CODE WHERE c.KF_DRIVERCARD_NO IN (@P0, @P1) ORDER BY d.KF_SUR_NM", false, Card1, Card2)));
				Assert.Equal(new[] { VRN + ",D,2" }, Rows(PageKit.Query("SELECT KF_VEH_REG_NO, KF_REG_COUNTRY, KF_TRANSPORT_TYPE_CODE FROM KT_VEHICLE WHERE KF_VIN = @P0", false, VIN)));
				Assert.Equal(new[] { "2024-03-01 00:00,2024-03-01 00:00,EINS" },
					Rows(PageKit.Query("SELECT KF_FIRSTACTIVITYDATE, KF_LAST_ACTIVITYDATE, KF_SUR_NM FROM KT_DCFILE_DETAIL WHERE KF_DRIVERCARD_NO = @P0", false, Card1)));
				Assert.Equal(new[] { "2024-03-01 00:00,2024-03-02 10:00,Y,2024-03-01 08:30,2024-03-01 08:31" },
					Rows(PageKit.Query("SELECT KF_FIRST_ACTIVITYDATE, KF_LASTDOWNLOAD_DATE, KF_ACTIVITY_BLOCK, KF_FIRST_SPEED_DATE, KF_LAST_SPEED_DATE FROM KT_VUFILE_DETAIL WHERE KF_VEH_REG_NO = @P0", false, VRN)));
				// The VU's technical data: the file's serial number is the vehicle's digital tachograph, fitted when the
				// VU was installed, and the VU gap overview lists the vehicle for the file's month.
				Assert.Equal(new[] { "0000126703230621,e1-84,90,Active,2023-06-01 00:00" }, Rows(PageKit.Query("SELECT t.KF_SERIAL_NO, t.KF_APPROVAL_NO, t.KF_AUTHORIZED_SPEED, " +
					"e.KF_EQUIPMENT_COMMENT, e.KF_START_DATE FROM KT_VUFILE_DETAIL f INNER JOIN KT_VEHICLE_DTCO_DETAILS t ON t.KF_SERIAL_NO = f.KF_SERIAL_NO " +
					"INNER JOIN KT_VEHICLE_EQUIPMENT e ON e.KF_DTCO_ID = t.KF_DTCO_ID AND e.KF_EQUIP_TYPE_CODE = 2 INNER JOIN KT_VEHICLE v ON v.KF_VEH_CODE = e.KF_VEH_CODE " +
					"WHERE f.KF_VEH_REG_NO = @P0 AND v.KF_VIN = @P1", false, VRN, VIN)));
				SqlDataReader reader = null;
				Assert.Equal(0, new BOReports().GetArcVehicleList(CommonFunctions.DateToString(Day), CommonFunctions.DateToString(Day.AddMonths(1).AddDays(-1)),
					Convert.ToString(PageKit.Scalar("SELECT KF_SITE_CODE FROM KT_VEHICLE WHERE KF_VIN = @P0", false, VIN)), ref reader));
				List<string> listed = new List<string>();
				while (reader.Read())
					listed.Add(Convert.ToString(reader["kf_veh_reg_no"]));
				reader.Close();
				Assert.Contains(VRN, listed);

				// The detailed driver speed protocol of the card's driver, as its page fills it: a row a
				// minute of the day, the VU's speeds in the two minutes from 08:30 (the driver slot's card).
				DataSet speeds = new dsDailyDriverSpeedProtocol();
				string drv = Convert.ToString(PageKit.Scalar("SELECT KF_DRV_CODE FROM KT_DRIVER_CARD WHERE KF_DRIVERCARD_NO = @P0", false, Card1));
				Assert.Equal(0, new BOReports().GetDriverSpeedProtocol(CommonFunctions.DateToString(Day), CommonFunctions.DateToString(Day), null, new[] { drv }, "S", "1", true, ref speeds));
				Assert.Equal(1440, speeds.Tables["KT_DRIVER_SPEED"].Rows.Count);
				Assert.Equal(new[] { "510,80", "511,85" }, speeds.Tables["KT_DRIVER_SPEED"].Rows.Cast<DataRow>().Where(r => Convert.ToDouble(r["KF_SPEED"]) > 0).Select(r => r["KF_TIME"] + "," + r["KF_SPEED"]));

				// The driver's day as the card holds it (rest, driving from 08:30 with the day's 350 km,
				// work from 10:15), with the vehicle; the vehicle's day is that chart alone.
				DataTable chart = PageKit.Query("SELECT a.KF_CHART_CODE, v.KF_VEH_REG_NO, c.KF_DRV_DST, c.KF_TOT_DRIVING, c.KF_TOT_ACTIVE FROM KT_CHART_DRIVER_VEHICLE a " +
					"INNER JOIN KT_DRIVER_CARD d ON d.KF_DRV_CODE = a.KF_DRV_CODE INNER JOIN KT_VEHICLE v ON v.KF_VEH_CODE = a.KF_VEH_CODE " +
					"INNER JOIN KT_CHART_CENTER c ON c.KF_CHART_CODE = a.KF_CHART_CODE WHERE d.KF_DRIVERCARD_NO = @P0 AND a.KF_CHART_ST_DT = @P1", false, Card1, Day);
				Assert.Equal(VRN + ",350,105,825", string.Join(",", Rows(chart)[0].Split(',').Skip(1)));
				Assert.Equal(new[] { "4,0,510,", "1,510,105,350", "2,615,825," },
					Rows(PageKit.Query("SELECT KF_ACT_TYPE, KF_ACT_ST_TM, KF_ACT_DUR, KF_ACT_DST FROM KT_CHART_ACTIVITY WHERE KF_CHART_CODE = @P0 ORDER BY KF_ACT_ST_TM", false, chart.Rows[0][0])));
				Assert.Equal(1, Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_CHART_DRIVER_VEHICLE a INNER JOIN KT_VEHICLE v ON v.KF_VEH_CODE = a.KF_VEH_CODE WHERE v.KF_VIN = @P0", false, VIN)));

				// The driver card archive summary lists both drivers, the Vehicles page the vehicle.
				PageKit.Open("SummaryDC");
				string shown = string.Join("\n", PageKit.Find<ListView>("m_lvwDCASummary").Items.Cast<ListViewItem>()
					.Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(t => t.Text))));
				Assert.Contains("EINS", shown);
				Assert.Contains("ZWEI", shown);
				PageKit.Open("Vehicles");
				Assert.Single(PageKit.GridRows(PageKit.Find<DataGrid>("dbgrdVehicleList")).Cast<DataRowView>(), r => Convert.ToString(r["RegistrationNumber"]) == VRN);

				// The DTCO's calibration grid as its Equipment row loads it (the file's record: workshop, next calibration,
				// purpose 3, old time, w, k, l); then a card's vehicle takes the VIN of its VU file in the vehicle list.
				object veh = PageKit.Scalar("SELECT KF_VEH_CODE FROM KT_VEHICLE WHERE KF_VIN = @P0", false, VIN);
				DataSet dtco = new DataSet();
				string installed = CommonFunctions.DateToString(new DateTime(2023, 6, 1));
				Assert.Equal(0, new BOMasterData().LoadDTCODetails(Convert.ToString(veh), installed, Convert.ToString(PageKit.Scalar("SELECT KF_DTCO_ID FROM KT_VEHICLE_EQUIPMENT WHERE KF_VEH_CODE = @P0 AND KF_EQUIP_TYPE_CODE = 2", false, veh)), ref dtco));
				Assert.Equal(new[] { "Werkstatt Nord,2025-06-01 09:00,3," + installed + ",8000,8000,25600" }, Rows(dtco.Tables["KT_VEHICLE_DTCO_DETAILS"].DefaultView.ToTable(false,
					"KF_WORKSHOP_NAME", "KF_NEXTCALIBRA_DATE", "KF_CALIBRATION_PURPOSE", "KF_OLD_TIMEVALUE", "KF_W_COEFFICIENT", "KF_K_CONSTANT", "KF_L_CIRCUMFERENCE")));
				TransferImportEvaluate(new Dictionary<string, byte[]> { { "EvalCardVIN.DDD", DownloadFiles.Card("DF00002000003900", "NEUNDREI", "EVA", Day, "B-EV 39") } });
				TransferImportEvaluate(new Dictionary<string, byte[]> { { "EvalVUVIN.DDD", DownloadFiles.VU("WDB9634031L393939", "B-EV 39", "NEUNDREI", "EVA", "DF00002000003900", Day) } });
				PageKit.Open("Vehicles");
				Assert.Equal("WDB9634031L393939", PageKit.GridRows(PageKit.Find<DataGrid>("dbgrdVehicleList")).Cast<DataRowView>().Single(r => Convert.ToString(r["RegistrationNumber"]) == "B-EV 39")["kf_vin"]);
				// The tachograph chart summary: a card-only day has the odometers of the card's record of its vehicle
				// (08:00 to 17:00); a card's day after a VU's keeps the VU's odometers, which this card doesn't hold,
				// and takes the card's times with its activities.
				TransferImportEvaluate(new Dictionary<string, byte[]> { { "EvalVehicleOdo.DDD", DownloadFiles.VU("WDB9634031L110011", "B-EV 1100", "NACHVU", "EVA", "DF00002000001100", Day) } });
				TransferImportEvaluate(new Dictionary<string, byte[]> { { "EvalCardAfterVU.DDD", DownloadFiles.Card("DF00002000001100", "NACHVU", "EVA", Day) },
					{ "EvalCardOdo.DDD", DownloadFiles.Card("DF00002000001200", "NURKARTE", "EVA", Day, "B-EV 1200") } });
				DataSet summary = new DataSet();
				Assert.Equal(0, new BOReports().GetDriverTachoSummary(CommonFunctions.DateToString(Day), CommonFunctions.DateToString(Day), PageKit.Query("SELECT KF_DRV_CODE FROM KT_DRIVER_CARD " +
					"WHERE KF_DRIVERCARD_NO IN ('DF00002000001100', 'DF00002000001200')", false).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0])).ToArray(), ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture), ref summary));
				Assert.Equal(new[] { "NACHVU,B-EV 1100,0,1440,123456,123806", "NURKARTE,B-EV 1200,0,1440,123456,123806" },
					Rows(summary.Tables["DrvTachoSummary"].DefaultView.ToTable(false, "SURNAME", "VEHREGNO", "ACTSTTM", "ACTFTTM", "STODO", "FNODO")).OrderBy(r => r));
			});
		}
		finally
		{
			PageKit.Query(Passenger, false, "False", oper);
		}
	}

	[Fact]
	public void TheSpeedGraphOfAVehicleWithADTCOHasTheFilesSpeeds()
	{
		PageKit.Run(() =>
		{
			TransferImportEvaluate(new Dictionary<string, byte[]> { { "EvalGraph.DDD", DownloadFiles.VU("WDB9634031L121212", "B-SG 1212", "GRAF", "GINA", "DF00002000001400", Day) } });
			// The graph of the file as the VU archive overview's "View speed graph" opens it: the DTCO's
			// authorised speed and the file's two minutes of speeds under the driver slot's card.
			Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer.BOSpeedGraph graph = new Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer.BOSpeedGraph(Convert.ToInt32(Globals.AccountId), Convert.ToInt32(PageKit.Scalar("SELECT KF_DOWNLOAD_ID FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME = 'EvalGraph.DDD'", false)));
			Assert.Equal(90, graph.AuthorisedSpeed());
			DataTable days = graph.ExtractAllSpeedData(Day.AddDays(-1), Day.AddDays(1));
			Assert.Equal(new[] { "DF00002000001400" }, days.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["card"]).Trim()));
			DataTable speeds = graph.ExtractSpeedDataForDateAndCard((DateTime)days.Rows[0]["date"], Convert.ToString(days.Rows[0]["card"]));
			Assert.Equal(Enumerable.Repeat(80, 60).Concat(Enumerable.Repeat(85, 60)), speeds.Rows.Cast<DataRow>().Select(r => (int)r["speed"]));
		});
	}

	[Fact]
	public void VehicleSpeedProtocolOfADayWithNoDriverHasItsMinuteRows()
	{
		PageKit.Run(() =>
		{
			// The card was in the co-driver slot: the vehicle's speeds belong to no driver.
			TransferImportEvaluate(new Dictionary<string, byte[]> { { "EvalNoDriver.DDD", DownloadFiles.VU("WDB9634031L131313", "B-ND 1313", "DREIZEHN", "DORA", "DF00002000001300", Day, 1) } });
			DataSet speeds = new dsDailyVehicleSpeedProtocol();
			Assert.Equal(0, new BOReports().GetDailyVehicleSpeedProtocol(CommonFunctions.DateToString(Day), CommonFunctions.DateToString(Day.AddDays(1)), null, new[] { "B-ND 1313" }, "S", "1", true, ref speeds));
			Assert.Equal(1440, speeds.Tables["KT_VEHICLE_SPEED"].Rows.Count);
			Assert.Equal(new[] { "510,80", "511,85" }, speeds.Tables["KT_VEHICLE_SPEED"].Rows.Cast<DataRow>().Where(r => Convert.ToDouble(r["KF_SPEED"]) > 0).Select(r => r["KF_TIME"] + "," + r["KF_SPEED"]));
		});
	}

	/// <summary>A card of one day (DownloadFiles) imported and evaluated: its driver's code.</summary>
	private static int ImportCard(string card, string surname)
	{
		TransferImportEvaluate(new Dictionary<string, byte[]> { { "Eval" + surname + ".DDD", DownloadFiles.Card(card, surname, "EVA", Day) } });
		return Convert.ToInt32(PageKit.Scalar("SELECT KF_DRV_CODE FROM KT_DRIVER_CARD WHERE KF_DRIVERCARD_NO = @P0", false, card));
	}

	[Fact]
	public void ThePlannerSavesAnEventOfAnImportedDriver()
	{
		DateTime month = DateTime.Today.AddDays(1 - DateTime.Today.Day);
		List<Form> dialogs = new List<Form>();
		int driver = 0;
		List<string> messages = PageKit.Run(() =>
		{
			driver = ImportCard("DF00002000000500", "FUENF");
			PageKit.Answer = form =>
			{
				dialogs.Add(form);
				if (form is UIAddModifyDriverEvents)
				{
					PageKit.Find<ComboBox>("m_cboEvent").SelectedIndex = 1;
					PageKit.Set("m_txtStartDate", CommonFunctions.DateToString(month));
					PageKit.Set("m_txtEndDate", CommonFunctions.DateToString(month));
					PageKit.Click("m_cmdOk");
					// A refused event leaves the dialog open.
					form.Close();
					return true;
				}
				if (!(form is UIShowPlannerEvents))
					return false;
				PageKit.Click("m_cmdAdd");
				form.Close();
				return true;
			};
			PageKit.Open("DriverPlanner");
			ComboBox drivers = PageKit.Find<ComboBox>("m_cboDriver");
			for (int i = 0; i < drivers.Items.Count; i++)
				if (drivers.GetItemText(drivers.Items[i]).Contains("FUENF"))
					drivers.SelectedIndex = i;
			PageKit.Click("m_cmdShowEvents");
			// The page leaves its closed dialogs to the finalizer (see ChartsPlannerTests).
			dialogs.ForEach(d => d.Dispose());
		});
		Assert.DoesNotContain(ResourceHandler.GetValue("Forms.CommonError", "en-GB"), messages);
		Assert.Equal(month, Convert.ToDateTime(PageKit.Scalar("SELECT KF_START_DATE FROM KT_DP_EVENTS WHERE KF_DRV_CODE = @P0", false, driver)));
		PageKit.Query("DELETE FROM KT_DP_EVENTS WHERE KF_DRV_CODE = @P0", false, driver);
	}

	[Fact]
	public void ModifyOpensAnImportedChart()
	{
		List<string> messages = PageKit.Run(() =>
		{
			ImportCard("DF00002000000600", "SECHS");
			PageKit.Messages.Clear();
			Globals.GetInstance().SessionInfo["EvaluationMonth"] = "March, 2024";
			PageKit.Open("ChartDetails");
			ComboBox drivers = PageKit.Find<ComboBox>("cbxDriverList");
			for (int i = 0; i < drivers.Items.Count; i++)
				if (drivers.GetItemText(drivers.Items[i]).Contains("SECHS"))
					drivers.SelectedIndex = i;
			ListView charts = PageKit.Find<ListView>("lstChartList");
			Assert.Equal(1, charts.Items.Count);
			charts.Items[0].Selected = true;
			PageKit.Click("cmdModify");
			Assert.True(PageKit.Find("cmdShiftChart").Visible);
			Globals.GetInstance().SessionInfo["EvaluationMonth"] = null;
		});
		Assert.Empty(messages);
	}

	[Fact]
	public void DamagedFileIsShownAsParseFailed()
	{
		byte[] damaged = DownloadFiles.Card("DF00002000000300", "DREI", "DORA", Day);
		Array.Resize(ref damaged, damaged.Length - 20);
		PageKit.Run(() =>
		{
			TransferImportEvaluate(new Dictionary<string, byte[]> { { "EvalDamaged.DDD", damaged }, { "EvalCard4.DDD", DownloadFiles.Card("DF00002000000400", "VIER", "VERA", Day) } });

			Assert.Equal("Failure", PageKit.Scalar("SELECT KF_PARSE_STATUS FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME = 'EvalDamaged.DDD'", false));
			Assert.Null(PageKit.Scalar("SELECT KF_DRV_CODE FROM KT_DRIVER_CARD WHERE KF_DRIVERCARD_NO = 'DF00002000000300'", false));
			// The wizard lists evaluated card files too once the user's import settings include them.
			PageKit.Open("ImportWizardSettings");
			PageKit.Find<CheckBox>("m_chkIncludSuccess").Checked = true;
			PageKit.Click("m_cmdOk");
			PageKit.Open("ImportWizard");
			PageKit.Invoke(PageKit.Find("cmdDCFileDisplay"), "OnClick", EventArgs.Empty);
			PageKit.Query("UPDATE KT_PARAM_SETTINGS SET KF_PARAM_VALUE = 'False' WHERE KF_PARAM_NAME = 'DCIncludSucc'", false);
			ListView list = PageKit.Find<ListView>("m_lvwFileList");
			Func<string, ListViewItem> rowOf = name => list.Items.Cast<ListViewItem>().First(i => i.SubItems[4].Text == name);
			// The good file's row shows what the card holds; the damaged one is "Parse Failed".
			Assert.Equal(new[] { "VIER", "VERA", "DF00002000000400" }, rowOf("EvalCard4.DDD").SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Take(3).Select(t => t.Text));
			ListViewItem row = rowOf("EvalDamaged.DDD");
			Assert.Contains("Parse Failed", row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(t => t.Text));

			// A double click on its evaluation status opens the conflict list with the parse failure.
			string[] shown = null;
			PageKit.Answer = form =>
			{
				shown = form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
					.Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(t => t.Text))).ToArray();
				form.DialogResult = DialogResult.Cancel;
				return true;
			};
			row.Selected = true;
			int x = list.Columns.Cast<ColumnHeader>().Take(8).Sum(c => c.Width) + list.Columns[8].Width / 2;
			PageKit.Invoke(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, row.Bounds.Y + row.Bounds.Height / 2, 0));
			PageKit.Invoke(list, "OnDoubleClick", EventArgs.Empty);
			Assert.NotNull(shown);
			Assert.Single(shown);
			Assert.StartsWith("DC|100|The card file could not be read (premature end of file).|", shown[0]);
			Assert.EndsWith("|Error", shown[0]);
		});
	}

	[Fact]
	public void UnknownVehicleOfACardIsAskedAboutAndAdded()
	{
		List<string> messages;
		try
		{
			messages = PageKit.Run(() =>
			{
				PageKit.Open("ImportWizardSettings");
				PageKit.Click("m_optPrompUnkwowVeh");
				PageKit.Click("m_cmdOk");
				TransferImportEvaluate(new Dictionary<string, byte[]> { { "EvalCardVeh.DDD", DownloadFiles.Card("DF00002000000800", "ELF", "ELLA", Day, "B-CV 800") } });

				List<string[]> shown = ResolveConflicts("DC", "EvalCardVeh.DDD", form =>
				{
					((TextBox)form.Controls.Find("txtReference", true)[0]).Text = "CV800";
					((Button)form.Controls.Find("m_cmdSave", true)[0]).PerformClick();
				});
				Assert.Equal(new[] { "DC|200|Unknown vehicle|Conflict" }, shown[0]);
				Assert.Equal(new[] { "DC|200|Unknown vehicle|Resolved" }, shown[1]);
				Evaluate();
				Assert.Equal("Success", PageKit.Scalar("SELECT KF_EVALUATION_STATUS FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME = 'EvalCardVeh.DDD'", false));
				Assert.Equal(new[] { "B-CV 800,CV800,2024-03-01 00:00" }, Rows(PageKit.Query("SELECT v.KF_VEH_REG_NO, v.KF_VEH_ID_NO, a.KF_CHART_ST_DT FROM KT_CHART_DRIVER_VEHICLE a " +
					"INNER JOIN KT_VEHICLE v ON v.KF_VEH_CODE = a.KF_VEH_CODE WHERE a.KF_CARDNUMBER = 'DF00002000000800'", false)));
			});
		}
		finally
		{
			// Back to the seeded "add".
			PageKit.Query("UPDATE KT_PARAM_SETTINGS SET KF_PARAM_VALUE = CASE KF_PARAM_NAME WHEN 'DCAddUnVehicle' THEN 'True' ELSE 'False' END WHERE KF_PARAM_NAME IN ('DCAddUnVehicle', 'DCPromptUnknownVeh')", false);
		}
		Assert.Contains("The vehicle has been added.", messages);
	}

	[Fact]
	public void UnknownDriverOfAVUIsAskedAboutAndAdded()
	{
		List<string> messages;
		try
		{
			messages = PageKit.Run(() =>
			{
				PageKit.Open("ImportWizardSettings");
				PageKit.Click("m_optPrompUnknowDri");
				PageKit.Click("m_cmdOk");
				TransferImportEvaluate(new Dictionary<string, byte[]> { { "EvalVUDrv.DDD", DownloadFiles.VU("WDB9634031L900900", "B-CD 900", "NEUN", "NINA", "DF00002000000900", Day) } });

				// The dialog shows the card holder's names; the driver is added with them.
				string[] names = null;
				List<string[]> shown = ResolveConflicts("VU", "EvalVUDrv.DDD", form =>
				{
					names = new[] { form.Controls.Find("m_txtSurname", true)[0].Text, form.Controls.Find("m_txtForename", true)[0].Text };
					((Button)form.Controls.Find("m_cmdSave", true)[0]).PerformClick();
				});
				Assert.Equal(new[] { "VU|100|Unknown driver|Conflict" }, shown[0]);
				Assert.Equal(new[] { "VU|100|Unknown driver|Resolved" }, shown[1]);
				Assert.Equal(new[] { "NEUN", "NINA" }, names);
				Evaluate();
				Assert.Equal("Success", PageKit.Scalar("SELECT KF_EVALUATION_STATUS FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME = 'EvalVUDrv.DDD'", false));
				Assert.Equal(new[] { "NEUN,B-CD 900,510" }, Rows(PageKit.Query("SELECT d.KF_SUR_NM, v.KF_VEH_REG_NO, a.KF_CHART_ST_TM FROM KT_CHART_DRIVER_VEHICLE a INNER JOIN KT_DRIVER d ON d.KF_DRV_CODE = a.KF_DRV_CODE " +
					"INNER JOIN KT_DRIVER_CARD c ON c.KF_DRV_CODE = d.KF_DRV_CODE INNER JOIN KT_VEHICLE v ON v.KF_VEH_CODE = a.KF_VEH_CODE WHERE c.KF_DRIVERCARD_NO = 'DF00002000000900'", false)));
			});
		}
		finally
		{
			// Back to the seeded "add".
			PageKit.Query("UPDATE KT_PARAM_SETTINGS SET KF_PARAM_VALUE = CASE KF_PARAM_NAME WHEN 'VUAddUnDriver' THEN 'True' ELSE 'False' END WHERE KF_PARAM_NAME IN ('VUAddUnDriver', 'VUPromptUnknownDriv')", false);
		}
		Assert.Contains("The driver has been added.", messages);
	}

	[Fact]
	public void ACardDayOverlappingAStoredDayIsAChartConflict()
	{
		PageKit.Run(() =>
		{
			ImportCard("DF00002000001000", "ZEHN");
			// The same day again is the same chart; a day of the card from 02:00 overlaps it.
			TransferImportEvaluate(new Dictionary<string, byte[]> { { "EvalCardDay2.DDD", DownloadFiles.Card("DF00002000001000", "ZEHN", "EVA", Day) },
				{ "EvalCardLater.DDD", DownloadFiles.Card("DF00002000001000", "ZEHN", "EVA", Day, null, 120) } });
			string strCharts = "SELECT a.KF_CHART_ST_TM, a.KF_CHART_FN_TM, c.KF_TOT_RESTING FROM KT_CHART_DRIVER_VEHICLE a INNER JOIN KT_CHART_CENTER c ON c.KF_CHART_CODE = a.KF_CHART_CODE WHERE a.KF_CARDNUMBER = 'DF00002000001000'";
			Assert.Equal(new[] { "0,1440,510" }, Rows(PageKit.Query(strCharts, false)));
			Assert.Equal(new[] { "Success", "Conflict" }, Rows(PageKit.Query("SELECT KF_EVALUATION_STATUS FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME IN ('EvalCardDay2.DDD', 'EvalCardLater.DDD') ORDER BY KF_DOWNLOAD_ID", false)));

			// The existing chart deleted, the card's later day takes its place.
			PageKit.Reply = text => text == ResourceHandler.GetValue("ChartConflict.DeleteExistingChartQuestion", Globals.GetInstance().Culture) ? "Yes" : "OK";
			List<string[]> shown = ResolveConflicts("DC", "EvalCardLater.DDD", form =>
			{
				((RadioButton)form.Controls.Find("optExisitingChartOne", true)[0]).PerformClick();
				((RadioButton)form.Controls.Find("optIgnoreChart", true)[0]).Checked = true;
				((Button)form.Controls.Find("cmdOk", true)[0]).PerformClick();
			});
			Assert.Equal(new[] { "DC|300|Chart overlap|Conflict" }, shown[0]);
			Assert.Equal(new[] { "DC|300|Chart overlap|Resolved" }, shown[1]);
			Assert.Equal(new[] { "120,1440,390" }, Rows(PageKit.Query(strCharts, false)));
			Assert.Equal("Success", PageKit.Scalar("SELECT KF_EVALUATION_STATUS FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME = 'EvalCardLater.DDD'", false));
		});
	}

	[Fact]
	public void AStoredDayMovedEarlierMakesRoomForTheCardsLaterDay()
	{
		const string card = "DF00002000004620";
		PageKit.Run(() =>
		{
			ImportCard(card, "ZWANZIG");
			TransferImportEvaluate(new Dictionary<string, byte[]> { { "EvalCardMoved.DDD", DownloadFiles.Card(card, "ZWANZIG", "EVA", Day, null, 120) } });
			DataRow conflict = PageKit.Query("SELECT l.KF_IMPORT_ID, l.KF_DATA_STREAM, f.KF_DOWNLOAD_ID, f.KF_UPDATE_DATE FROM KT_IMPORT_AUDITLOG l INNER JOIN KT_DOWNLOAD_FILES f ON f.KF_DOWNLOAD_ID = l.KF_DOWNLOAD_ID " +
				"WHERE f.KF_ORIGINAL_FILENAME = 'EvalCardMoved.DDD' AND l.KF_MESSAGE_TYPE = 'Conflict'", false).Rows[0];
			int offending = Convert.ToInt32(Convert.ToString(conflict["KF_DATA_STREAM"]).Split('~').Last());
			DataRow later = PageKit.Query("SELECT KF_CHART_ST_DT, KF_CHART_ST_TM, KF_CHART_FN_DT, KF_CHART_FN_TM FROM KT_OFFENDCHART_DRIVER_VEHICLE WHERE KF_CHART_CODE = @P0", false, offending).Rows[0];
			// The stored day (00:00 to 24:00) moved 22 hours earlier ends where the card's later day begins.
			Assert.Equal(0, new BOImportWizard().ShiftExistingChart(Convert.ToInt32(PageKit.Scalar("SELECT KF_CHART_CODE FROM KT_CHART_DRIVER_VEHICLE WHERE KF_CARDNUMBER = @P0", false, card)), offending,
				Convert.ToInt32(conflict["KF_DOWNLOAD_ID"]), Convert.ToInt32(conflict["KF_IMPORT_ID"]), Convert.ToDateTime(Convert.ToString(conflict["KF_UPDATE_DATE"])), 1320,
				ResourceHandler.GetValue("ChartConflict.Earlier", Globals.GetInstance().Culture), Convert.ToString(later["KF_CHART_ST_DT"]), Convert.ToInt32(later["KF_CHART_ST_TM"]),
				Convert.ToString(later["KF_CHART_FN_DT"]), Convert.ToInt32(later["KF_CHART_FN_TM"])));
			Assert.Equal(new[] { "2024-02-29 00:00,120,2024-03-01 00:00,120", "2024-03-01 00:00,120,2024-03-01 00:00,1440" }, Rows(PageKit.Query("SELECT KF_CHART_ST_DT, KF_CHART_ST_TM, KF_CHART_FN_DT, KF_CHART_FN_TM " +
				"FROM KT_CHART_DRIVER_VEHICLE WHERE KF_CARDNUMBER = @P0 ORDER BY KF_CHART_ST_DT, KF_CHART_ST_TM", false, card)));
			Assert.Equal("Success", PageKit.Scalar("SELECT KF_EVALUATION_STATUS FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME = 'EvalCardMoved.DDD'", false));
		});
	}
}
