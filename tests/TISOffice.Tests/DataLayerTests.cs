using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// The data layer on the seeded databases, through DBConn as the program connects: the admin
/// database from the registry settings (AdminDBServer points at the SQL Server stand-in), the
/// company database through the account's row in KT_ACCOUNT. Company TIS, user ADMIN, password
/// ADMIN are the seed's administrator.
/// </summary>
public class DataLayerTests
{
	private static VOUser LoginAs(string company, string user, string password, out int result)
	{
		VOUser voUser = new VOUser();
		voUser.CompanyCode = company;
		voUser.UserCode = user;
		voUser.Password = EncryptionHandler.Encrypt(password.ToUpperInvariant());
		result = new DBLogin().ValidateLogin(ref voUser);
		return voUser;
	}

	/// <summary>
	/// Logs the administrator in and opens the company database, as Login does.
	/// </summary>
	private static void OpenCompany()
	{
		int result;
		VOUser voUser = LoginAs("TIS", "ADMIN", "ADMIN", out result);
		Assert.Equal(0, result);
		Globals.OperCode = voUser.OperCode;
		Globals.UserCode = "ADMIN";
		if (DBConn.AccountId != voUser.AccountId)
			DBConn.AccountId = voUser.AccountId;
		Assert.False(DBConn.InvalidCompanyDB);
	}

	[Fact]
	public void AdminDatabaseIsReachedThroughTheRegistrySettings()
	{
		DBConn.GetInstance();
		Assert.False(DBConn.InvalidAdminDB);
		SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
		Assert.Equal(ConnectionState.Open, conn.State);
		Assert.Equal("TISAdminDB", conn.Database);
		// The pages that name the connection by enum get the same connection.
		Assert.Same(conn, DBConn.GetInstance().GetConnection(DBConn.enumDBType.AdminDBSQL, DBConn.enumConnectionType.SQLFlag));
		// A closed connection is opened again on the next request.
		DBConn.Close("AdminDBSQL");
		Assert.Equal(ConnectionState.Open, DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag").State);
	}

	[Fact]
	public void UnreachableServerMarksTheAdminDatabaseInvalid()
	{
		// DBConn connects once per process (application domain), so a fresh domain reads the
		// settings pointing at a port where nothing listens.
		const string CommonKey = "SOFTWARE\\QUARIREX\\TISOffice\\Common";
		string server = RegistryHandler.ReadValueLM("AdminDBServer", CommonKey);
		var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		AppDomain domain = AppDomain.CreateDomain("unreachable", null, AppDomain.CurrentDomain.SetupInformation);
		try
		{
			RegistryHandler.WriteValueLM("AdminDBServer", "127.0.0.1," + port, CommonKey);
			Probe probe = (Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName);
			Assert.True(probe.InvalidAdminDB());
		}
		finally
		{
			RegistryHandler.WriteValueLM("AdminDBServer", server, CommonKey);
			AppDomain.Unload(domain);
		}
	}

	public class Probe : MarshalByRefObject
	{
		public bool InvalidAdminDB()
		{
			DBConn.GetInstance();
			return DBConn.InvalidAdminDB;
		}
	}

	[Fact]
	public void AnAccountThatFailsToOpenLeavesTheNextAccountValid()
	{
		OpenCompany();
		string account = DBConn.AccountId;
		// No account row: its company database can't be opened.
		DBConn.AccountId = "-1";
		Assert.True(DBConn.InvalidCompanyDB);
		DBConn.AccountId = account;
		Assert.False(DBConn.InvalidCompanyDB);
	}

	[Fact]
	public void LoginFindsTheSeededAdministratorAndTellsTheRejectionsApart()
	{
		int result;
		VOUser voUser = LoginAs(" tis ", "admin", "admin", out result);
		Assert.Equal(0, result);
		Assert.Equal("1", voUser.OperCode);
		Assert.False(string.IsNullOrEmpty(voUser.AccountId));

		LoginAs("NOSUCH", "ADMIN", "ADMIN", out result);
		Assert.Equal((int)VALIDATION.INVALID_COMPANY, result);
		LoginAs("TIS", "NOSUCH", "ADMIN", out result);
		Assert.Equal((int)VALIDATION.INVALID_USER, result);
		LoginAs("TIS", "ADMIN", "WRONG", out result);
		Assert.Equal(4, result);
	}

	[Fact]
	public void MainMenuIsReadFromTheMenuView()
	{
		DataSet dsMenu = new DataSet();
		Assert.Equal(0, new DBMainScreen().GetMainMenu(ref dsMenu));
		Assert.True(dsMenu.Tables["V_MENU"].Rows.Count > 0);
		Assert.True(dsMenu.Tables["V_MENU"].Columns.Contains("KF_CLASS_NAME"));
	}

	[Fact]
	public void CompanyDatabaseOpensForTheAccountAndListsItsSites()
	{
		OpenCompany();
		DataSet dsSites = new DataSet();
		Assert.Equal(0, new DBMaster().GetSiteList(ref dsSites));
		int count = dsSites.Tables["KT_SITES"].Rows.Count;
		Assert.True(count > 0);
		Assert.Equal(1, Convert.ToInt32(dsSites.Tables["KT_SITES"].Select("KF_SITE_CODE = 1").Length));
		// A second call replaces the rows instead of adding to them.
		new DBMaster().GetSiteList(ref dsSites);
		Assert.Equal(count, dsSites.Tables["KT_SITES"].Rows.Count);
	}

	[Fact]
	public void ASiteSaveThatFailsLeavesTheNextSaveWorking()
	{
		OpenCompany();
		VOSite site = new VOSite();
		site.SiteCode = "1";
		site.Reference = "DLSITE";
		site.Name = "second try";
		// Code 1 is the seeded site, so the insert fails.
		Assert.Equal(-173, new DBMaster().SaveSite(ref site));
		site.SiteCode = Convert.ToString(Convert.ToInt32(PageKit.Scalar("SELECT MAX(KF_SITE_CODE) FROM KT_SITES", false)) + 1);
		try
		{
			Assert.Equal(0, new DBMaster().SaveSite(ref site));
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_USER_SITES WHERE KF_SITE_CODE = @P0", false, site.SiteCode);
			PageKit.Query("DELETE FROM KT_SITES WHERE KF_SITE_CODE = @P0", false, site.SiteCode);
		}
	}

	[Fact]
	public void VehicleGroupIsAddedValidatedEditedAndDeleted()
	{
		OpenCompany();
		DBGroup dbGroup = new DBGroup();
		string code = "G" + DateTime.Now.Ticks % 100000000;
		BODataGroup group = new BODataGroup();
		group.GroupCode = code;
		group.Description = "test group";
		int before = dbGroup.IGetTotalGroups();

		int groupId;
		Assert.Equal(0, dbGroup.IAddGroupInfo(group, out groupId));
		Assert.True(groupId > 0);
		Assert.Equal(before + 1, dbGroup.IGetTotalGroups());
		Assert.Equal(1, dbGroup.IValidateGroupCode(code.ToLowerInvariant()));

		group.Description = "edited";
		Assert.Equal(0, dbGroup.IEditGroupInfo(group, groupId));
		Assert.Equal("edited", dbGroup.DSGetGroupAttributes(groupId).Tables["KT_CONFIGURATION_GROUP"].Rows[0]["kf_group_desc"]);
		Assert.Equal(0, dbGroup.IGetTotalVehicleCount(groupId));

		Assert.Equal(0, dbGroup.IDeleteGroupInfo(groupId));
		Assert.Equal(0, dbGroup.IValidateGroupCode(code));
		// A group that is gone can be neither edited nor deleted.
		Assert.Equal(-1, dbGroup.IEditGroupInfo(group, groupId));
		Assert.Equal(-1, dbGroup.IDeleteGroupInfo(groupId));
	}

	[Fact]
	public void ImportArchiveOptionsAreSavedAndAStaleSaveIsRefused()
	{
		OpenCompany();
		DBImportWizard dbWizard = new DBImportWizard();
		DataSet dsOptions = new DataSet();
		Assert.Equal(0, dbWizard.GetImportWizardArchiveOptions(Globals.OperCode, ref dsOptions));
		DateTime stamp = dsOptions.Tables["KT_PARAM_SETTINGS"].Rows.Count > 0
			? Convert.ToDateTime(dsOptions.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString())
			: new DateTime(2000, 1, 1);

		VOImportArchiveOptions voOptions = new VOImportArchiveOptions();
		voOptions.dtIWAOpt = stamp;
		voOptions.ProcessNewDCFilesAuto = true;
		Assert.Equal(0, dbWizard.SaveIWizardArchDC(Globals.OperCode, voOptions));

		// The page reads the stamp back through its text, as here, and saves with it.
		dsOptions = new DataSet();
		dbWizard.GetImportWizardArchiveOptions(Globals.OperCode, ref dsOptions);
		DataRow row = dsOptions.Tables["KT_PARAM_SETTINGS"].Rows[0];
		Assert.Equal("DCProcNewAutoArchive", row["KF_PARAM_NAME"]);
		Assert.Equal("True", row["KF_PARAM_VALUE"]);
		voOptions.dtIWAOpt = Convert.ToDateTime(row["KF_UPDATE_DATE"].ToString());
		voOptions.ProcessNewDCFilesAuto = false;
		Assert.Equal(0, dbWizard.SaveIWizardArchDC(Globals.OperCode, voOptions));

		// Saving again with the stamp read before the last save is refused.
		voOptions.dtIWAOpt = stamp;
		Assert.Equal(-613, dbWizard.SaveIWizardArchDC(Globals.OperCode, voOptions));
	}

	[Fact]
	public void AVehicleSavedFromItsGeneralTabKeepsItsIdleRangeMinimum()
	{
		OpenCompany();
		VOVehicle vehicle = new VOVehicle();
		vehicle.VehicleCode = "990002";
		vehicle.RegistrationNumber = "DLIDLE";
		vehicle.RegistrationDate = vehicle.LastODOEntry = vehicle.DateOfLastODOEntry = vehicle.PurchaseDate = vehicle.DisposalDate = "";
		vehicle.AssignedSite = vehicle.VehicleType = "1";
		vehicle.TargetCons = vehicle.FreightCap = vehicle.NetLoad = vehicle.MaxWeight = "0";
		// The page's defaults: green band 800 to 1200, idle range 250 to 500.
		vehicle.GreenBandMin = "800";
		vehicle.GreenBandMax = "1200";
		vehicle.IdleRangeMin = "250";
		vehicle.IdleRangeMax = "500";
		try
		{
			Assert.Equal(0, new DBMaster().SaveTBGeneral(ref vehicle));
			Assert.Equal(250, Convert.ToInt32(PageKit.Scalar("SELECT KF_IDLERANGE_RPMMIN FROM KT_VEHICLE WHERE KF_VEH_CODE = 990002", false)));
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_VEHICLE WHERE KF_VEH_CODE = 990002", false);
		}
	}

	[Fact]
	public void ADriverDateOfBirthIsStoredAsEnteredOnADayFirstServer()
	{
		OpenCompany();
		VODriver driver = new VODriver();
		driver.DriverCode = "990014";
		driver.DriverID = "DLDOB";
		driver.Forename = "Ann";
		driver.Surname = "Born";
		driver.AssignedSite = "1";
		driver.AssignedVehicle = driver.HiringDate = driver.LeavingDate = driver.Nationality = driver.Children = driver.NativeCountry = "";
		driver.DateOfBirth = new DateTime(1980, 3, 25).ToShortDateString();
		// A server whose language is British English reads dates day first.
		PageKit.Query("SET LANGUAGE british", false);
		try
		{
			Assert.Equal(0, new DBMaster().SaveDriver(ref driver));
			Assert.Equal(new DateTime(1980, 3, 25), Convert.ToDateTime(PageKit.Scalar("SELECT KF_DOB FROM KT_DRIVER WHERE KF_DRV_CODE = 990014", false)));
		}
		finally
		{
			PageKit.Query("SET LANGUAGE us_english", false);
			PageKit.Query("DELETE FROM KT_DRIVER WHERE KF_DRV_CODE = 990014", false);
		}
	}

	[Fact]
	public void EditedTachographTypeSettingsReachTheirOwnRows()
	{
		OpenCompany();
		// A type added by hand (source M) sorts before the two seeded ones (source S).
		PageKit.Query("INSERT INTO KT_TACHOGRAPH_TYPES (KF_TCO_TYPE, KF_REST_WIDTH, KF_SOURCE) VALUES (@P0, 1, 'M')", false, "A DL tach");
		try
		{
			DataSet dsGrid = new DataSet();
			DBTachograph dbTachograph = new DBTachograph();
			Assert.Equal(0, dbTachograph.GetTachographTypeSettings(ref dsGrid));
			dsGrid.Tables["KT_TACHOGRAPH_TYPES"].Select("KF_TCO_TYPE = 'Standard 140 km/h'")[0]["KF_REST_WIDTH"] = 5;
			Assert.Equal(0, dbTachograph.SetTachographTypeSettings(ref dsGrid));
			string width = "SELECT KF_REST_WIDTH FROM KT_TACHOGRAPH_TYPES WHERE KF_TCO_TYPE = @P0";
			Assert.Equal(5, Convert.ToInt32(PageKit.Scalar(width, false, "Standard 140 km/h")));
			Assert.Equal(1, Convert.ToInt32(PageKit.Scalar(width, false, "Standard 125 km/h")));
			Assert.Equal("M", PageKit.Scalar("SELECT KF_SOURCE FROM KT_TACHOGRAPH_TYPES WHERE KF_TCO_TYPE = @P0", false, "A DL tach"));
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_TACHOGRAPH_TYPES WHERE KF_TCO_TYPE = @P0", false, "A DL tach");
			PageKit.Query("UPDATE KT_TACHOGRAPH_TYPES SET KF_REST_WIDTH = 1 WHERE KF_TCO_TYPE = @P0", false, "Standard 140 km/h");
		}
	}

	[Fact]
	public void AnEventChartOverlappingTheStartOfAnotherChartIsMovedEarlier()
	{
		OpenCompany();
		// The driver's stored chart runs 09:30 to 12:00; the event runs 08:00 to 10:00.
		DateTime day = new DateTime(2021, 3, 10);
		PageKit.Query("INSERT INTO KT_CHART_DRIVER_VEHICLE (KF_CHART_CODE, KF_DRV_CODE, KF_CHART_ST_DT, KF_CHART_ST_TM, KF_CHART_FN_DT, KF_CHART_FN_TM) VALUES (990013, 990013, @P0, 570, @P0, 720)", false, day);
		SqlTransaction trans = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag").BeginTransaction();
		try
		{
			int adjust = 0;
			Assert.True(new DBImportWizard().CheckEventOverlapWithOtherCharts(0, "990013", day, 480, day, 600, trans, true, 60, ref adjust));
			Assert.Equal(-30, adjust);
		}
		finally
		{
			trans.Rollback();
			PageKit.Query("DELETE FROM KT_CHART_DRIVER_VEHICLE WHERE KF_CHART_CODE = 990013", false);
		}
	}

	[Fact]
	public void AServiceFileDeletedByAnArchiveOnlyRunKeepsItsDetail()
	{
		OpenCompany();
		DateTime stamp = new DateTime(2021, 3, 10, 8, 0, 0);
		PageKit.Query("INSERT INTO KT_DOWNLOAD_FILES (KF_DATA_SOURCE, KF_ORIGINAL_FILENAME, KF_FILE_FORMAT, KF_UPDATE_DATE) VALUES ('SV', 'dl-service.DDD', 'E', @P0)", false, stamp);
		object id = PageKit.Scalar("SELECT MAX(KF_DOWNLOAD_ID) FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME = 'dl-service.DDD'", false);
		PageKit.Query("INSERT INTO KT_SVFILE_DETAIL (KF_DOWNLOAD_ID, KF_LASTDOWNLOAD_DATE) VALUES (@P0, @P1)", false, id, stamp);
		string process = Globals.GetInstance().ProcessSelected;
		Globals.GetInstance().ProcessSelected = "A";
		try
		{
			// Archive only: the download row (format E, as the wizard lists service files) stays, and
			// so does its service detail.
			Assert.Equal(0, new DBImportWizard().DeleteDownloadFile(Convert.ToInt32(id), "SV", "E", stamp));
			Assert.Equal(1, Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = @P0", false, id)));
			Assert.Equal(1, Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_SVFILE_DETAIL WHERE KF_DOWNLOAD_ID = @P0", false, id)));
		}
		finally
		{
			Globals.GetInstance().ProcessSelected = process;
			PageKit.Query("DELETE FROM KT_SVFILE_DETAIL WHERE KF_DOWNLOAD_ID = @P0; DELETE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = @P0", false, id);
		}
	}

	[Fact]
	public void ADriverStartDateFallsBackToTheLastDownloadWhenTheCardHasNoStartDate()
	{
		OpenCompany();
		DateTime lastDownload = new DateTime(2021, 3, 10);
		PageKit.Query("INSERT INTO KT_DOWNLOAD_FILES (KF_DATA_SOURCE, KF_ORIGINAL_FILENAME) VALUES ('DC', 'dl-start.DDD')", false);
		object id = PageKit.Scalar("SELECT MAX(KF_DOWNLOAD_ID) FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME = 'dl-start.DDD'", false);
		PageKit.Query("INSERT INTO KT_DCFILE_DETAIL (KF_DOWNLOAD_ID, KF_DRIVERCARD_NO, KF_LASTDOWNLOAD_DATE, KF_SITE_CODE) VALUES (@P0, 'DF000000123456', @P1, 1)", false, id, lastDownload);
		// A card's fields as the conflict keeps them (DC layout, see SaveAssignDriver), field 10
		// the card's start date, here empty; no first activity date is stored.
		string stream = "~DF00000012345601~D~MUSTERMANN~MAX~01/01/1980~AB12CDE~01/03/2020~KBA~1~~01/03/2025~0~0~0~10/03/2021~0~0";
		try
		{
			Assert.Equal(lastDownload, new DBImportWizard().GetDriverStartDate("DC", Convert.ToInt32(id), stream));
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_DCFILE_DETAIL WHERE KF_DOWNLOAD_ID = @P0; DELETE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = @P0", false, id);
		}
	}
}
