/*
 * Drives the office application's transfer, fleet export and import, card reader, archive
 * retrieval and archive report pages through PageKit, then checks the outcome in the database, in
 * written files or in the page's controls. Each test seeds its own rows with fixed codes (901 to
 * 903, 961 and 962) or names starting with "ia-" or "IA", and deletes them again. The PageKit.Run
 * callback opens the pages, clicks their buttons and returns the messages shown, which some tests
 * assert on afterwards. Card and VU download bytes come from DownloadFiles and are written to
 * temporary folders that are removed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// Transfer, fleet data export and import, the card reader, archive retrieval and the archive
/// reports, each through its page as MainWindow opens it from the menu. The card and VU downloads
/// are built byte by byte as ParserTests builds them.
/// </summary>
public class ImportArchiveTests
{
	/// <summary>
	/// Two distinct card numbers: Card1 is tied to MUSTERMANN in the generated card and VU
	/// downloads, and Card2 to the second card file and the gap report driver.
	/// </summary>
	private const string Card1 = "DF00001234567800";
	private const string Card2 = "DF00009999999900";
	/// <summary>
	/// Each call makes a fresh folder named with a GUID, so tests never share files; callers delete
	/// it recursively in finally.
	/// </summary>
	private static string NewFolder()
	{
		string strFolder = Path.Combine(Path.GetTempPath(), "tis-ia-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(strFolder);
		return strFolder;
	}

	/// <summary>
	/// The install home is read from the machine-wide registry key, and the reader test uses it to
	/// find the Temp and XML copies it has to remove.
	/// </summary>
	private static string Home()
	{
		return RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
	}

	// The site lists need the user's SiteDisplay setting, which the seed leaves empty ([login] point 6).
	private static void SiteDisplay()
	{
		// Only an empty setting is filled in, so a value the user already has is kept.
		if (Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]) == "")
			Globals.GetInstance().Settings["SiteDisplay"] = "Site Name, Site code order by site name";
	}

	private static void DeleteDriver(int iCode)
	{
		// Card detail and card rows go before the driver row, all matched through the same @P0
		// code.
		PageKit.Query("DELETE FROM KT_DCFILE_DETAIL WHERE KF_DRV_CODE = @P0; DELETE FROM KT_DRIVER_CARD WHERE KF_DRV_CODE = @P0; DELETE FROM KT_DRIVER WHERE KF_DRV_CODE = @P0", false, iCode);
	}

	// A driver of the seeded site, hired before the period, with a card that has no validity limits.
	private static void AddDriver(int iCode, string strCard)
	{
		// Deleting first lets a rerun after a failed test insert the same code without a key
		// clash.
		DeleteDriver(iCode);
		// The ID number is "IA" plus the code, so 902 gives IA902; site 1 and a hiring date of
		// 2020-01-01 put the driver on the seeded site before any test period.
		PageKit.Query("INSERT INTO KT_DRIVER (KF_DRV_CODE, KF_DRV_ID_NO, KF_SUR_NM, KF_FOR_NM, KF_SITE_CODE, KF_HIRING_DT) VALUES (@P0, @P1, 'MUSTERMANN', 'MAX', 1, '2020-01-01');" +
			"INSERT INTO KT_DRIVER_CARD (KF_DRV_CODE, KF_DRIVERCARD_NO) VALUES (@P0, @P2)", false, iCode, "IA" + iCode, strCard);
	}

	[Fact]
	public void TwoCardFilesAndAVUFileAreTransferredIntoTheArchive()
	{
		string strFolder = NewFolder();
		// The first card's bytes are kept to compare against the blob stored in the archive.
		byte[] card1 = DownloadFiles.Card(Card1, "MUSTERMANN", "MAX", new DateTime(2024, 3, 1));
		File.WriteAllBytes(Path.Combine(strFolder, "ia-card1.DDD"), card1);
		File.WriteAllBytes(Path.Combine(strFolder, "ia-card2.DDD"), DownloadFiles.Card(Card2, "SCHMIDT", "MAX", new DateTime(2024, 3, 2)));
		// The VU download names the same driver and Card1 as the first card file.
		File.WriteAllBytes(Path.Combine(strFolder, "ia-vu.DDD"), DownloadFiles.VU("WDB9634031L123456", "B-TS 1234", "MUSTERMANN", "MAX", Card1, new DateTime(2024, 3, 1)));
		try
		{
			PageKit.Run(() =>
			{
				// VU downloads are listed once the user's transfer setting allows them.
				Globals.GetInstance().Settings["vuTransDownFIle"] = "True";
				PageKit.Open("TransferData");
				// The folder button (its dialog closed) turns the button back to Search.
				PageKit.Click("m_cmdFilePath");
				PageKit.Set("m_txtReadSource", strFolder);
				PageKit.Click("m_cmdSearch");
				ListView list = PageKit.Find<ListView>("m_lvwDownloadFiles");
				// Column 7 holds the data source, and sorting makes the check independent of
				// listing order: two card files and one VU file.
				Assert.Equal(new[] { "DC", "DC", "VU" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[7].Text).OrderBy(s => s));
				PageKit.Invoke(PageKit.Find("m_rdbAll"), "OnClick", EventArgs.Empty);
				// This second press comes after every row is selected, and the archive rows
				// queried next are what it has to produce.
				PageKit.Click("m_cmdSearch");
				// The join keeps only files with an archive row, and ordering by original name
				// puts ia-card1.DDD first.
				DataTable files = PageKit.Query("SELECT f.KF_ORIGINAL_FILENAME, f.KF_DATA_SOURCE, f.KF_ARCHIVE_STATUS, a.KF_ARCHIVE_FILE FROM KT_DOWNLOAD_FILES f, KT_ARCHIVE_DETAIL a WHERE a.KF_DOWNLOAD_ID = f.KF_DOWNLOAD_ID AND f.KF_ORIGINAL_FILENAME LIKE 'ia-%' ORDER BY f.KF_ORIGINAL_FILENAME", false);
				Assert.Equal(new[] { "ia-card1.DDD DC Success", "ia-card2.DDD DC Success", "ia-vu.DDD VU Success" },
					files.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]));
				// The archived blob must equal the bytes written to disk exactly.
				Assert.Equal(card1, (byte[])files.Rows[0][3]);
				// Archive rows are removed before the download rows whose KF_DOWNLOAD_ID they
				// reference.
				PageKit.Query("DELETE FROM KT_ARCHIVE_DETAIL WHERE KF_DOWNLOAD_ID IN (SELECT KF_DOWNLOAD_ID FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME LIKE 'ia-%'); DELETE FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME LIKE 'ia-%'", false);
			});
		}
		finally
		{
			Directory.Delete(strFolder, true);
		}
	}

	[Fact]
	public void ExportedFleetDataImportsBack()
	{
		string strFolder = NewFolder();
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				PageKit.Query("DELETE FROM KT_DRIVER WHERE KF_DRV_ID_NO = 'IA901'; DELETE FROM KT_VEHICLE WHERE KF_VEH_ID_NO = 'IA901'", false);
				PageKit.Query("INSERT INTO KT_VEHICLE (KF_VEH_CODE, KF_VEH_REG_NO, KF_VEH_ID_NO, KF_SITE_CODE, KF_VEH_TYPE, KF_TRANSPORT_TYPE_CODE, KF_VEH_REG_DATE) VALUES (901, 'IA 901', 'IA901', 1, 2, 2, '2020-05-04');" +
					"INSERT INTO KT_DRIVER (KF_DRV_CODE, KF_DRV_ID_NO, KF_SUR_NM, KF_FOR_NM, KF_SITE_CODE, KF_VEH_CODE, KF_TRANSPORT_TYPE, KF_HIRING_DT, KF_DOB) VALUES (901, 'IA901', 'EXPORTED', 'ERIKA', 1, 901, 1, '2021-02-03', '1980-05-17')", false);
				PageKit.Open("ExportFleetData");
				// The first export targets a subfolder that does not exist, and messages[0] is
				// later checked against the UtilityExport.foldExist text.
				PageKit.Set("m_FilePath", Path.Combine(strFolder, "missing"));
				PageKit.Find<CheckBox>("m_chkDriverExp").Checked = true;
				PageKit.Find<CheckBox>("m_chkVehicleExp").Checked = true;
				PageKit.Find<CheckBox>("m_chkSiteExp").Checked = true;
				PageKit.Click("m_cmdExport");
				PageKit.Set("m_FilePath", strFolder);
				PageKit.Click("m_cmdExport");
				// The fleet goes, then comes back from the files; rows the import adds besides
				// this test's own are taken out again afterwards.
				int iMaxVeh = Convert.ToInt32(PageKit.Scalar("SELECT ISNULL(MAX(KF_VEH_CODE), 0) FROM KT_VEHICLE WHERE KF_VEH_CODE <> 901", false));
				int iMaxDrv = Convert.ToInt32(PageKit.Scalar("SELECT ISNULL(MAX(KF_DRV_CODE), 0) FROM KT_DRIVER WHERE KF_DRV_CODE <> 901", false));
				// The exported vehicle and driver are removed so the import has to recreate them
				// from the files.
				PageKit.Query("DELETE FROM KT_DRIVER WHERE KF_DRV_CODE = 901; DELETE FROM KT_VEHICLE WHERE KF_VEH_CODE = 901", false);
				PageKit.Open("ImportFleetData");
				PageKit.Set("m_txtFilePath", strFolder);
				PageKit.Find<CheckBox>("m_chkImpotrDr").Checked = true;
				PageKit.Find<CheckBox>("m_chkImpotrVh").Checked = true;
				PageKit.Find<CheckBox>("m_chkImpotrSt").Checked = true;
				PageKit.Click("m_cmdImport");
				DataTable veh = PageKit.Query("SELECT KF_VEH_REG_NO, KF_SITE_CODE, KF_TRANSPORT_TYPE_CODE, KF_VEH_REG_DATE, KF_VEH_CODE FROM KT_VEHICLE WHERE KF_VEH_ID_NO = 'IA901'", false);
				DataTable drv = PageKit.Query("SELECT d.KF_SUR_NM, d.KF_SITE_CODE, v.KF_VEH_REG_NO, d.KF_TRANSPORT_TYPE, d.KF_HIRING_DT, d.KF_DOB FROM KT_DRIVER d LEFT JOIN KT_VEHICLE v ON v.KF_VEH_CODE = d.KF_VEH_CODE WHERE d.KF_DRV_ID_NO = 'IA901'", false);
				// Sites count against the licence: without a key none is added.
				Assert.Equal(1, Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_SITES", false)));
				// Cleanup runs before the asserts, with the results already copied into veh and
				// drv, so a failing assert leaves no rows behind.
				PageKit.Query("DELETE FROM KT_DRIVER WHERE KF_DRV_CODE > @P0 OR KF_DRV_ID_NO = 'IA901'; DELETE FROM KT_VEHICLE WHERE KF_VEH_CODE > @P1 OR KF_VEH_ID_NO = 'IA901'", false, iMaxDrv, iMaxVeh);
				// The stored '2020-05-04' reads back as 04/05/2020 in day/month/year form.
				Assert.Equal("IA 901|1|2|04/05/2020", string.Join("|", veh.Rows[0][0], veh.Rows[0][1], veh.Rows[0][2], ((DateTime)veh.Rows[0][3]).ToString("dd/MM/yyyy")));
				Assert.Equal("EXPORTED|1|IA 901|1|03/02/2021|17/05/1980", string.Join("|", drv.Rows[0][0], drv.Rows[0][1], drv.Rows[0][2], drv.Rows[0][3],
					((DateTime)drv.Rows[0][4]).ToString("dd/MM/yyyy"), ((DateTime)drv.Rows[0][5]).ToString("dd/MM/yyyy")));
			});
			Assert.Equal(ResourceHandler.GetValue("UtilityExport.foldExist", Globals.GetInstance().Culture), messages[0]);
			Assert.Contains(ResourceHandler.GetValue("UtilityImport.ImportFinished", Globals.GetInstance().Culture), messages);
		}
		finally
		{
			Directory.Delete(strFolder, true);
		}
	}

	[Fact]
	public void ACardReadThroughTheReaderIsShownInTheViewer()
	{
		string strCard = Path.Combine(Path.GetTempPath(), "ia-reader.DDD");
		File.WriteAllBytes(strCard, DownloadFiles.Card(Card1, "MUSTERMANN", "MAX", new DateTime(2024, 3, 1)));
		// The generated card file's path is placed in TISOFFICE_CARD_FILE for this test and
		// cleared again in finally.
		Environment.SetEnvironmentVariable("TISOFFICE_CARD_FILE", strCard);
		string strShown = null;
		try
		{
			// Every form PageKit reports is recorded: for the download viewer, its m_txtContent
			// text; for any other form, just its name.
			PageKit.Answer = form =>
			{
				strShown = form.Name == "UIDownloadFileViewer" ? form.Controls.Find("m_txtContent", true)[0].Text : form.Name;
				return false;
			};
			PageKit.Run(() =>
			{
				PageKit.Open("DriverCard");
				PageKit.Click("cmdReadCard");
				// The read is given 1.5 seconds to run before Run returns.
				PageKit.Wait(1500);
			});
		}
		finally
		{
			Environment.SetEnvironmentVariable("TISOFFICE_CARD_FILE", null);
			File.Delete(strCard);
			// Copies of the read under the home Temp and XML folders are removed so they do not
			// linger.
			File.Delete(Path.Combine(Home(), "Temp", "ia-reader.DDD"));
			File.Delete(Path.Combine(Home(), "XML", "ia-reader.xml"));
		}
		// Asserting after finally lets cleanup run first; if the viewer never appeared, strShown
		// holds a form name or null and the check fails.
		Assert.Contains("<CardNumber>" + Card1 + "</CardNumber>", strShown);
		Assert.Contains("MUSTERMANN", strShown);
	}

	[Fact]
	public void ARetrievedCardFileIsWrittenBackByteForByte()
	{
		string strFolder = NewFolder();
		byte[] card = DownloadFiles.Card(Card1, "MUSTERMANN", "MAX", new DateTime(2024, 3, 1));
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				AddDriver(902, Card1);
				// The archive entry is built by hand: a download row, its blob in
				// KT_ARCHIVE_DETAIL, and a card detail row linking it to driver 902 on site 1.
				PageKit.Query("INSERT INTO KT_DOWNLOAD_FILES (KF_ARCHIVE_DATE, KF_ARCHIVE_STATUS, KF_DATA_SOURCE, KF_FILE_SIZE, KF_ORIGINAL_FILENAME, KF_INTERNAL_FILENAME, KF_FILE_LASTMODIFYDATE) VALUES (GETDATE(), 'Success', 'DC', @P0, 'ia-retrieve.DDD', 'ia-retrieve.DDD', GETDATE())", false, card.Length);
				object id = PageKit.Scalar("SELECT MAX(KF_DOWNLOAD_ID) FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME = 'ia-retrieve.DDD'", false);
				PageKit.Query("INSERT INTO KT_ARCHIVE_DETAIL (KF_ARCHIVE_FILE, KF_DOWNLOAD_ID, KF_LOCK_STATUS) VALUES (@P0, @P1, 'N');" +
					"INSERT INTO KT_DCFILE_DETAIL (KF_DOWNLOAD_ID, KF_DRIVERCARD_NO, KF_DRV_CODE, KF_LASTDOWNLOAD_DATE, KF_SITE_CODE) VALUES (@P1, @P2, 902, GETDATE(), 1)", false, card, id, Card1);
				SiteDisplay();
				PageKit.Open("RetrievalDC");
				// Controls on this page are found by visibility and localized text rather than by
				// name; the first visible combo box selects the site.
				ComboBox site = PageKit.All(PageKit.Window).OfType<ComboBox>().First(c => c.Visible);
				site.SelectedIndex = 0;
				ListView drivers = PageKit.All(PageKit.Window).OfType<ListView>().First(l => l.Visible);
				// Sub-item 3 holds the driver code.
				drivers.Items.Cast<ListViewItem>().First(i => i.SubItems[3].Text == "902").Checked = true;
				string strClientPC = ResourceHandler.GetValue("RetrievalVU.ClientPC", Globals.GetInstance().Culture);
				RadioButton clientPC = PageKit.All(PageKit.Window).OfType<RadioButton>().First(r => r.Visible && r.Text == strClientPC);
				clientPC.Checked = true;
				PageKit.Invoke(clientPC, "OnClick", EventArgs.Empty);
				// The only text box beside the Client PC radio button takes the target folder.
				clientPC.Parent.Controls.OfType<TextBox>().Single().Text = strFolder;
				string strRetrieval = ResourceHandler.GetValue("RetrievalVU.Retrieval", Globals.GetInstance().Culture);
				PageKit.All(PageKit.Window).OfType<Button>().First(b => b.Visible && b.Text == strRetrieval).PerformClick();
				PageKit.Wait(300);
				PageKit.Invoke(PageKit.Find("m_rdbAll"), "OnClick", EventArgs.Empty);
				// The retrieval page's start button.
				PageKit.Click("m_cmdCancel");
				Assert.Contains(PageKit.All(PageKit.Window), c => c.GetType().Name == "CrystalReportViewer" && c.Visible);
				PageKit.Query("DELETE FROM KT_ARCHIVE_DETAIL WHERE KF_DOWNLOAD_ID = @P0; DELETE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = @P0", false, id);
				DeleteDriver(902);
			});
			Assert.DoesNotContain("The report could not be created.", messages);
			// The retrieved file is named after the original file name and must match the archived
			// bytes exactly.
			Assert.Equal(card, File.ReadAllBytes(Path.Combine(strFolder, "ia-retrieve.DDD")));
		}
		finally
		{
			Directory.Delete(strFolder, true);
		}
	}

	[Fact]
	public void TheVUSummarySortsByFileName()
	{
		List<string> messages = PageKit.Run(() =>
		{
			// The same cleanup runs before seeding and after sorting; detail rows go first, then
			// downloads, then vehicles.
			const string strClean = "DELETE FROM KT_VUFILE_DETAIL WHERE KF_VEH_REG_NO LIKE 'IA SUM%'; DELETE FROM KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME LIKE 'ia-sum%'; DELETE FROM KT_VEHICLE WHERE KF_VEH_CODE IN (961, 962)";
			PageKit.Query(strClean, false);
			// For n = 1 and 2 this seeds vehicles 961 and 962, registrations IA SUM1 and IA SUM2,
			// and files ia-sum1.DDD and ia-sum2.DDD, all dated today.
			for (int n = 1; n <= 2; n++)
			{
				PageKit.Query("INSERT INTO KT_VEHICLE (KF_VEH_CODE, KF_VEH_REG_NO, KF_VEH_ID_NO, KF_SITE_CODE) VALUES (@P0, @P1, @P1, 1);" +
					"INSERT INTO KT_DOWNLOAD_FILES (KF_ARCHIVE_DATE, KF_ARCHIVE_STATUS, KF_DATA_SOURCE, KF_FILE_SIZE, KF_ORIGINAL_FILENAME, KF_SITE_CODE) VALUES (@P2, 'Success', 'VU', 2048, @P3, 1)", false, 960 + n, "IA SUM" + n, DateTime.Today, "ia-sum" + n + ".DDD");
				// MAX(KF_DOWNLOAD_ID) picks the download row inserted just before.
				PageKit.Query("INSERT INTO KT_VUFILE_DETAIL (KF_DOWNLOAD_ID, KF_VEH_REG_NO, KF_LASTDOWNLOAD_DATE, KF_SITE_CODE) VALUES ((SELECT MAX(KF_DOWNLOAD_ID) FROM KT_DOWNLOAD_FILES), @P0, @P1, 1)", false, "IA SUM" + n, DateTime.Today);
			}
			SiteDisplay();
			PageKit.Open("SummaryVU");
			ListView list = PageKit.All(PageKit.Window).OfType<ListView>().First(l => l.Visible);
			ColumnHeader name = list.Columns.Cast<ColumnHeader>().First(h => h.Text == ResourceHandler.GetValue("Setting.FileName", Globals.GetInstance().Culture));
			// One click on the File name column is expected to put ia-sum2.DDD ahead of
			// ia-sum1.DDD; other files in the list are filtered out.
			PageKit.Invoke(list, "OnColumnClick", new ColumnClickEventArgs(name.Index));
			PageKit.Query(strClean, false);
			Assert.Equal(new[] { "ia-sum2.DDD", "ia-sum1.DDD" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[name.Index].Text).Where(t => t.StartsWith("ia-sum")));
		});
		Assert.Empty(messages);
	}

	[Fact]
	public void TheDriverCardGapOverviewShowsTheGap()
	{
		PageKit.Run(() =>
		{
			AddDriver(903, Card2);
			// Two downloads in the month, with four days between the last activity of the first
			// and the first activity of the next.
			DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			// With month as the 1st, the first download covers month-20 to month-1 and the second
			// month+4 to month+8, so the gap is four days (month through month+3).
			PageKit.Query("INSERT INTO KT_DCFILE_DETAIL (KF_DRIVERCARD_NO, KF_DRV_CODE, KF_FIRSTACTIVITYDATE, KF_LAST_ACTIVITYDATE, KF_LASTDOWNLOAD_DATE, KF_SITE_CODE) VALUES (@P0, 903, @P1, @P2, @P3, 1);" +
				"INSERT INTO KT_DCFILE_DETAIL (KF_DRIVERCARD_NO, KF_DRV_CODE, KF_FIRSTACTIVITYDATE, KF_LAST_ACTIVITYDATE, KF_LASTDOWNLOAD_DATE, KF_SITE_CODE) VALUES (@P0, 903, @P4, @P5, @P6, 1)",
				false, Card2, month.AddDays(-20), month.AddDays(-1), month.AddDays(1), month.AddDays(4), month.AddDays(8), month.AddDays(9));
			SiteDisplay();
			PageKit.Open("ArchiveReports");
			ComboBox type = PageKit.Find<ComboBox>("m_cboArcReportType");
			// The report type is picked by its text prefix, as its position in the list is not
			// fixed.
			type.SelectedIndex = type.Items.Cast<object>().ToList().FindIndex(o => o.ToString().StartsWith("Driver card gap"));
			PageKit.Find<ListView>("m_lvwArchiveList").Items.Cast<ListViewItem>().First(i => i.SubItems[3].Text == "903").Checked = true;
			PageKit.Click("m_cmdPreview");
			// The driver is deleted once the preview has run; the grid read next already holds the
			// report rows.
			DeleteDriver(903);
			// Single also checks that driver 903 produces exactly one gap row.
			DataGridViewRow gap = PageKit.All(PageKit.Window).OfType<DataGridView>().First(g => g.Visible).Rows.Cast<DataGridViewRow>().Single();
			Assert.Equal("MUSTERMANN", gap.Cells["KF_SUR_NM"].Value);
			Assert.Equal(4, Convert.ToInt32(gap.Cells["KF_GAP_COUNT"].Value));
		});
	}
}
