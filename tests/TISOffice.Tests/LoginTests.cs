using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// The login, the session it sets up and the exit, through MainWindow on the seeded databases
/// (company TIS, user ADMIN), behind the software key check as PageKit logs in.
/// </summary>
public class LoginTests
{
	public LoginTests()
	{
		// Each start of the program begins without the connected-user check (Startup); the
		// login of an earlier test in this process left it on.
		Globals.GetInstance().checkDBValues = false;
	}

	[Fact]
	public void ExitLinkEndsTheRunAndSavesTheSession()
	{
		string host = Dns.GetHostName();
		double seconds = -1;
		int logoffsBefore = 0;
		List<string> messages = PageKit.Run(() =>
		{
			PageKit.Query("DELETE FROM KT_GLOBAL_SESSION_INFO WHERE KF_HOST_ADDR = @P0", true, host);
			logoffsBefore = Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_AUDIT WHERE KF_AUDIT_ACTION = 'Logoff'", true));
			Control exit = PageKit.Find("hypExit");
			// As Startup runs the window: its message loop, and the user's click on Exit in it.
			PageKit.Window.BeginInvoke(new MethodInvoker(() => typeof(Control)
				.GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(exit, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) })));
			Stopwatch watch = Stopwatch.StartNew();
			Application.Run(PageKit.Window);
			seconds = watch.Elapsed.TotalSeconds;
		});

		// The run ends (Startup goes on to its finally block, which removes the user entry) after
		// the exit has waited five seconds, with no message; the close it raises logs off no more.
		Assert.InRange(seconds, 0, 30);
		Assert.Empty(messages);
		DataTable session = PageKit.Query("SELECT KF_PARAM_NAME, KF_PARAM_VALUE, KF_UPDATE_USER FROM KT_GLOBAL_SESSION_INFO WHERE KF_HOST_ADDR = @P0 ORDER BY KF_PARAM_NAME", true, host);
		Assert.Equal(2, session.Rows.Count);
		Assert.Equal("CompanyCode|TIS|1", string.Join("|", session.Rows[0].ItemArray));
		Assert.Equal("UserCode|ADMIN|1", string.Join("|", session.Rows[1].ItemArray));
		Assert.Equal(logoffsBefore + 1, Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_AUDIT WHERE KF_AUDIT_ACTION = 'Logoff'", true)));
	}

	[Fact]
	public void LoginStoresTheDayCountAndLoadsThePrivilegesOfTheRole()
	{
		object usageStart = PageKit.Scalar("SELECT KF_USAGE_START_DATE FROM KT_MODULE WHERE KF_MODULE_ID = 2", true);
		PageKit.Query("UPDATE KT_MODULE SET KF_USAGE_START_DATE = @P0 WHERE KF_MODULE_ID = 2", true, DateTime.Today.AddDays(-10));
		int dayCount = -1;
		Hashtable privileges = null;
		List<string> messages;
		try
		{
			messages = PageKit.Run(() =>
			{
				dayCount = Convert.ToInt32(PageKit.Scalar("SELECT KF_LAST_RUN_DATE_DIFF FROM KT_MODULE WHERE KF_MODULE_ID = 2", true));
				privileges = Globals.GetInstance().Privileges;
				// The group pages read their privileges (MDG, MVG) when they open.
				PageKit.Open("DriverGroup");
				PageKit.Open("VehicleGroup");
			});
		}
		finally
		{
			PageKit.Query("UPDATE KT_MODULE SET KF_USAGE_START_DATE = @P0 WHERE KF_MODULE_ID = 2", true, usageStart);
		}

		Assert.Equal(10, dayCount);
		foreach (string key in new string[] { "MDG", "MVG", "UST" })
		{
			VOPrivileges privilege = (VOPrivileges)privileges[key];
			Assert.True(privilege != null, "no privilege " + key);
			Assert.Equal("1", privilege.RoleCode);
			Assert.True(privilege.Accessible);
		}
		Assert.Empty(messages);
	}

	[Fact]
	public void FleetSummaryOfTheSeededSiteListsADriverWithNoChart()
	{
		string sites = null;
		int rows = 0;
		string driver = null;
		List<string> messages = PageKit.Run(() =>
		{
			PageKit.Query("INSERT INTO KT_DRIVER (KF_DRV_CODE, KF_DRV_ID_NO, KF_SUR_NM, KF_FOR_NM, KF_SITE_CODE, KF_HIRING_DT, KF_UPDATE_USER, KF_UPDATE_DATE) VALUES (9151, 'LT9151', 'Nochart', 'Nina', 1, @P0, 'ADMIN', @P0)", false, DateTime.Today.AddYears(-1));
			// A driver whose chart of the month has no fuel figure is listed beside her, and a click
			// on him opens his overview with that chart.
			PageKit.Query("INSERT INTO KT_DRIVER (KF_DRV_CODE, KF_DRV_ID_NO, KF_SUR_NM, KF_FOR_NM, KF_SITE_CODE, KF_HIRING_DT, KF_UPDATE_USER, KF_UPDATE_DATE) VALUES (9152, 'LT9152', 'Nofuel', 'Otto', 1, @P0, 'ADMIN', @P0)", false, DateTime.Today.AddYears(-1));
			PageKit.Query("INSERT INTO KT_CHART_DRIVER_VEHICLE (KF_CHART_CODE, KF_DRV_CODE, KF_CHART_ST_DT, KF_CHART_ST_TM, KF_CHART_FN_DT, KF_CHART_FN_TM, KF_CHART_DAT_SC, KF_SOURCE_DC, KF_IS_RUSSIAN_FILE) VALUES (9152, 9152, @P0, 360, @P0, 1000, 1, '0', 0)", false, DateTime.Today);
			PageKit.Query("INSERT INTO KT_CHART_CENTER (KF_CHART_CODE, KF_CHART_READ_DATE, KF_ST_ODO, KF_FN_ODO, KF_DRV_DST, KF_TOT_DRIVING, KF_TOT_ACTIVE, KF_TOT_PASSIVE, KF_TOT_RESTING) VALUES (9152, @P0, 1000, 1400, 400, 540, 60, 30, 90)", false, DateTime.Today);
			try
			{
				PageKit.Open("FleetSummary");
				ComboBox site = (ComboBox)PageKit.Find("m_cboSiteList");
				sites = site.Items.Count + ":" + site.Text;
				ListView list = (ListView)PageKit.Find("m_lvwFleetSummary");
				// Other tests' drivers of the site may stand beside it.
				foreach (ListViewItem item in list.Items)
				{
					if (item.SubItems[1].Text == "Nochart,Nina")
					{
						rows++;
						driver = item.SubItems[1].Text;
					}
					item.Selected = item.SubItems[1].Text == "Nofuel,Otto";
				}
				PageKit.Invoke(list, "OnClick", EventArgs.Empty);
				Assert.Single(PageKit.Find<ListView>("m_lvwDriveOverview").Items);
			}
			finally
			{
				PageKit.Query("DELETE FROM KT_CHART_CENTER WHERE KF_CHART_CODE = 9152; DELETE FROM KT_CHART_DRIVER_VEHICLE WHERE KF_CHART_CODE = 9152", false);
				PageKit.Query("DELETE FROM KT_DRIVER WHERE KF_DRV_CODE IN (9151, 9152)", false);
			}
		});

		// The seeded site display setting fills the site list (site name, site code).
		Assert.Equal("1:Head Office, TIS", sites);
		Assert.Empty(messages);
		Assert.Equal(1, rows);
		Assert.Equal("Nochart,Nina", driver);
	}
}
