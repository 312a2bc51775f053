/*
 * Drives the users page and the driver and vehicle group pages against the seeded databases, then
 * checks the stored rows with SQL. The first and third tests set the static globals with
 * AdministratorSession, run a body through RunUI, and build the user list into the main window's
 * own panels with UserList before OpenDetails fills the details page. The other two tests go
 * through PageKit. The m_seen list is static and never cleared, so a form handled in one RunUI
 * call is skipped in every later one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// The users page (UIUserList with its details page UIUserDetails) on the seeded databases, in a
/// session of the seeded administrator as the login leaves it (the login itself stays behind the
/// software key check). Message boxes are closed as a user would.
/// </summary>
public class UserPagesTests
{
	/// <summary>
	/// The timer belongs to the new thread, so it only ticks while that thread pumps messages, as
	/// it does inside a modal dialog. Each modal form found is recorded as its private msgbox_text
	/// value, or as its type name if it has no such field, and is then closed through BeginInvoke,
	/// after the tick returns.
	/// </summary>
	private static List<string> RunUI(Action body)
	{
		List<string> messages = new List<string>();
		// An exception on the UI thread would not reach xUnit, so it is kept here and rethrown,
		// wrapped, on the test thread.
		Exception failure = null;
		Thread thread = new Thread(() =>
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				// The lazy sequence is copied first, so Application.OpenForms is read to its end
				// before any form is handled.
				foreach (Form form in new List<Form>(EnumerateModal()))
				{
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					messages.Add(text != null ? (string)text.GetValue(form) : form.GetType().Name);
					form.BeginInvoke(new MethodInvoker(form.Close));
				}
			};
			timer.Start();
			try { body(); }
			catch (Exception e) { failure = e; }
			timer.Stop();
		});
		// Windows Forms needs a single-threaded apartment.
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		// A hang fails the test after three minutes instead of blocking the run.
		Assert.True(thread.Join(TimeSpan.FromMinutes(3)), "the UI did not come back");
		if (failure != null)
			throw new Exception("UI thread failed", failure);
		return messages;
	}

	private static List<Form> m_seen = new List<Form>();

	/// <summary>
	/// A form is added to m_seen as it is yielded, so each modal form comes out at most once.
	/// </summary>
	private static IEnumerable<Form> EnumerateModal()
	{
		foreach (Form form in Application.OpenForms)
		{
			if (form.Modal && !m_seen.Contains(form))
			{
				m_seen.Add(form);
				yield return form;
			}
		}
	}

	/// <summary>
	/// Returns the first column of the first row, or null when no row matches; Convert.ToString
	/// turns null into an empty string.
	/// </summary>
	private static object Scalar(string sql, string code)
	{
		SqlCommand cmd = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag").CreateCommand();
		cmd.CommandText = sql;
		cmd.Parameters.Add(new SqlParameter("@Code", code));
		return cmd.ExecuteScalar();
	}

	/// <summary>
	/// The session that a login of the seeded administrator leaves behind.
	/// </summary>
	private static void AdministratorSession()
	{
		// The administrator's account id goes into both DBConn and Globals.
		string account = Convert.ToString(Scalar("SELECT KF_ACCOUNT_ID FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @Code", "ADMIN"));
		DBConn.AccountId = account;
		Globals.AccountId = account;
		Globals.UserCode = "ADMIN";
		Globals.OperCode = Convert.ToString(Scalar("SELECT KF_OPER_CODE FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @Code", "ADMIN"));
		Globals.GetInstance().SessionInfo["Hint"] = "False";
		System.Collections.Hashtable settings = null;
		// GetCurrentSettings must return 0, and the settings table it fills is stored in the
		// globals.
		Assert.Equal(0, new BOSettings().GetCurrentSettings(ref settings));
		Globals.GetInstance().Settings = settings;
	}

	/// <summary>
	/// Searches nested controls too and returns the first match; the assertion names any control
	/// that is missing.
	/// </summary>
	private static Control Find(Panel panel, string name)
	{
		Control[] found = panel.Controls.Find(name, true);
		Assert.True(found.Length > 0, name + " is not shown");
		return found[0];
	}

	/// <summary>
	/// Opens the details page from the user list's button (Add or Modify) and fills it.
	/// </summary>
	private static void OpenDetails(MainWindow window, Panel[] panels, string button, string code, string name, string password, string confirm)
	{
		((Button)Find(panels[1], button)).PerformClick();
		// For Modify the code is null and the page's own user code stays. Role and language take
		// the first entry of their lists.
		if (code != null)
			((TextBox)Find(panels[0], "txtUserCode")).Text = code;
		((TextBox)Find(panels[0], "txtUserName")).Text = name;
		((TextBox)Find(panels[0], "txtPassword")).Text = password;
		((TextBox)Find(panels[0], "txtConfirmPassword")).Text = confirm;
		((ComboBox)Find(panels[0], "cboRole")).SelectedIndex = 0;
		((ComboBox)Find(panels[0], "cboLanguage")).SelectedIndex = 0;
	}

	/// <summary>
	/// The three panels are private fields of MainWindow, read by reflection and passed by ref to
	/// UIUserList, which builds into them: panels[0] holds the page content and panels[1] its
	/// buttons.
	/// </summary>
	private static Panel[] UserList(MainWindow window)
	{
		Panel[] panels = new Panel[3];
		string[] names = { "pnlContent", "pnlContentNavigation", "pnlCountryIdentifier" };
		for (int i = 0; i < 3; i++)
			panels[i] = (Panel)typeof(MainWindow).GetField(names[i], BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
		new UIUserList(window, ref panels[0], ref panels[1], ref panels[2]);
		return panels;
	}

	[Fact]
	public void AUserAddedFromTheUserListIsStoredAndCanBeRenamed()
	{
		AdministratorSession();
		// The code changes with each run, for example ticks ending in 1234567 give "U234567", so
		// earlier rows do not collide; this test deletes nothing.
		string code = "U" + DateTime.Now.Ticks % 1000000;
		RunUI(() =>
		{
			MainWindow window = new MainWindow();
			window.Show();
			// The operation is set before the matching button is clicked: "Add" here, "Modify"
			// later.
			window.Globals.CurrentOperation = "Add";
			Panel[] panels = UserList(window);
			OpenDetails(window, panels, "cmdAdd", code, "New user", "secret", "secret");
			((Button)Find(panels[1], "cmdSave")).PerformClick();

			// Saving returns to the list; the new user is chosen there and changed.
			DataGrid grid = (DataGrid)Find(panels[0], "dbgrdUserList");
			// The grid's rows come from its CurrencyManager as a DataView, and the row holding the
			// new code becomes current before Modify.
			DataView users = (DataView)((CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember]).List;
			for (int i = 0; i < users.Count; i++)
			{
				if (Convert.ToString(users[i]["UserCode"]) == code)
					grid.CurrentRowIndex = i;
			}
			window.Globals.CurrentOperation = "Modify";
			OpenDetails(window, panels, "cmdModify", null, "Renamed user", "", "");
			((Button)Find(panels[1], "cmdSave")).PerformClick();
			window.Dispose();
		});

		Assert.Equal("Renamed user", Convert.ToString(Scalar("SELECT KF_USER_NAME FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @Code", code)));
		// The password is kept as the login compares it: encrypted, in capitals.
		Assert.Equal(EncryptionHandler.Encrypt("SECRET"), Convert.ToString(Scalar("SELECT KF_PASSWORD FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @Code", code)));
		// The stored user must have operation status "A".
		Assert.Equal("A", Convert.ToString(Scalar("SELECT KF_OPER_STATUS FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @Code", code)));
	}

	/// <summary>A mouse click on the row of the user list's grid (as Mono's DataGrid takes it).</summary>
	private static void ClickUser(string code)
	{
		// Finds the row index of the code and clicks two pixels inside the left edge of its first
		// cell, at half height, through the grid's protected mouse handlers.
		DataGrid grid = PageKit.Find<DataGrid>("dbgrdUserList");
		DataView users = PageKit.GridRows(grid);
		int row = 0;
		while (Convert.ToString(users[row]["UserCode"]) != code)
			row++;
		System.Drawing.Rectangle cell = grid.GetCellBounds(row, 0);
		MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + cell.Height / 2, 0);
		PageKit.Invoke(grid, "OnMouseDown", click);
		PageKit.Invoke(grid, "OnMouseUp", click);
	}

	[Fact]
	public void AfterADeleteTheNextDeleteTakesTheClickedUser()
	{
		// Two users are added, codeA and codeB, under a prefix that the finally block removes.
		string code = "D" + DateTime.Now.Ticks % 100000;
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				PageKit.Open("Users");
				foreach (string user in new[] { code + "A", code + "B" })
				{
					PageKit.Click("cmdAdd");
					PageKit.Set("txtUserCode", user);
					PageKit.Set("txtUserName", user);
					PageKit.Set("txtPassword", "secret");
					PageKit.Set("txtConfirmPassword", "secret");
					PageKit.Find<ComboBox>("cboRole").SelectedIndex = 0;
					PageKit.Find<ComboBox>("cboLanguage").SelectedIndex = 0;
					PageKit.Click("cmdSave");
				}
				// The page is opened again after the adds, and every confirmation prompt is
				// answered "Yes".
				PageKit.Open("Users");
				PageKit.Reply = text => "Yes";
				ClickUser(code + "B");
				PageKit.Click("cmdDelete");
				// Deleting ADMIN must end with the default-user message, while codeA stays and
				// codeB is gone.
				ClickUser("ADMIN");
				PageKit.Click("cmdDelete");
			});
			Assert.Equal(ResourceHandler.GetValue("UserList.DefaultUser", Globals.GetInstance().Culture), messages[messages.Count - 1]);
			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @Code", code + "B")));
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @Code", code + "A")));
		}
		finally
		{
			// Removes every user whose code starts with the prefix, even when an assertion failed.
			PageKit.Query("DELETE FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE LIKE @P0", true, code + "%");
		}
	}

	[Fact]
	public void AUserIsRefusedWhenTheConfirmationDiffersOrTheCodeIsTaken()
	{
		AdministratorSession();
		List<string> messages = RunUI(() =>
		{
			MainWindow window = new MainWindow();
			window.Show();
			window.Globals.CurrentOperation = "Add";
			Panel[] panels = UserList(window);
			// The first save has differing passwords; the second uses "admin" in lower case with a
			// matching confirmation.
			OpenDetails(window, panels, "cmdAdd", "NOCONFIRM", "User", "secret", "other");
			((Button)Find(panels[1], "cmdSave")).PerformClick();
			((TextBox)Find(panels[0], "txtUserCode")).Text = "admin";
			((TextBox)Find(panels[0], "txtConfirmPassword")).Text = "secret";
			((Button)Find(panels[1], "cmdSave")).PerformClick();
			window.Dispose();
		});

		Assert.Contains(ResourceHandler.GetValue("UtilityUser.PasswordConfirmError", Globals.GetInstance().Culture), messages);
		Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @Code", "NOCONFIRM")));
		// Exactly one ADMIN row, compared case-insensitively, must remain after the second save.
		Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM KT_LOGIN_DETAILS WHERE UPPER(KF_USER_CODE) = @Code", "ADMIN")));
	}

	/// <summary>
	/// A driver or vehicle group that another user deleted meanwhile: the delete says so and lists the
	/// groups again as the page first lists them, four columns with the group id hidden and no empty new row.
	/// </summary>
	[Theory]
	[InlineData("DriverGroup", "dbgrdDriverGrpList", 2)]
	[InlineData("VehicleGroup", "dbgrdVehicleGrpList", 1)]
	public void AGroupDeletedMeanwhileIsListedAgainAsBefore(string menu, string gridName, int groupType)
	{
		try
		{
			PageKit.Run(() =>
			{
				// The group is inserted with the type passed by the theory data, before the page
				// lists it.
				PageKit.Query("INSERT INTO KT_CONFIGURATION_GROUP (KF_GROUP_CODE, KF_GROUP_DESC, KF_GROUP_TYPE) VALUES ('UPGone', 'Gone', @P0)", false, groupType);
				PageKit.Reply = text => "Yes";
				PageKit.Open(menu);
				DataGrid grid = PageKit.Find<DataGrid>(gridName);
				DataView rows = PageKit.GridRows(grid);
				for (int i = 0; i < rows.Count; i++)
					if (Convert.ToString(rows[i]["Code"]) == "UPGone")
						grid.CurrentRowIndex = i;
				// The row leaves the database after the list is shown, so the grid still holds it
				// when Delete is clicked.
				PageKit.Query("DELETE FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE = 'UPGone'", false);
				PageKit.Click("cmdDelete");
				Assert.Contains(ResourceHandler.GetValue("Conncurrency.delete"), PageKit.Messages);
				Assert.Equal(4, grid.TableStyles[0].GridColumnStyles.Count);
				// Column 3 has width 0, which hides the group id.
				Assert.Equal(0, grid.TableStyles[0].GridColumnStyles[3].Width);
				Assert.False(PageKit.GridRows(grid).AllowNew);
			});
		}
		finally
		{
			// Removes the group again when the test stopped before its own delete.
			PageKit.Query("DELETE FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE = 'UPGone'", false);
		}
	}
}
