using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Win32;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Xunit;

/// <summary>
/// What the pages rest on in the SQL Server stand-in: rows of a SELECT without ORDER BY in the order of the
/// table's primary key (the settings pages read their time stamps by row position), and xp_regread.
/// </summary>
public class StandInOrderTests
{
	/// <summary>The general settings page saves twice in a row; the second save is written.</summary>
	[Fact]
	public void GeneralSettingsSaveTwiceInARow()
	{
		List<string> written = new List<string>();
		List<string> messages = PageKit.Run(() =>
		{
			for (int i = 0; i < 2; i++)
			{
				PageKit.Open("GeneralSetting");
				ComboBox currency = PageKit.Find<ComboBox>("m_cboCurrencyUnit");
				currency.SelectedIndex = (currency.SelectedIndex + 1) % currency.Items.Count;
				PageKit.Find<NumericUpDown>("m_numMaxLength").Value = 14 + i;
				PageKit.Click("m_cmdOk");
				written.Add(Convert.ToString(PageKit.Scalar("SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_OPER_CODE = 0 AND KF_PARAM_CODE = 1 AND KF_PARAM_NAME = @P0", false, "MaxLength")));
			}
		});
		Assert.Equal(new[] { "14", "15" }, written);
		Assert.DoesNotContain(messages, m => m.Contains("another user"));
	}

	/// <summary>The user settings page (stamps read from rows 0, 18 and 25 of its settings) saves twice in a row.</summary>
	[Fact]
	public void UserSettingsSaveTwiceInARow()
	{
		List<string> written = new List<string>();
		List<string> messages = PageKit.Run(() =>
		{
			for (int i = 0; i < 2; i++)
			{
				PageKit.Open("UserSetting");
				PageKit.Find<CheckBox>("m_chkPromptBreakDetails").Checked = i == 0;
				PageKit.Find<CheckBox>("m_chkPromptJourneyDetails").Checked = i == 0;
				PageKit.Click("m_cmdOk");
				written.Add(Convert.ToString(PageKit.Scalar("SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_CODE = 4 AND KF_PARAM_NAME = @P0 AND KF_OPER_CODE = 1", false, "PromptBreakDetails")));
			}
		});
		Assert.Equal(new[] { "True", "False" }, written);
		Assert.DoesNotContain(messages, m => m.Contains("another user"));
	}

	/// <summary>An updated row keeps its place in key order, also among the ties of an ORDER BY; a statement's own ORDER BY stays.</summary>
	[Fact]
	public void RowsComeInKeyOrderAfterAnUpdate()
	{
		PageKit.Query("UPDATE KT_MODULE_FEATURES SET KF_ORDER = KF_ORDER WHERE KF_MODULE_ID = 1 AND KF_FEATURE_CODE = (SELECT MIN(KF_FEATURE_CODE) FROM KT_MODULE_FEATURES WHERE KF_MODULE_ID = 1)", true);
		DataTable plain = PageKit.Query("SELECT f.KF_FEATURE_CODE FROM KT_MODULE_FEATURES f WHERE f.KF_MODULE_ID = @P0", true, 1);
		DataTable own = PageKit.Query("SELECT KF_FEATURE_CODE FROM KT_MODULE_FEATURES WHERE KF_MODULE_ID = @P0 ORDER BY KF_FEATURE_CODE DESC", true, 1);
		DataTable ties = PageKit.Query("SELECT KF_FEATURE_CODE FROM KT_MODULE_FEATURES WHERE KF_MODULE_ID = @P0 ORDER BY KF_MODULE_ID", true, 1);
		Assert.True(plain.Rows.Count > 2);
		for (int i = 1; i < plain.Rows.Count; i++)
		{
			Assert.True(Convert.ToInt32(plain.Rows[i - 1][0]) < Convert.ToInt32(plain.Rows[i][0]));
			Assert.True(Convert.ToInt32(ties.Rows[i - 1][0]) < Convert.ToInt32(ties.Rows[i][0]));
			Assert.True(Convert.ToInt32(own.Rows[i - 1][0]) > Convert.ToInt32(own.Rows[i][0]));
		}
	}

	/// <summary>xp_regread reads the value the program's registry holds; a missing value reads as NULL.</summary>
	[Fact]
	public void RegReadGivesTheRegistryValue()
	{
		Assert.Equal(Registry.LocalMachine.OpenSubKey("SOFTWARE\\QUARIREX\\TISOFFICE\\COMMON").GetValue("AdminDBCatalog"), RegRead("AdminDBCatalog"));
		Assert.Equal(DBNull.Value, RegRead("NoSuchValue"));
	}

	private static object RegRead(string name)
	{
		SqlCommand cmd = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag").CreateCommand();
		cmd.CommandType = CommandType.StoredProcedure;
		cmd.CommandText = "master.dbo.xp_regread";
		cmd.Parameters.Add("@seq_name", SqlDbType.VarChar, 200).Value = "HKEY_LOCAL_MACHINE";
		cmd.Parameters.Add("@seq_name", SqlDbType.VarChar, 200).Value = "SOFTWARE\\QUARIREX\\TISOFFICE\\COMMON";
		cmd.Parameters.Add("@seq_name", SqlDbType.VarChar, 200).Value = name;
		SqlParameter value = cmd.Parameters.Add("@value", SqlDbType.VarChar, 50);
		value.Direction = ParameterDirection.Output;
		cmd.ExecuteNonQuery();
		return value.Value;
	}
}
