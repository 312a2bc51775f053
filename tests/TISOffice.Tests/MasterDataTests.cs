/*
 * End-to-end tests for the master-data pages (sites, drivers, vehicles, their groups, tachograph
 * types and the fleet-data import), driven through PageKit. Each test passes a body to
 * PageKit.Run, which logs in on a fresh MainWindow, and the body opens pages by their menu tag,
 * fills boxes and clicks buttons while PageKit records every message box text. The assertions
 * compare that record with the en-GB resource texts and read the database to confirm what was
 * stored or removed. State is shared through the Globals singleton, PageKit.Reply (reset to "OK"
 * after each run) and the seeded databases, so each finally block puts back the settings and
 * deletes the rows the test made, whether or not an assertion failed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// Sites, drivers, vehicles and their groups through the pages as the menu opens them, on the seeded
/// databases, behind the key check (PageKit.Login). Each test removes what it adds.
/// </summary>
public class MasterDataTests
{
	/// <summary>
	/// The general failure text; several tests assert it is absent, so any step that ends in a
	/// generic error fails the test even when later steps succeed.
	/// </summary>
	private static readonly string Error = T("Forms.CommonError");

	/// <summary>
	/// Expected messages are looked up in the same resources the pages show, so the assertions
	/// follow changes of wording rather than fixing it.
	/// </summary>
	private static string T(string key) { return ResourceHandler.GetValue(key, "en-GB"); }

	private static void Combo(string name, int index)
	{
		// Setting SelectedIndex raises the combo's change handlers; the short wait pumps the
		// message loop so they finish before the next step.
		PageKit.Find<ComboBox>(name).SelectedIndex = index;
		PageKit.Wait(50);
	}

	/// <summary>Picks the list row whose column has that value, as a user's click does, and opens it.</summary>
	private static void OpenRow(string grid, string column, string value)
	{
		DataGrid g = PageKit.Find<DataGrid>(grid);
		DataView rows = PageKit.GridRows(g);
		// The loop has no break, so when several rows carry the value the last one wins; -1
		// remains only when none matches.
		int row = -1;
		for (int i = 0; i < rows.Count; i++)
			if (Convert.ToString(rows[i][column]) == value)
				row = i;
		Assert.True(row >= 0, value + " is not listed");
		// The index refers to the bound DataView, which is the order the grid shows, so the
		// current row and the double-click land on the matching driver or vehicle.
		g.CurrentRowIndex = row;
		PageKit.Invoke(g, "OnDoubleClick", EventArgs.Empty);
	}

	[Fact]
	public void ASiteWithItsInfringementSettingsIsAddedModifiedAndDeleted()
	{
		// Behind the company module's key (a key licenses further sites; none is made here).
		object count = PageKit.Scalar("SELECT KF_SITECOUNT FROM KT_SITECOUNT", true);
		// The licensed site count is read first so the finally block can restore it, even if the
		// run fails.
		PageKit.Query("UPDATE KT_SITECOUNT SET KF_SITECOUNT = 0", true);
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				// Working time checks on: a new site takes the set directive, 0.
				PageKit.Query("UPDATE KT_PARAM_SETTINGS SET KF_PARAM_VALUE = @P0 WHERE KF_PARAM_NAME = @P1", false, "True", "ChkWTD");
				Globals.GetInstance().InfringementFlag = true;
				PageKit.Open("Sites");
				PageKit.Click("cmdAdd");
				// The directive list must already be filled when Add is pressed, before anything
				// is picked from it.
				Assert.NotEmpty(((DataTable)PageKit.Find<ComboBox>("cboDirective").DataSource).Rows);
				// The seeded site's reference is refused.
				PageKit.Set("txtReference", "TIS");
				PageKit.Set("txtName", "Depot two");
				PageKit.Set("txtLocation", "Leeds");
				// This save is expected to be refused with SameRefNo, the first recorded message;
				// the next save with a fresh reference succeeds.
				PageKit.Click("cmdSave");
				PageKit.Set("txtReference", "MDSITE");
				PageKit.Click("cmdSave");
				PageKit.Click("cmdModify");
				PageKit.Set("txtName", "Depot 2");
				PageKit.Click("cmdSave");
				Assert.Equal("Depot 2", PageKit.Scalar("SELECT KF_SITE_NAME FROM KT_SITES WHERE KF_SITE_ID = @P0", false, "MDSITE"));
				// Moving between the sites shows each one without an error.
				PageKit.Click("cmdLast");
				PageKit.Click("cmdFirst");
				// A save that fails on moving to another site keeps the input on screen.
				PageKit.Reply = text => "Yes";
				PageKit.Click("cmdModify");
				PageKit.Set("txtName", "");
				PageKit.Click("cmdFirst");
				Assert.Equal("", PageKit.Find("txtName").Text);
				PageKit.Click("cmdClear");
				// The delete question is also answered Yes, giving the last two messages of the
				// list checked below.
				PageKit.Click("cmdDelete");
			});
			// The seven messages follow the steps in order: the refused reference, two saves, the
			// question on moving, the missing name, then the delete question and its success.
			Assert.Equal(new[] { T("SiteDetails.SameRefNo"), T("SiteDetails.SaveSuccess"), T("SiteDetails.SaveSuccess"), T("SiteDetails.UnsavedChanges"), T("SiteDetails.NameMandatory"), T("SiteDetails.DeleteQuestion"), T("SiteList.DeleteSuccess") }, messages);
			// Scalar returns null when the query has no rows, so null here means the site row is
			// gone.
			Assert.Null(PageKit.Scalar("SELECT KF_SITE_CODE FROM KT_SITES WHERE KF_SITE_ID = @P0", false, "MDSITE"));
		}
		finally
		{
			PageKit.Query("UPDATE KT_PARAM_SETTINGS SET KF_PARAM_VALUE = @P0 WHERE KF_PARAM_NAME = @P1", false, "False", "ChkWTD");
			// The refused first save should store nothing, but the row is deleted by name in case
			// it was stored.
			PageKit.Query("DELETE FROM KT_SITES WHERE KF_SITE_NAME = @P0", false, "Depot two");
			PageKit.Query("DELETE FROM KT_SITES WHERE KF_SITE_ID = @P0", false, "MDSITE");
			PageKit.Query("UPDATE KT_SITECOUNT SET KF_SITECOUNT = @P0", true, count);
		}
	}

	/// <summary>A site stored with no working days opens in both site pages and the planner without an error.</summary>
	[Fact]
	public void ASiteWithNoWorkingDaysOpens()
	{
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				// The update runs inside Run, after the login, and the finally block restores the
				// column even if the run throws.
				PageKit.Query("UPDATE KT_SITES SET KF_WORKING_DAYS = NULL WHERE KF_SITE_CODE = 1", false);
				// The site page is opened and put into Modify once under each value of the
				// infringement flag.
				foreach (bool infringement in new[] { false, true })
				{
					Globals.GetInstance().InfringementFlag = infringement;
					PageKit.Open("Sites");
					PageKit.Click("cmdModify");
				}
				PageKit.Open("DriverPlanner");
			});
			Assert.Empty(messages);
		}
		finally
		{
			PageKit.Query("UPDATE KT_SITES SET KF_WORKING_DAYS = 62 WHERE KF_SITE_CODE = 1", false);
		}
	}

	[Fact]
	public void ASecondSiteNeedsTheCompanyModule()
	{
		// Unlike the first site test, the licensed count is left as seeded here, so the save is
		// refused with the company-module message and no row is written.
		List<string> messages = PageKit.Run(() =>
		{
			PageKit.Open("Sites");
			PageKit.Click("cmdAdd");
			PageKit.Set("txtReference", "MDSITE2");
			PageKit.Set("txtName", "No key");
			PageKit.Set("txtLocation", "York");
			PageKit.Click("cmdSave");
		});
		Assert.Equal(new[] { T("SiteDetails.CompanyModule") }, messages);
		Assert.Null(PageKit.Scalar("SELECT KF_SITE_CODE FROM KT_SITES WHERE KF_SITE_ID = @P0", false, "MDSITE2"));
	}

	/// <summary>
	/// After the driver is saved, tab index 2 is selected so the licence buttons and boxes are
	/// found.
	/// </summary>
	private static void AddDriver(string reference, string surname)
	{
		PageKit.Click("cmdAdd");
		PageKit.Set("txtDriverCode", reference);
		PageKit.Set("txtForename", "Ann");
		PageKit.Set("txtSurname", surname);
		PageKit.Click("cmdSave");
		PageKit.Find<TabControl>("tbcDrvGeneral").SelectedIndex = 2;
		PageKit.Click("cmdAddLicense");
		Combo("cboLicenseType", 0);
		PageKit.Set("txtNumber", "L" + reference);
		PageKit.Click("cmdSave");
	}

	[Fact]
	public void TwoDriversWithLicencesAreListedOneModifiedOneDeleted()
	{
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				PageKit.Open("Drivers");
				PageKit.Click("cmdAdd");
				PageKit.Set("txtDriverCode", "MD1");
				// A save with a reference but no surname is refused; this is the first recorded
				// message.
				PageKit.Click("cmdSave");
				AddDriver("MD1", "Smith");
				// The second call reuses MD1, so its save is refused with SameRefNo; the Jones
				// input stays on the form and is saved below under MD2.
				AddDriver("MD1", "Jones");
				PageKit.Set("txtDriverCode", "MD2");
				PageKit.Click("cmdSave");
				PageKit.Find<TabControl>("tbcDrvGeneral").SelectedIndex = 2;
				PageKit.Click("cmdAddLicense");
				Combo("cboLicenseType", 0);
				PageKit.Set("txtNumber", "LMD2");
				PageKit.Click("cmdSave");
				PageKit.Click("cmdBack");
				// The driver picked in the list is the one that opens, whichever was shown last.
				OpenRow("dbgrdDriverList", "Reference", "MD1");
				Assert.Equal("MD1", PageKit.Find("txtDriverCode").Text);
				// The card grid's column header must come from the resource, which shows that the
				// page has put its own texts in place.
				Assert.Equal(T("DriverDetails.CardNumber"), PageKit.Find<DataGrid>("dbgrdDriverCard").TableStyles[0].GridColumnStyles["KF_DRIVERCARD_NO"].HeaderText);
				PageKit.Click("cmdModify");
				PageKit.Set("txtForename", "Anne");
				PageKit.Click("cmdSave");
				PageKit.Click("cmdBack");
				OpenRow("dbgrdDriverList", "Reference", "MD2");
				Assert.Equal("MD2", PageKit.Find("txtDriverCode").Text);
				// Yes confirms the delete question that cmdDelete raises.
				PageKit.Reply = text => "Yes";
				PageKit.Click("cmdDelete");
			});
			Assert.DoesNotContain(Error, messages);
			Assert.Equal(T("DriverDetails.SurnameMandatory"), messages[0]);
			Assert.Contains(T("DriverDetails.SameRefNo"), messages);
			// The MD1 licence must be the one added with Smith, since only that save of MD1
			// succeeded.
			Assert.Equal("LMD1", PageKit.Scalar("SELECT l.KF_LICENSE_NUMBER FROM KT_DRIVER_LICENCE l, KT_DRIVER d WHERE l.KF_DRV_CODE = d.KF_DRV_CODE AND d.KF_DRV_ID_NO = @P0", false, "MD1"));
			Assert.Equal("Anne", PageKit.Scalar("SELECT KF_FOR_NM FROM KT_DRIVER WHERE KF_DRV_ID_NO = @P0", false, "MD1"));
			Assert.Null(PageKit.Scalar("SELECT KF_DRV_CODE FROM KT_DRIVER WHERE KF_DRV_ID_NO = @P0", false, "MD2"));
		}
		finally
		{
			// Licences go first: their delete finds the driver codes through KT_DRIVER, so
			// deleting the drivers first would leave the licences behind.
			PageKit.Query("DELETE FROM KT_DRIVER_LICENCE WHERE KF_DRV_CODE IN (SELECT KF_DRV_CODE FROM KT_DRIVER WHERE KF_DRV_ID_NO IN ('MD1', 'MD2'))", false);
			PageKit.Query("DELETE FROM KT_DRIVER WHERE KF_DRV_ID_NO IN ('MD1', 'MD2')", false);
		}
	}

	private static void AddVehicle(string registration)
	{
		PageKit.Click("cmdAdd");
		PageKit.Set("txtRegistrationNo", registration);
		Combo("cboTransportType", 0);
		// Find matches control names exactly, so these names carry the asterisk as written; each
		// combo takes its first entry.
		Combo("cboEquipmentType*", 0);
		Combo("cboTachographType*", 0);
		Combo("cboUsedTcoChart*", 0);
		Combo("cboMeasuringRange*", 0);
		PageKit.Click("cmdSave");
	}

	[Fact]
	public void TwoVehiclesWithATachographAreListedModifiedAndDeleted()
	{
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				PageKit.Open("Vehicles");
				AddVehicle("MDV1");
				AddVehicle("MDV2");
				// Modify acts on MDV2, the vehicle shown last, which is its third successful save,
				// as counted below.
				PageKit.Click("cmdModify");
				PageKit.Set("txtMake", "Volvo");
				PageKit.Click("cmdSave");
				PageKit.Click("cmdBack");
				// Only registrations starting with MDV are counted, so vehicles of other tests or
				// seeds don't change the figure.
				Assert.Equal(2, PageKit.GridRows(PageKit.Find<DataGrid>("dbgrdVehicleList")).Cast<DataRowView>().Count(r => Convert.ToString(r["RegistrationNumber"]).StartsWith("MDV")));
				PageKit.Reply = text => "Yes";
				OpenRow("dbgrdVehicleList", "RegistrationNumber", "MDV1");
				Assert.Equal("MDV1", PageKit.Find("txtRegistrationNo").Text);
				PageKit.Click("cmdDelete");
				PageKit.Click("cmdBack");
				OpenRow("dbgrdVehicleList", "RegistrationNumber", "MDV2");
				// Volvo appearing on MDV2 shows that the modify was stored on the second vehicle
				// and not the first.
				Assert.Equal("Volvo", PageKit.Find("txtMake").Text);
				PageKit.Click("cmdDelete");
			});
			Assert.DoesNotContain(Error, messages);
			Assert.Equal(3, messages.FindAll(m => m == T("VehicleDetails.SaveSuccess")).Count);
			Assert.Equal(2, messages.FindAll(m => m == T("VehicleDetails.DeleteSuccess")).Count);
			Assert.Null(PageKit.Scalar("SELECT KF_VEH_CODE FROM KT_VEHICLE WHERE KF_VEH_REG_NO IN ('MDV1', 'MDV2')", false));
		}
		finally
		{
			// Child tables come before KT_VEHICLE because each delete finds its codes through
			// KT_VEHICLE.
			foreach (string table in new[] { "KT_VEHICLE_EQUIPMENT", "KT_VEHICLE_TCO_DETAILS", "KT_VEHICLE" })
				PageKit.Query("DELETE FROM " + table + " WHERE KF_VEH_CODE IN (SELECT KF_VEH_CODE FROM KT_VEHICLE WHERE KF_VEH_REG_NO IN ('MDV1', 'MDV2'))", false);
		}
	}

	[Fact]
	public void ACancelledCalendarKeepsAVehicleDate()
	{
		// The messages are not checked here; the date box is what matters.
		PageKit.Run(() =>
		{
			PageKit.Open("Vehicles");
			PageKit.Click("cmdAdd");
			PageKit.Set("txtRegistrationDate", "01/02/2020");
			// The calendar is closed without OK (PageKit.Answer closes it).
			PageKit.Click("cmdRegistrationDate");
			Assert.Equal("01/02/2020", PageKit.Find("txtRegistrationDate").Text);
		});
	}

	/// <summary>Import fleet data and the driver page's Add draw their codes from the same sequence.</summary>
	[Fact]
	public void AnImportedDriverTakesTheNextCodeAndAnAddAfterItSaves()
	{
		string dir = Path.Combine(Path.GetTempPath(), "md-import");
		Directory.CreateDirectory(dir);
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				string sep = Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
				// A record of 25 empty fields with only indexes 0, 2, 3 and 5 filled; index 5
				// carries the seeded site's name.
				string[] driver = Enumerable.Repeat("", 25).ToArray();
				driver[0] = "MDIMP";
				driver[2] = "Ivy";
				driver[3] = "Imported";
				driver[5] = "Head Office";
				// The file is named by the resource text for the driver file and holds a first
				// line of 25 fields ahead of the record.
				File.WriteAllLines(Path.Combine(dir, T("UtilityImport.imFileDr")), new[] { string.Join(sep, Enumerable.Repeat("F", 25)), string.Join(sep, driver) });
				string sequence = "SELECT KF_SEQ_VALUE FROM KT_SEQUENCE WHERE KF_SEQ_NAME = 'KF_DRV_CODE'";
				// The sequence is read before the import so both the new code and the advanced
				// sequence can be checked against it.
				int last = Convert.ToInt32(PageKit.Scalar(sequence, false));
				PageKit.Open("ImportFleetData");
				PageKit.Find<CheckBox>("m_chkImpotrSt").Checked = PageKit.Find<CheckBox>("m_chkImpotrVh").Checked = false;
				PageKit.Find<CheckBox>("m_chkImpotrDr").Checked = true;
				PageKit.Set("m_txtFilePath", dir);
				PageKit.Click("m_cmdImport");
				Assert.Equal(last + 1, Convert.ToInt32(PageKit.Scalar("SELECT KF_DRV_CODE FROM KT_DRIVER WHERE KF_DRV_ID_NO = 'MDIMP'", false)));
				// Since the sequence now equals the imported code, the Add below draws the next
				// value and saves without a clash; only the import and save messages appear.
				Assert.Equal(last + 1, Convert.ToInt32(PageKit.Scalar(sequence, false)));
				PageKit.Open("Drivers");
				PageKit.Click("cmdAdd");
				PageKit.Set("txtDriverCode", "MDADD");
				PageKit.Set("txtSurname", "Added");
				PageKit.Set("txtForename", "Later");
				PageKit.Click("cmdSave");
			});
			Assert.Equal(new[] { T("UtilityImport.ImportFinished"), T("DriverDetails.SaveSuccess") }, messages);
			Assert.NotNull(PageKit.Scalar("SELECT KF_DRV_CODE FROM KT_DRIVER WHERE KF_DRV_ID_NO = 'MDADD'", false));
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_DRIVER WHERE KF_DRV_ID_NO IN ('MDIMP', 'MDADD')", false);
			// The folder is deleted recursively so the file written by this run goes with it.
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void ADriverGroupAndAVehicleGroupAreAddedAndDeleted()
	{
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				// Yes answers each group's delete question.
				PageKit.Reply = text => "Yes";
				foreach (string menu in new[] { "DriverGroup", "VehicleGroup" })
				{
					PageKit.Open(menu);
					PageKit.Click("cmdAdd");
					PageKit.Set("txtCode", "MD" + menu);
					PageKit.Set("txtDesc", menu);
					PageKit.Click("cmdSave");
					Assert.NotNull(PageKit.Scalar("SELECT KF_GROUP_ID FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE = @P0", false, "MD" + menu));
					PageKit.Click("cmdDelete");
				}
			});
			Assert.DoesNotContain(Error, messages);
			// Both group pages show the driver-group save text, so it appears twice.
			Assert.Equal(2, messages.FindAll(m => m == T("DriverGrpDetails.SaveSuccess")).Count);
			Assert.Null(PageKit.Scalar("SELECT KF_GROUP_ID FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE LIKE 'MD%'", false));
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE IN ('MDDriverGroup', 'MDVehicleGroup')", false);
		}
	}

	[Fact]
	public void AMoveOrBackWithASaveThatFailsKeepsAGroupOpen()
	{
		try
		{
			PageKit.Run(() =>
			{
				PageKit.Reply = text => "Yes";
				foreach (string menu in new[] { "DriverGroup", "VehicleGroup" })
				{
					PageKit.Open(menu);
					foreach (string code in new[] { "MA", "MB" })
					{
						PageKit.Click("cmdAdd");
						PageKit.Set("txtCode", code + menu);
						PageKit.Set("txtDesc", menu);
						// After MA and MB are saved, MB is the group shown, and the checks below
						// expect it to stay.
						PageKit.Click("cmdSave");
					}
					PageKit.Click("cmdModify");
					PageKit.Set("txtDesc", "");
					// The save that a move or Back asks for is refused (no description), so the edits stay shown.
					PageKit.Click("cmdFstRec");
					Assert.Equal("MB" + menu, PageKit.Find("txtCode").Text);
					PageKit.Click("cmdBack");
					Assert.Equal("MB" + menu, PageKit.Find("txtCode").Text);
				}
			});
			// A tachograph type likewise, after an earlier save of it succeeded.
			PageKit.Run(() =>
			{
				PageKit.Reply = text => "Yes";
				PageKit.Open("TachTypes");
				PageKit.Click("cmdAdd");
				// All eleven numeric boxes get 1 so the first save passes; clearing txtRest later
				// is what makes the save on Back fail.
				foreach (string box in new[] { "txtMinDist", "txtMaxDist", "txtMinCons", "txtMaxCons", "txtConsumption", "txtMinMode", "txtMaxMode", "txtDriving", "txtActive", "txtPassive", "txtRest" })
					PageKit.Set(box, "1");
				PageKit.Set("txtName", "MB tach");
				PageKit.Click("cmdSave");
				PageKit.Click("cmdModify");
				PageKit.Set("txtRest", "");
				PageKit.Click("cmdBack");
				Assert.Equal("MB tach", PageKit.Find("txtName").Text);
			});
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE IN ('MADriverGroup', 'MAVehicleGroup', 'MBDriverGroup', 'MBVehicleGroup')", false);
			PageKit.Query("DELETE FROM KT_TACHOGRAPH_TYPES WHERE KF_TCO_TYPE = 'MB tach'", false);
		}
	}

	/// <summary>A site page left with unsaved input and answered No leaves no pending changes to the next site page.</summary>
	[Fact]
	public void ASitePageLeftUnsavedLeavesTheNextOneClean()
	{
		List<string> messages = PageKit.Run(() =>
		{
			// No declines the save question, so the unsaved input is dropped and nothing is
			// stored.
			PageKit.Reply = text => "No";
			foreach (bool infringement in new[] { false, true })
			{
				Globals.GetInstance().InfringementFlag = infringement;
				PageKit.Open("Sites");
				PageKit.Click("cmdAdd");
				PageKit.Set("txtName", "Unsaved");
				PageKit.Open("Sites");
				DataGrid list = PageKit.Find<DataGrid>("dbgrdSiteList");
				// Row 0 is opened only to view it, so the third Open must raise no question; two
				// iterations give exactly two messages.
				list.CurrentRowIndex = 0;
				PageKit.Invoke(list, "OnDoubleClick", EventArgs.Empty);
				// The site is only viewed, so leaving it asks nothing.
				PageKit.Open("Sites");
			}
		});
		Assert.Equal(new[] { T("Common.CallBackSave"), T("Common.CallBackSave") }, messages);
	}

	/// <summary>A site saved on a tab change with a reference is held to the same start and finish range as one without.</summary>
	[Fact]
	public void ASiteSavedOnATabChangeWithAReferenceKeepsItsTimesInRange()
	{
		object count = PageKit.Scalar("SELECT KF_SITECOUNT FROM KT_SITECOUNT", true);
		PageKit.Query("UPDATE KT_SITECOUNT SET KF_SITECOUNT = 0", true);
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				Globals.GetInstance().InfringementFlag = true;
				// With AutoSave on, the tab change saves without asking, so the only message is
				// the range refusal.
				Globals.GetInstance().Settings["AutoSave"] = "True";
				PageKit.Open("Sites");
				PageKit.Click("cmdAdd");
				PageKit.Set("txtReference", "MDTAB");
				PageKit.Set("txtName", "Night depot");
				PageKit.Set("txtLocation", "Hull");
				PageKit.Set("txtFinishtime", "08:00");
				PageKit.Find<TabControl>("tbcSite").SelectedIndex = 1;
				// The wait lets the tab change handlers run, and with them the save and its
				// message.
				PageKit.Wait(100);
			});
			Assert.Equal(new[] { T("SiteDetails.RangePCV") }, messages);
			Assert.Null(PageKit.Scalar("SELECT KF_SITE_CODE FROM KT_SITES WHERE KF_SITE_ID = @P0", false, "MDTAB"));
		}
		finally
		{
			// AutoSave lives only in the in-memory settings, so it is reset here for the tests
			// that run later in the same process.
			Globals.GetInstance().Settings["AutoSave"] = "False";
			PageKit.Query("DELETE FROM KT_SITES WHERE KF_SITE_ID = @P0", false, "MDTAB");
			PageKit.Query("UPDATE KT_SITECOUNT SET KF_SITECOUNT = @P0", true, count);
		}
	}
}
