/*
 * Drives the company, company utilities, users and roles pages through PageKit.Run, which returns
 * the message texts shown during the run. Each test compares those texts with resource values and
 * then reads the saved rows back with PageKit.Scalar or Query. Names and codes are built from the
 * clock so each run adds its own company, role or user. Every test that adds rows or edits the
 * seeded TIS account undoes it in a finally block, so later tests see the seeded data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// Companies, company utilities, roles and privileges, through the pages as the menu opens them
/// (PageKit), logged in as the seeded administrator behind the key check.
/// </summary>
public class CompanyRolesTests
{
	/// <summary>
	/// Messages are compared with the resource value, not a literal, so the expected text is the
	/// one the pages load.
	/// </summary>
	private static string Text(string key) { return ResourceHandler.GetValue(key); }

	/// <summary>
	/// Moves the grid's current row, then pauses 100 ms so the grid's row change can be handled
	/// before the next click.
	/// </summary>
	private static void ClickRow(string grid, int row)
	{
		DataGrid g = PageKit.Find<DataGrid>(grid);
		g.CurrentRowIndex = row;
		PageKit.Wait(100);
	}

	[Fact]
	public void ANewCompanyGetsItsOwnDatabaseAndItsManagerLogsInToIt()
	{
		// For example, ticks ending in 12345 give "C12345" and the database "DBC12345". The
		// remainder keeps the code to at most six characters.
		string code = "C" + DateTime.Now.Ticks % 100000;
		string db = "DB" + code;
		List<string> messages = PageKit.Run(() =>
		{
			PageKit.Open("CompanyDetails");
			PageKit.Click("cmdAdd");
			PageKit.Set("txtCompanyCode", code);
			PageKit.Set("txtCompanyDesc", "New company");
			PageKit.Set("txtDatabase", db);
			PageKit.Click("cmdSave");
		});
		// Exactly one message is expected, the save confirmation; any extra prompt or error fails
		// here.
		Assert.Equal(new[] { Text("UtilityCompany.CompanyDetailSaveSuccess") }, messages.ToArray());
		// The account must carry both the code and the database typed, and 90 days for the VU
		// setting.
		object account = PageKit.Scalar("SELECT KF_ACCOUNT_ID FROM KT_ACCOUNT WHERE KF_COMPANY_CODE = @P0 AND KF_DB_NAME = @P1 AND KF_VU_IFSDAYS = 90", true, code, db);
		Assert.NotNull(account);
		// The database must exist on the server itself, not only in the account row.
		Assert.Equal(1, Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM master.dbo.sysdatabases WHERE name = @P0", true, db)));
		// Set inside the cleanup run but asserted at the end, so the database is dropped even when
		// it was not offered.
		bool offered = false;
		try
		{
			// The manager logs in with the default administrator password, typed in any case.
			PageKit.Run(() =>
			{
				// Run with a company code, user and password logs in as that company's manager.
				Assert.Equal(code, Globals.CompanyCode);
				Assert.Equal(1, Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_SITES WHERE KF_SITE_NAME = @P0", false, code)));
				AssertUsersPageListsTheManager();
			}, code, "admin", "admin");
		}
		finally
		{
			// Removing the first company before the next step frees the database so the page can
			// offer it again.
			RemoveCompany(account, db);
			try
			{
				// Free of its company, the database is offered as an existing one to the next company.
				PageKit.Run(() =>
				{
					PageKit.Open("CompanyDetails");
					PageKit.Click("cmdAdd");
					// Read right after Add, before any field is filled, so this is the list the
					// page builds itself.
					offered = PageKit.Find<ComboBox>("cboDBName").Items.Contains(db);
					// A company added on that existing database.
					PageKit.Set("txtCompanyCode", code + "E");
					PageKit.Set("txtCompanyDesc", "Existing database");
					PageKit.Find<RadioButton>("optExisting").Checked = true;
					PageKit.Find<ComboBox>("cboDBName").SelectedItem = db;
					PageKit.Click("cmdSave");
				});
				PageKit.Run(AssertUsersPageListsTheManager, code + "E", "admin", "admin");
			}
			finally
			{
				// Null when the second save failed; then only the database is dropped.
				object second = PageKit.Scalar("SELECT KF_ACCOUNT_ID FROM KT_ACCOUNT WHERE KF_COMPANY_CODE = @P0", true, code + "E");
				if (second != null)
					RemoveCompany(second, db);
				// Dropped last, after both companies that used it are gone.
				PageKit.Query("DROP DATABASE [" + db + "]", true);
			}
		}
		Assert.True(offered, db + " is not offered as an existing database");
	}

	/// <summary>As deleting the company does: its account, logins and their session rows go, and its sites
	/// leave the licensed site count.</summary>
	private static void RemoveCompany(object account, string db)
	{
		// Session rows are found through the login rows, so they must go before those logins are
		// deleted. Deleting in the other order would leave the session rows behind.
		PageKit.Query("DELETE FROM KT_SESSION_INFO WHERE KF_OPER_CODE IN (SELECT KF_OPER_CODE FROM KT_LOGIN_DETAILS WHERE KF_ACCOUNT_ID = @P0); DELETE FROM KT_LOGIN_DETAILS WHERE KF_ACCOUNT_ID = @P0; DELETE FROM KT_ACCOUNT WHERE KF_ACCOUNT_ID = @P0", true, account);
		new DBGlobals().UpdateSiteCountOnCompanyDelete(db);
	}

	/// <summary>The company's manager is listed on its Users page.</summary>
	private static void AssertUsersPageListsTheManager()
	{
		PageKit.Open("Users");
		DataView users = PageKit.GridRows(PageKit.Find<DataGrid>("dbgrdUserList"));
		// Exactly one user must be listed, "admin".
		Assert.Equal(new[] { "admin" }, users.Cast<DataRowView>().Select(row => Convert.ToString(row["UserCode"])).ToArray());
	}

	[Fact]
	public void CompanyUtilitiesShowTheCompanyAndSaveItsChanges()
	{
		List<string> messages = PageKit.Run(() =>
		{
			PageKit.Open("CompanyUtilities");
			// The seeded TIS account's values, as the page shows them on opening.
			Assert.Equal("TIS", PageKit.Find("txtCompanyCode").Text);
			Assert.Equal("90", PageKit.Find("txtIFSVUFile").Text);
			Assert.Equal("Head Office", PageKit.Find("cboDefaultSite").Text);
			PageKit.Set("txtCity", "York");
			PageKit.Click("cmdOK");
			// Saved as shown: leaving the page asks nothing.
			PageKit.Open("Drivers");
		});
		try
		{
			Assert.Equal(new[] { Text("UtilityCompany.CompanyDetailSaveSuccess") }, messages.ToArray());
			Assert.Equal("York", PageKit.Scalar("SELECT KF_CITY FROM KT_ACCOUNT WHERE KF_COMPANY_CODE = 'TIS'", true));
			// The default site stays code 1 after the save.
			Assert.Equal(1, Convert.ToInt32(PageKit.Scalar("SELECT KF_SITE_CODE FROM KT_ACCOUNT WHERE KF_COMPANY_CODE = 'TIS'", true)));
		}
		finally
		{
			// Restores the seeded city.
			PageKit.Query("UPDATE KT_ACCOUNT SET KF_CITY = 'London' WHERE KF_COMPANY_CODE = 'TIS'", true);
		}
	}

	[Fact]
	public void CompanyUtilitiesShowACompanyStoredWithoutTimeZone()
	{
		object zone = null;
		List<string> messages = PageKit.Run(() =>
		{
			// Blanked inside the run, before the page is opened, so the page reads the empty
			// value.
			PageKit.Query("UPDATE KT_ACCOUNT SET KF_TIMEZONE = '' WHERE KF_COMPANY_CODE = 'TIS'", true);
			PageKit.Open("CompanyUtilities");
			zone = PageKit.Find<ComboBox>("cboTimeZone").SelectedValue;
		});
		try
		{
			Assert.Empty(messages);
			// A blank time zone is shown as GMTStandardTime, and the page reports nothing.
			Assert.Equal("GMTStandardTime", Convert.ToString(zone).Trim());
		}
		finally
		{
			PageKit.Query("UPDATE KT_ACCOUNT SET KF_TIMEZONE = 'GMTStandardTime' WHERE KF_COMPANY_CODE = 'TIS'", true);
		}
	}

	[Fact]
	public void ModifyFromTheListSavesAndAStaleTimeStampIsRefused()
	{
		List<string> messages = PageKit.Run(() =>
		{
			PageKit.Open("CompanyDetails");
			ClickRow("dbgrdCompanyList", 0);
			PageKit.Click("cmdModify");
			Assert.Equal("Head Office", PageKit.Find("cboDefaultSite").Text);
			PageKit.Set("txtContact", "Someone");
			PageKit.Click("cmdSave");
			// The save keeps the default site as code 1.
			Assert.Equal(1, Convert.ToInt32(PageKit.Scalar("SELECT KF_SITE_CODE FROM KT_ACCOUNT WHERE KF_COMPANY_CODE = 'TIS'", true)));
			PageKit.Click("cmdModify");
			// Backdating the stored update date after the page has loaded the row makes the page's
			// copy stale, so the second save is refused.
			PageKit.Query("UPDATE KT_ACCOUNT SET KF_UPDATE_DATE = DATEADD(day, -1, KF_UPDATE_DATE) WHERE KF_COMPANY_CODE = 'TIS'", true);
			PageKit.Set("txtContact", "Someone else");
			PageKit.Click("cmdSave");
			// The save keeps the users' card file extension (the country's).
			Assert.Equal(0, Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_PARAM_SETTINGS WHERE KF_PARAM_NAME = 'dcCmbFileSfx' AND KF_PARAM_VALUE <> 'DDD'", false)));
		});
		try
		{
			// The order matters: the success message comes first, then the concurrency refusal.
			Assert.Equal(new[] { Text("UtilityCompany.CompanyDetailSaveSuccess"), Text("Conncurrency.delete") }, messages.ToArray());
			// The refused save must leave the first contact in place.
			Assert.Equal("Someone", PageKit.Scalar("SELECT KF_CONTACT FROM KT_ACCOUNT WHERE KF_COMPANY_CODE = 'TIS'", true));
		}
		finally
		{
			PageKit.Query("UPDATE KT_ACCOUNT SET KF_CONTACT = 'Administrator' WHERE KF_COMPANY_CODE = 'TIS'", true);
		}
	}

	/// <summary>
	/// Walks the tree depth first, adding each parent's tag before its children's. A null tag
	/// becomes an empty string.
	/// </summary>
	private static List<string> Tags(TreeNodeCollection nodes)
	{
		List<string> tags = new List<string>();
		foreach (TreeNode n in nodes)
		{
			tags.Add(Convert.ToString(n.Tag));
			tags.AddRange(Tags(n.Nodes));
		}
		return tags;
	}

	[Fact]
	public void ARoleWithChosenPrivilegesGivesItsUserExactlyThoseMenuEntries()
	{
		string role = "R" + DateTime.Now.Ticks % 100000;
		string user = "U" + DateTime.Now.Ticks % 100000;
		List<string> messages = PageKit.Run(() =>
		{
			PageKit.Open("RolesPrivileges");
			PageKit.Click("cmdAdd");
			PageKit.Set("txtRoleCode", role);
			PageKit.Set("txtRoleDescription", "Clerk " + role);
			// Moves the module with value 1 from the available list into the role.
			PageKit.Find<ListBox>("lstAvailable").SelectedValue = 1;
			PageKit.Click("cmdAddModule");
			foreach (Control c in PageKit.All(PageKit.Find("grpModuleAccess")))
				if (c is CheckBox && (c.Text == Text("UtilityUser.Drivers") || c.Text == Text("UtilityUser.FleetSummary")))
					((CheckBox)c).Checked = true;
			PageKit.Click("cmdSave");

			PageKit.Open("Users");
			PageKit.Click("cmdAdd");
			PageKit.Set("txtUserCode", user);
			PageKit.Set("txtUserName", "Clerk");
			PageKit.Set("txtPassword", "secret");
			PageKit.Set("txtConfirmPassword", "secret");
			ComboBox roles = PageKit.Find<ComboBox>("cboRole");
			// FindStringExact returns -1 when absent, so Max picks whichever form, description or
			// code, the combo lists.
			roles.SelectedIndex = Math.Max(roles.FindStringExact("Clerk " + role), roles.FindStringExact(role));
			PageKit.Find<ComboBox>("cboLanguage").SelectedIndex = 0;
			PageKit.Click("cmdSave");
		});
		Assert.Equal(new[] { Text("RoleDetails.RoleSaveSuccess"), Text("UserDetails.SaveSuccess") }, messages.ToArray());
		// KF_ROLE_ID holds the typed role text; KF_ROLE_CODE is the key that the login rows
		// reference.
		object roleCode = PageKit.Scalar("SELECT KF_ROLE_CODE FROM KT_ROLES WHERE KF_ROLE_ID = @P0", true, role);
		try
		{
			Assert.Equal(Convert.ToString(roleCode), Convert.ToString(PageKit.Scalar("SELECT KF_ROLE_CODE FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @P0", true, user)));
			// The first login would ask for a new password; the test's user keeps the one given.
			PageKit.Query("UPDATE KT_LOGIN_DETAILS SET KF_CHGPASS_LOGIN = 'N' WHERE KF_USER_CODE = @P0", true, user);
			List<string> tags = null;
			PageKit.Run(() => { tags = Tags(PageKit.Find<TreeView>("trvMenuNavigation").Nodes); }, "TIS", user, "secret");
			tags.Sort();
			// Parent and child nodes both count, so MasterRecords appears beside the two ticked
			// entries. Sorting makes the expected list alphabetical.
			Assert.Equal(new[] { "Drivers", "FleetSummary", "MasterRecords" }, tags.ToArray());
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_SESSION_INFO WHERE KF_OPER_CODE IN (SELECT KF_OPER_CODE FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @P0); DELETE FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @P0", true, user);
			// Privileges go before the role that they reference.
			PageKit.Query("DELETE FROM KT_ROLE_PRIVS WHERE KF_ROLE_CODE = @P0; DELETE FROM KT_ROLES WHERE KF_ROLE_CODE = @P0", true, roleCode);
		}
	}

	[Fact]
	public void TheRoleListRefusesToDeleteARoleThatUsersHave()
	{
		string role = "R" + DateTime.Now.Ticks % 100000;
		// Inserted directly, with the text as both id and description.
		PageKit.Query("INSERT INTO KT_ROLES (KF_ROLE_ID, KF_ROLE_DESC, KF_SOURCE, KF_UPDATE_USER, KF_UPDATE_DATE) VALUES (@P0, @P0, 'M', 'ADMIN', GETDATE())", true, role);
		object roleCode = PageKit.Scalar("SELECT KF_ROLE_CODE FROM KT_ROLES WHERE KF_ROLE_ID = @P0", true, role);
		// The login row's user code is the role text, which the assertion and cleanup use to find
		// it.
		PageKit.Query("INSERT INTO KT_LOGIN_DETAILS (KF_OPER_CODE, KF_ROLE_CODE, KF_ACCOUNT_ID, KF_USER_CODE, KF_OPER_STATUS) VALUES (9000 + @P0, @P0, 1, @P1, 'A')", true, roleCode, role);
		try
		{
			List<string> messages = PageKit.Run(() =>
			{
				PageKit.Open("RolesPrivileges");
				// Back shows the role list grid.
				PageKit.Click("cmdBack");
				DataView roles = PageKit.GridRows(PageKit.Find<DataGrid>("dbgrdRoleList"));
				int row = 0;
				while (Convert.ToString(roles[row]["kf_role_id"]) != role) row++;
				ClickRow("dbgrdRoleList", row);
				// Answers Yes to the confirmation so the delete is attempted.
				PageKit.Reply = text => "Yes";
				PageKit.Click("cmdDelete");
			});
			Assert.Equal(new[] { Text("RoleDetails.UsersAssociated") }, messages.ToArray());
			// The refusal leaves the login row in place.
			Assert.Equal(1, Convert.ToInt32(PageKit.Scalar("SELECT COUNT(*) FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @P0", true, role)));
		}
		finally
		{
			// Login first, then privileges and role, since the login references the role.
			PageKit.Query("DELETE FROM KT_LOGIN_DETAILS WHERE KF_USER_CODE = @P0; DELETE FROM KT_ROLE_PRIVS WHERE KF_ROLE_CODE = @P1; DELETE FROM KT_ROLES WHERE KF_ROLE_CODE = @P1", true, role, roleCode);
		}
	}
}
