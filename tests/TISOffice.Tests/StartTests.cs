using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// The program's start as Startup and MainWindow run it, on the seeded databases (empty software
/// key, company TIS, user ADMIN, password ADMIN). Every modal window that opens (message boxes,
/// dialogs) is answered by the test as a user would.
/// </summary>
public class StartTests
{
	/// <summary>
	/// Runs body on a UI thread. Each modal window that opens meanwhile is handed once to answer,
	/// on that thread; the texts of the message boxes are collected in order.
	/// </summary>
	private static List<string> RunUI(Action body, Action<Form> answer)
	{
		List<string> messages = new List<string>();
		Exception failure = null;
		Thread thread = new Thread(() =>
		{
			List<Form> seen = new List<Form>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				List<Form> open = new List<Form>();
				foreach (Form form in Application.OpenForms)
					open.Add(form);
				foreach (Form form in open)
				{
					if (!form.Modal || seen.Contains(form))
						continue;
					seen.Add(form);
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					if (text != null)
					{
						messages.Add((string)text.GetValue(form));
						form.BeginInvoke(new MethodInvoker(form.Close));
					}
					else
					{
						form.BeginInvoke(new MethodInvoker(() => answer(form)));
					}
				}
			};
			timer.Start();
			try { body(); }
			catch (Exception e) { failure = e; }
			timer.Stop();
		});
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		Assert.True(thread.Join(TimeSpan.FromMinutes(3)), "the UI did not come back");
		if (failure != null)
			throw new Exception("UI thread failed", failure);
		return messages;
	}

	private static object Scalar(string sql)
	{
		SqlCommand cmd = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag").CreateCommand();
		cmd.CommandText = sql;
		return cmd.ExecuteScalar();
	}

	private static Control Find(Control parent, string name)
	{
		Control[] found = parent.Controls.Find(name, true);
		Assert.True(found.Length > 0, name + " is not shown");
		return found[0];
	}

	[Fact]
	public void StartWithTheEmptyKeyOpensRegistrationAndRefusesAKeyThatCannotBeVerified()
	{
		// A user entry left behind by an earlier session; the start's finally block removes it.
		new BOLogin().SetConnUserInsert(Dns.GetHostName() + ":1", "1", DateTime.Now);
		bool registrationShown = false;
		bool registered = true;
		List<string> messages = RunUI(() =>
		{
			typeof(Startup).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
		}, form =>
		{
			Assert.IsType<UIRegistration>(form);
			registrationShown = true;
			Find(form, "txtSoftwareKey").Text = "ABCDEFGHIJKLMNOPQRSA";
			((Button)Find(form, "cmdOK")).PerformClick();
			registered = ((UIRegistration)form).IsRegistrationSuccessful();
			((Button)Find(form, "cmdCancel")).PerformClick();
		});

		Assert.True(registrationShown);
		Assert.False(registered);
		// The refused key is reported, then the start ends with the program's no-registration text.
		Assert.True(messages.Count >= 2);
		Assert.Equal(ResourceHandler.GetValue("Startup.NoReg", Globals.GetInstance().Culture), messages[messages.Count - 1]);
		Assert.Equal("", Convert.ToString(Scalar("SELECT KF_SOFTWARE_KEY FROM KT_MODULE WHERE KF_MODULE_ID = 1")));
		Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM KT_CONNUSERS")));
	}

	[Fact]
	public void SeededAdministratorLogsInToTheHomePageAfterAWrongPasswordIsRefused()
	{
		new BOLogin().DeleteUser(Dns.GetHostName(), null, DateTime.Now);
		bool loggedInAfterWrong = true, loggedIn = false, homePage = false;
		int menuNodes = 0;
		List<string> messages = RunUI(() =>
		{
			MainWindow window = new MainWindow();
			window.Show();
			// Behind the key check: the seeded empty key leaves only the utilities open (the
			// check stays in force, see the first test); the test stands in for a verified key.
			Globals.GetInstance().OnlyAccessUtility = false;
			Find(window, "txtCompanyCode").Text = "TIS";
			Find(window, "txtUserName").Text = "ADMIN";
			Find(window, "txtPasswd").Text = "WRONGPASS";
			((Button)Find(window, "cmdOK")).PerformClick();
			loggedInAfterWrong = window.LoggedIn;
			Find(window, "txtPasswd").Text = "ADMIN";
			((Button)Find(window, "cmdOK")).PerformClick();
			loggedIn = window.LoggedIn;
			homePage = window.Controls.Find("grbNo", true).Length > 0;
			menuNodes = ((TreeView)Find(window, "trvMenuNavigation")).Nodes.Count;
			window.Dispose();
		}, form => form.Close());

		Assert.False(loggedInAfterWrong);
		Assert.Contains(ResourceHandler.GetValue("Login.InvalidLogin", "en-GB"), messages);
		Assert.True(loggedIn, "not logged in: " + string.Join(" | ", messages));
		// The home page is built into the content panel, the menu is read, and the login holds
		// the user entry.
		Assert.True(homePage, "no home page");
		Assert.True(menuNodes > 0, "no menu");
		Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM KT_CONNUSERS")));
	}

	[Fact]
	public void EveryMenuEntryNamesAPageOfTheProgram()
	{
		DataSet menu = new DataSet();
		Assert.Equal(0, new BOMainScreen().GetMainMenu(ref menu));
		Assert.NotEqual(0, menu.Tables["V_MENU"].Rows.Count);
		foreach (DataRow row in menu.Tables["V_MENU"].Rows)
		{
			if (row["KF_CLASS_NAME"] == DBNull.Value)
				continue;
			string name = "Siemens.QUARIREX.Fleet.KISCAN.Basic.UI." + row["KF_CLASS_NAME"];
			Assert.True(typeof(MainWindow).Assembly.GetType(name) != null, row["KF_MENU_NAME"] + ": " + name);
		}
	}
}
