using System;
using System.Data;
using System.Linq;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// The business layer on the seeded databases (company TIS, administrator ADMIN/ADMIN, the
/// modules without software keys): the login check, the main menu, a role saved and read back,
/// and the software key checks, which refuse every key they cannot verify.
/// </summary>
public class BusinessLayerTests
{
	private static VOUser User(string strCompany, string strUser, string strPassword)
	{
		VOUser voUser = new VOUser();
		voUser.CompanyCode = strCompany;
		voUser.UserCode = strUser;
		voUser.Password = EncryptionHandler.Encrypt(strPassword);
		return voUser;
	}

	[Fact]
	public void LoginCheckAcceptsTheAdministratorAndNamesWhatIsWrong()
	{
		BOLogin boLogin = new BOLogin();
		VOUser voUser = User(" tis ", "admin", "ADMIN");
		Assert.Equal(0, boLogin.ValidateLogin(ref voUser));
		Assert.Equal("1", voUser.OperCode);

		VOUser voCompany = User("NOSUCH", "ADMIN", "ADMIN");
		Assert.Equal(1, boLogin.ValidateLogin(ref voCompany));
		VOUser voName = User("TIS", "NOSUCH", "ADMIN");
		Assert.Equal(2, boLogin.ValidateLogin(ref voName));
		VOUser voPassword = User("TIS", "ADMIN", "WRONG");
		Assert.Equal(4, boLogin.ValidateLogin(ref voPassword));
	}

	[Fact]
	public void MainMenuListsThePagesItOpens()
	{
		DataSet dsMenu = new DataSet();
		Assert.Equal(0, new BOMainScreen().GetMainMenu(ref dsMenu));
		DataTable dtMenu = dsMenu.Tables["V_MENU"];
		Assert.NotEmpty(dtMenu.Rows);
		foreach (DataRow row in dtMenu.Rows)
			Assert.False(string.IsNullOrEmpty(Convert.ToString(row["KF_MENU_NAME"])));
	}

	[Fact]
	public void RoleSavedIsReadBackAndDeleted()
	{
		Globals.UserCode = "ADMIN";
		BOSecurity boSecurity = new BOSecurity();
		string strRoleId = "T" + DateTime.Now.Ticks.ToString().Substring(8);
		VOPrivileges voRole = new VOPrivileges();
		voRole.RoleCode = "0";
		voRole.RoleID = strRoleId;
		voRole.RoleDesc = "Test role";
		string strRoleCode = null;
		Assert.Equal(0, boSecurity.SaveRole(ref strRoleCode, voRole));

		DataSet dsRoles = new DataSet();
		Assert.Equal(0, boSecurity.GetRoleList(ref dsRoles));
		DataRow[] rows = dsRoles.Tables["KT_ROLES"].Select("kf_role_id = '" + strRoleId + "'");
		Assert.Single(rows);
		Assert.Equal(strRoleCode, Convert.ToString(rows[0]["kf_role_code"]));
		Assert.Equal("Test role", Convert.ToString(rows[0]["kf_role_desc"]));

		Assert.Equal(0, boSecurity.DeleteRole(dsRoles.Tables["KT_ROLES"].Rows.IndexOf(rows[0]), ref dsRoles));
		DataSet dsAfter = new DataSet();
		boSecurity.GetRoleList(ref dsAfter);
		Assert.Empty(dsAfter.Tables["KT_ROLES"].Select("kf_role_id = '" + strRoleId + "'"));
	}

	[Fact]
	public void SoftwareKeysThatCannotBeVerifiedAreRefused()
	{
		BORegistration boRegistration = new BORegistration();
		// A typed key of the right form that this program's key reading does not accept.
		VORegistry voNew = null;
		Assert.Equal(-112, boRegistration.ValidateSoftwareKey("ABCDEFGHIJKLMNOPQRSA", true, ref voNew, "0"));
		Assert.Null(voNew);
		// The seeded basic module has no key, so the start-up check refuses it too.
		VORegistry voStart = new VORegistry();
		Assert.Equal(-112, boRegistration.ValidateSoftwareKey("", false, ref voStart, "0"));
		// No module is found for a dongle number that KT_MODULE does not hold.
		Assert.Equal("0", new BOLogin().DongleNumber("999999"));
		// A module with key type 0 and no stored key is not unlocked.
		DataSet dsModule = new DataSet();
		BOLogin boLogin = new BOLogin();
		Assert.Equal(0, boLogin.GetAllKeyDetails(ref dsModule));
		Assert.False(boLogin.ValidateLoginKey(0, "0", 2, ref dsModule));
	}

	/// <summary>A vehicle group's row and its vehicles, and its vehicles from a row number on, as BOGroup hands them back.</summary>
	[Fact]
	public void GroupDataAndMembersAreHandedBack()
	{
		VOUser voUser = User("TIS", "ADMIN", "ADMIN");
		Assert.Equal(0, new BOLogin().ValidateLogin(ref voUser));
		if (DBConn.AccountId != voUser.AccountId)
			DBConn.AccountId = voUser.AccountId;
		try
		{
			for (int n = 1; n <= 2; n++)
				PageKit.Query("INSERT INTO KT_VEHICLE (KF_VEH_CODE, KF_VEH_ID_NO, KF_VEH_REG_NO, KF_SITE_CODE) VALUES (@P0, @P1, @P2, 1)", false, 9220 + n, "BLG-V" + n, "BLG " + n);
			PageKit.Query("INSERT INTO KT_CONFIGURATION_GROUP (KF_GROUP_CODE, KF_GROUP_DESC, KF_GROUP_TYPE) VALUES ('BLG-VG', 'Group vehicles', 1)", false);
			int nGroupId = Convert.ToInt32(PageKit.Scalar("SELECT KF_GROUP_ID FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE = 'BLG-VG'", false));
			PageKit.Query("INSERT INTO KT_VEHICLE_CONFIG_GROUP (KF_VEH_CODE, KF_GROUP_ID) VALUES (9221, @P0), (9222, @P0)", false, nGroupId);

			BOGroup boGroup = new BOGroup();
			DataSet dsGroup = boGroup.DSGetGroup(nGroupId, 1);
			Assert.Equal("BLG-VG", Convert.ToString(dsGroup.Tables["KT_CONFIGURATION_GROUP"].Rows[0]["kf_group_code"]));
			Assert.Equal(2, dsGroup.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Count);
			DataSet dsMembers = boGroup.DSGetMembersOfGroup(nGroupId, 2);
			Assert.Equal("BLG 2", Convert.ToString(dsMembers.Tables["KT_VEHICLE_CONFIG_GROUP"].Rows.Cast<DataRow>().Single()["kf_veh_reg_no"]));
		}
		finally
		{
			PageKit.Query("DELETE FROM KT_VEHICLE_CONFIG_GROUP WHERE KF_VEH_CODE IN (9221, 9222)", false);
			PageKit.Query("DELETE FROM KT_CONFIGURATION_GROUP WHERE KF_GROUP_CODE = 'BLG-VG'", false);
			PageKit.Query("DELETE FROM KT_VEHICLE WHERE KF_VEH_CODE IN (9221, 9222)", false);
		}
	}
}
