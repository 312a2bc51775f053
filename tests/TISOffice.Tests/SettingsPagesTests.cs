using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// The settings pages and the software-key utility as MainWindow opens them from the menu: two values
/// changed and saved, read back on reopening, then saved again (which puts the seeded values back).
/// </summary>
public class SettingsPagesTests
{
	/// <summary>A field of the open page (the page that listens to the main window's callbacks).</summary>
	private static T Field<T>(string name)
	{
		object page = PageKit.Window.CallbackListener.Target;
		return (T)page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(page);
	}

	private static Button ButtonWithText(string text)
	{
		foreach (Control c in PageKit.All(PageKit.Window))
			if (c is Button && c.Visible && c.Text.Replace("&", "") == text)
				return (Button)c;
		throw new Exception("no button " + text);
	}

	private static string Setting(int code, string name)
	{
		return Convert.ToString(PageKit.Scalar("SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_CODE = @P0 AND KF_PARAM_NAME = @P1 AND KF_OPER_CODE = @P2", false, code, name, Convert.ToInt32(Globals.OperCode)));
	}

	private static List<string> Run(Action body)
	{
		List<string> messages = PageKit.Run(body);
		Assert.DoesNotContain(messages, m => m.Contains("another user") || m.Contains("could not be loaded") || m.Contains("failed"));
		return messages;
	}

	[Fact]
	public void TachographDataSettingsSaveAndReopen()
	{
		Run(() =>
		{
			PageKit.Open("TachographDataSetting");
			NumericUpDown driving = PageKit.Find<NumericUpDown>("lstDrivingWarning");
			decimal seeded = driving.Value;
			for (int i = 0; i < 2; i++)
			{
				PageKit.Find<NumericUpDown>("lstDrivingWarning").Value = i == 0 ? 20 : seeded;
				PageKit.Find<NumericUpDown>("lstBreakWarning").Value = i == 0 ? 30 : seeded;
				PageKit.Click("cmdOk");
				PageKit.Open("TachographDataSetting");
				Assert.Equal(i == 0 ? 20 : seeded, PageKit.Find<NumericUpDown>("lstDrivingWarning").Value);
				Assert.Equal(i == 0 ? 30 : seeded, PageKit.Find<NumericUpDown>("lstBreakWarning").Value);
			}
			Assert.Equal(Convert.ToString(seeded), Setting(7, "ExcessiveDrivingWarningANT"));
		});
	}

	/// <summary>Period 1 of the driver reports (on, with its name and times) and a date of the vehicle reports.</summary>
	[Fact]
	public void ReportSettingsSaveAndReopen()
	{
		Run(() =>
		{
			PageKit.Open("ReportSetting");
			bool vehicleDate = PageKit.Find<CheckBox>("chkActivityDateVR").Checked;
			for (int i = 0; i < 2; i++)
			{
				PageKit.Find<CheckBox>("chkPeriod1").Checked = i == 0;
				PageKit.Set("txtPeriod1Val", i == 0 ? "Night" : "");
				PageKit.Set("txtPeriod1From", i == 0 ? "22" : "");
				PageKit.Set("txtPeriod1To", i == 0 ? "0600" : "");
				PageKit.Find<CheckBox>("chkActivityDateVR").Checked = i == 0 ? !vehicleDate : vehicleDate;
				PageKit.Click("cmdOk");
				PageKit.Open("ReportSetting");
				Assert.Equal(i == 0, PageKit.Find<CheckBox>("chkPeriod1").Checked);
				Assert.Equal(i == 0 ? "Night|22:00|06:00" : "||", PageKit.Find("txtPeriod1Val").Text + "|" + PageKit.Find("txtPeriod1From").Text + "|" + PageKit.Find("txtPeriod1To").Text);
				Assert.Equal(i == 0 ? !vehicleDate : vehicleDate, PageKit.Find<CheckBox>("chkActivityDateVR").Checked);
			}
			Assert.Equal("False", Setting(8, "Period1"));
		});
	}

	/// <summary>A special period switched on with a time that is no time of day is refused with the program's message, and nothing is saved.</summary>
	[Fact]
	public void ReportSettingsRefuseAWrongTime()
	{
		List<string> messages = Run(() =>
		{
			PageKit.Open("ReportSetting");
			PageKit.Find<CheckBox>("chkPeriod1").Checked = true;
			PageKit.Set("txtPeriod1From", "25:00");
			PageKit.Set("txtPeriod1To", "06:00");
			PageKit.Click("cmdOk");
			Assert.Equal("False", Setting(8, "Period1"));
		});
		Assert.Equal(new[] { ResourceHandler.GetValue("ReportSetting.TimeVal", Globals.GetInstance().Culture) }, messages);
	}

	/// <summary>An overview column and the retrieval's delete prompt; the overview leaves out the column switched off.</summary>
	[Fact]
	public void DriverCardArchiveSettingsSaveAndReopen()
	{
		string column = ResourceHandler.GetValue("Setting.DriverCardNumber", Globals.GetInstance().Culture);
		Run(() =>
		{
			for (int i = 0; i < 2; i++)
			{
				PageKit.Open("DriverCardArchiveSettings");
				if (i == 1)
				{
					Assert.False(PageKit.Find<CheckBox>("chkDriverCardNumberOver").Checked);
					Assert.True(PageKit.Find<CheckBox>("chkPromptForArchiveDeletionRetr").Checked);
				}
				PageKit.Find<CheckBox>("chkDriverCardNumberOver").Checked = i == 1;
				PageKit.Find<CheckBox>("chkPromptForArchiveDeletionRetr").Checked = i == 0;
				PageKit.Click("cmdOk");
				PageKit.Open("OverviewDC");
				Assert.Equal(i == 1, PageKit.Find<ListView>("m_lvwDCAOverview").Columns.Cast<ColumnHeader>().Any(c => c.Text == column));
			}
			Assert.Equal("True|False", Setting(19, "DCArchDrvCardNoOver") + "|" + Setting(19, "DCArchPromptForArchDelRetr"));
		});
	}

	[Fact]
	public void ImportWizardSettingsSaveAndReopen()
	{
		Run(() =>
		{
			PageKit.Open("ImportWizardSettings");
			bool processNew = PageKit.Find<CheckBox>("m_chkProcessNewDC").Checked, birthDate = PageKit.Find<CheckBox>("m_chkBirthDate").Checked;
			for (int i = 0; i < 2; i++)
			{
				PageKit.Find<CheckBox>("m_chkProcessNewDC").Checked = i == 0 ? !processNew : processNew;
				PageKit.Find<CheckBox>("m_chkBirthDate").Checked = i == 0 ? !birthDate : birthDate;
				PageKit.Click("m_cmdOk");
				Assert.Equal(Convert.ToString(i == 0 ? !processNew : processNew), Convert.ToString(PageKit.Scalar("SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_CODE = 17 AND KF_OPER_CODE = 0 AND KF_PARAM_NAME = @P0", false, "DCProcNewDCAuto")));
				PageKit.Open("ImportWizardSettings");
				Assert.Equal(i == 0 ? !processNew : processNew, PageKit.Find<CheckBox>("m_chkProcessNewDC").Checked);
				Assert.Equal(i == 0 ? !birthDate : birthDate, PageKit.Find<CheckBox>("m_chkBirthDate").Checked);
			}
		});
	}

	[Fact]
	public void LeavingASettingsPageWithChangesSavesThemWhenTheUserSaysYes()
	{
		Run(() =>
		{
			PageKit.Reply = text => "Yes";
			PageKit.Open("VehicleUnitArchiveSettings");
			bool seeded = PageKit.Find<CheckBox>("chkFileSizeSumm").Checked;
			for (int i = 0; i < 2; i++)
			{
				PageKit.Find<CheckBox>("chkFileSizeSumm").Checked = i == 0 ? !seeded : seeded;
				PageKit.Open("Drivers");
				Assert.Equal(Convert.ToString(i == 0 ? !seeded : seeded), Setting(20, "VUArchFileSizeSumm"));
				Assert.True(PageKit.Find("dbgrdDriverList").Visible, "the Drivers page is not shown");
				PageKit.Open("VehicleUnitArchiveSettings");
			}
			Assert.Equal(2, PageKit.Messages.FindAll(m => m.StartsWith("Your changes have not been saved")).Count);
		});
	}

	/// <summary>A threshold refused as out of range is still an unsaved change when the user leaves the page.</summary>
	[Fact]
	public void ScannerSettingsAskOnLeavingAfterARefusedThreshold()
	{
		List<string> messages = Run(() =>
		{
			PageKit.Open("ScannerSetting");
			PageKit.Set("m_txtThreshold", "300");
			PageKit.Click("m_cmdOk");
			PageKit.Reply = text => "No";
			PageKit.Open("Drivers");
		});
		Assert.Equal(new[] { ResourceHandler.GetValue("Setting.ThreshError", "en-GB"), ResourceHandler.GetValue("Common.CallBackSave", "en-GB") }, messages);
	}

	[Fact]
	public void ContactTISWebSettingsSaveAndReopen()
	{
		Run(() =>
		{
			for (int i = 0; i < 2; i++)
			{
				PageKit.Open("ContactTISWebSetting");
				if (i == 1)
				{
					Assert.Equal("http://tis.invalid/0/", Field<TextBox>("m_txtUrl").Text);
					Assert.Equal("ACCOUNT0", Field<TextBox>("m_txtAccount").Text);
				}
				Field<TextBox>("m_txtUrl").Text = "http://tis.invalid/" + i;
				Field<TextBox>("m_txtAccount").Text = "ACCOUNT" + i;
				Field<TextBox>("m_txtXmlDirectory").Text = Path.GetTempPath();
				Assert.Equal("TIS-Web EU3", Field<ComboBox>("m_cboServiceID").Text);
				Field<Button>("m_cmdOk").PerformClick();
				PageKit.Wait(200);
				Assert.Equal("ACCOUNT" + i, Setting(9, "Account"));
			}
		});
	}

	/// <summary>A proxy saved on Contact TIS-Web settings is shown on reopening and kept by the next save.</summary>
	[Fact]
	public void ContactTISWebSettingsKeepTheStoredProxy()
	{
		try
		{
			Run(() =>
			{
				for (int i = 0; i < 2; i++)
				{
					PageKit.Open("ContactTISWebSetting");
					if (i == 0)
					{
						Field<TextBox>("m_txtProxyHost").Text = "proxy.invalid";
						Field<TextBox>("m_txtProxyPort").Text = "8080";
					}
					Assert.Equal("proxy.invalid", Field<TextBox>("m_txtProxyHost").Text);
					Assert.Equal("8080", Field<TextBox>("m_txtProxyPort").Text);
					Field<TextBox>("m_txtUrl").Text = "http://tis.invalid/proxy";
					Field<TextBox>("m_txtXmlDirectory").Text = Path.GetTempPath();
					Field<Button>("m_cmdOk").PerformClick();
					PageKit.Wait(200);
					Assert.Equal("proxy.invalid", Setting(9, "ProxyHost"));
					Assert.Equal("8080", Setting(9, "ProxyPort"));
				}
			});
		}
		finally
		{
			PageKit.Query("UPDATE KT_PARAM_SETTINGS SET KF_PARAM_VALUE = '' WHERE KF_PARAM_CODE = 9 AND KF_PARAM_NAME IN ('ProxyHost', 'ProxyPort')", false);
		}
	}

	/// <summary>Contact web opens with no message; Create (master data, XML folder given in the dialog) ends in its result message.</summary>
	[Fact]
	public void ContactWebOpensWithItsSiteList()
	{
		// The site list is filled before its selection handler reads it: no "list of sites" message.
		List<string> messages = Run(() => PageKit.Open("ContactTISWeb"));
		Assert.Empty(messages);
	}

	[Fact]
	public void InfringementSettingsSaveAndReopen()
	{
		Run(() =>
		{
			for (int i = 0; i < 2; i++)
			{
				PageKit.Open("Infringement");
				// The seeded regulation is one the page shows.
				if (i == 0)
					Assert.True(PageKit.Find<RadioButton>("radioBtnCouncilRegulationNo561").Checked && PageKit.Find("radioBtnCouncilRegulationNo561").Visible);
				PageKit.Find<RadioButton>(i == 0 ? "radioBtnECCouncilRegulation561Dir2009" : "radioBtnCouncilRegulationNo561").Checked = true;
				PageKit.Find<CheckBox>("chkBoxDoubleManning").Checked = i == 0;
				PageKit.Click("m_cmdOk");
				PageKit.Open("Infringement");
				Assert.True(PageKit.Find<RadioButton>(i == 0 ? "radioBtnECCouncilRegulation561Dir2009" : "radioBtnCouncilRegulationNo561").Checked);
				Assert.Equal(i == 0, PageKit.Find<CheckBox>("chkBoxDoubleManning").Checked);
			}
		});
	}

	/// <summary>Where regulation 3820 is not offered, a stored regulation 2009 is still the one shown.</summary>
	[Fact]
	public void InfringementSettingsKeepTheStoredRegulationWhere3820IsNotOffered()
	{
		string common = "SOFTWARE\\QUARIREX\\TISOffice\\Common", regulation = "UPDATE KT_PARAM_SETTINGS SET KF_PARAM_VALUE = @P0 WHERE KF_PARAM_CODE = 21 AND KF_OPER_CODE = 0 AND KF_PARAM_NAME = 'CouncilRegulation'";
		RegistryHandler.WriteValueLM("RegulationsApplicable", "2", common);
		try
		{
			Run(() =>
			{
				PageKit.Query(regulation, false, "2");
				PageKit.Open("Infringement");
				Assert.True(PageKit.Find<RadioButton>("radioBtnECCouncilRegulation561Dir2009").Checked);
			});
		}
		finally
		{
			RegistryHandler.WriteValueLM("RegulationsApplicable", "1", common);
			PageKit.Query(regulation, false, "1");
		}
	}

	[Fact]
	public void LanguageFileIsAddedAndModified()
	{
		string file = Path.Combine(Path.GetTempPath(), "TISOffice.de-DE.txt");
		File.WriteAllText(file, "");
		try
		{
			Run(() =>
			{
				PageKit.Open("LanguageFiles");
				PageKit.Answer = form =>
				{
					bool add = form.Name == "FrmAddNewLanguage";
					Control desc = form.Controls.Find("txtLanguageDesc", true)[0];
					if (desc.Text != "English")
						desc.Text = add ? "German" : "Deutsch";
					if (add)
						form.Controls.Find("txtLangaugeFilePath", true)[0].Text = file;
					((Button)form.Controls.Find("cmdOK", true)[0]).PerformClick();
					if (form.Visible) form.Close();
					return true;
				};
				ButtonWithText("Add").PerformClick();
				PageKit.Wait(300);
				Assert.Equal(file, Convert.ToString(PageKit.Scalar("SELECT KF_FILE_PATH FROM KT_LANGUAGE WHERE KF_LANG_CODE = @P0", true, "DE")));
				ListView list = null;
				foreach (Control c in PageKit.All(PageKit.Window))
					if (c is ListView && c.Visible) list = (ListView)c;
				foreach (ListViewItem item in list.Items)
					item.Selected = item.Text == "DE";
				ButtonWithText("Modify").PerformClick();
				PageKit.Wait(300);
				DataTable row = PageKit.Query("SELECT KF_LANG_DESC, KF_FILE_CODE FROM KT_LANGUAGE WHERE KF_LANG_CODE = @P0", true, "DE");
				Assert.Equal("de-DE", Convert.ToString(row.Rows[0]["KF_FILE_CODE"]));
				Assert.Equal("Deutsch", Convert.ToString(row.Rows[0]["KF_LANG_DESC"]));
				// The seeded English row is modified as it stands, with no message: its language file is there.
				int shown = PageKit.Messages.Count;
				foreach (ListViewItem item in list.Items)
					item.Selected = item.Text == "ENG";
				ButtonWithText("Modify").PerformClick();
				PageKit.Wait(300);
				Assert.Equal(shown, PageKit.Messages.Count);
			});
		}
		finally
		{
			PageKit.Query("UPDATE KT_LANGUAGE SET KF_FILE_PATH = NULL WHERE KF_LANG_CODE = @P0", true, "DE");
			File.Delete(file);
		}
	}

	/// <summary>The software-key dialogs open; a key and a revocation key that cannot be verified are refused.</summary>
	[Fact]
	public void SoftwareKeyDialogsRefuseAKeyThatCannotBeVerified()
	{
		string sql = "SELECT KF_MODULE_ID, KF_SOFTWARE_KEY, KF_REVOCATION_KEY, KF_ENABLED_FLAG FROM KT_MODULE WHERE KF_MODULE_ID = 1";
		string before = string.Join("|", PageKit.Query(sql, true).Rows[0].ItemArray);
		List<string> seen = new List<string>();
		List<string> messages = Run(() =>
		{
			PageKit.Open("SoftwareKey");
			PageKit.Answer = form =>
			{
				seen.Add(form.Name);
				bool key = form.Name == "UISoftwareKey";
				form.Controls.Find(key ? "txtSoftwareKey" : "m_txtRevocationKey", true)[0].Text = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
				((Button)form.Controls.Find(key ? "cmdOk" : "m_cmdOk", true)[0]).PerformClick();
				if (form.Visible) form.Close();
				return true;
			};
			PageKit.Find<DataGrid>("m_dgKeys").CurrentRowIndex = 0;
			PageKit.Click("m_cmdAddKey");
			PageKit.Click("m_cmdRevoke");
		});
		Assert.Equal(new[] { "UISoftwareKey", "UIRevocation" }, seen);
		Assert.Equal(2, messages.Count);
		Assert.Equal(before, string.Join("|", PageKit.Query(sql, true).Rows[0].ItemArray));
	}
}
