using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// The Common layer: stored passwords and registry credentials (EncryptionHandler), the
/// key packing of the software-key screens, the registry, and the English string resources
/// read through the ResourcePath / LanguageFileName settings.
/// </summary>
public class CommonTests
{
	private const string CommonKey = "SOFTWARE\\QUARIREX\\TISOffice\\Common";

	[Fact]
	public void StoredPasswordMatchesTheWayLoginComparesIt()
	{
		// The seed stores Encrypt of the upper-cased password; Login and the change-password
		// page encrypt what is typed, upper-cased and trimmed, and compare the two texts.
		string stored = EncryptionHandler.Encrypt("ADMIN");
		Assert.Equal(stored, EncryptionHandler.Encrypt(" admin ".ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim()));
		Assert.NotEqual(stored, EncryptionHandler.Encrypt("ADMIN1"));
		Assert.NotEqual("ADMIN", stored);
	}

	[Fact]
	public void RegistryCredentialsDecryptToWhatWasEncrypted()
	{
		foreach (string value in new[] { "sa", "Pa55word!", "" })
		{
			Assert.Equal(value, EncryptionHandler.Decrypt(EncryptionHandler.Encrypt(value)));
		}
		// A value that Encrypt did not write (plain text in the registry) gives "".
		Assert.Equal("", EncryptionHandler.Decrypt("sa"));
	}

	[Fact]
	public void ConfirmationKeyPackingReadsBackAndForeignKeysAreRefused()
	{
		// UIConfimationKey: text + CheckSum -> ConvertToHex -> Compress -> Base32;
		// UISoftwareKey reads it back: Base32 -> Decompress -> ConvertFromHex.
		string content = "1234561012345678901000012345";
		string key = Base32.ToBase32String(EncryptionHandler.Compress(EncryptionHandler.ConvertToHex(content + EncryptionHandler.CheckSum(content))));
		string back = EncryptionHandler.ConvertFromHex(EncryptionHandler.Decompress(Base32.FromBase32String(key.ToLowerInvariant())));
		Assert.Equal(content, back.Substring(0, content.Length));
		Assert.Equal(EncryptionHandler.CheckSum(content), back.Substring(content.Length));
		Assert.Matches("^[0-9]{4}$", EncryptionHandler.CheckSum(content));
		Assert.NotEqual(EncryptionHandler.CheckSum(content), EncryptionHandler.CheckSum("1234561012345678901000012346"));
		// A typed 20-character key that this program did not pack does not decode.
		Assert.ThrowsAny<Exception>(() => EncryptionHandler.Decompress(Base32.FromBase32String("ABCDEFGHIJKLMNOPQRSA")));
		Assert.Throws<FormatException>(() => Base32.FromBase32String("ABC1"));
	}

	[Fact]
	public void ReadValueLMReadsWhatLocalMachineHolds()
	{
		string path = "SOFTWARE\\QUARIREX\\TISOffice\\Test" + Guid.NewGuid().ToString("N");
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
		{
			key.SetValue("TempPath", "C:\\Temp\\TIS");
		}
		try
		{
			Assert.Equal("C:\\Temp\\TIS", RegistryHandler.ReadValueLM("TempPath", path));
			Assert.Equal("", RegistryHandler.ReadValueLM("Missing", path));
			Assert.Equal("", RegistryHandler.ReadValueLM("TempPath", path + "\\Missing"));
			Assert.Equal(0, RegistryHandler.WriteValueLM("UseBitmap", "Y", path + "\\Scanner"));
			Assert.Equal("Y", RegistryHandler.ReadValueLM("UseBitmap", path + "\\Scanner"));
		}
		finally
		{
			Registry.LocalMachine.DeleteSubKeyTree(path);
		}
	}

	[Fact]
	public void ResourcesGiveEnglishTextsAndEmptyForMissingKeys()
	{
		WithShippedResources(() =>
		{
			Assert.Equal("TIS-Office", ResourceHandler.GetValue("MainWindow.Title", "en-GB"));
			Assert.Equal("TIS-Office", ResourceHandler.GetValue("mainwindow.title", null));
			// A culture without its own file falls back to the English texts.
			Assert.Equal("TIS-Office", ResourceHandler.GetValue("Global.AppName", "de-DE"));
			Assert.NotEqual("", ResourceHandler.GetValue("SiteList.CommonError", "en-GB"));
			// Callers test a lacking key (such as an unknown Title.<code>) against "".
			Assert.Equal("", ResourceHandler.GetValue("Title.NoSuchTitle", "en-GB"));
			Assert.Equal("The list could not be loaded.", ErrorHandler.GetErrorMessage(-152, "en-GB"));
			Assert.StartsWith("An unexpected error occurred", ErrorHandler.GetErrorMessage(-12345, "en-GB"));
			// Report formula texts are single-quoted literals: CrystalGetValue doubles the quote.
			Assert.Equal("The chart lies before the driver''s hiring date.", ResourceHandler.CrystalGetValue("ErrorCode.-615", "en-GB"));
		});
	}

	[Fact]
	public void EvaluationMonthTextReadsBackAsItsFirstDay()
	{
		WithShippedResources(() =>
		{
			// Pages show ResourceHandler.GetValue("EvaluationMonth." + GetMonthName(m)) + ", " + year.
			string text = ResourceHandler.GetValue("EvaluationMonth." + CommonFunctions.GetMonthName(3), "en-GB") + ", " + 2024;
			Assert.Equal(new DateTime(2024, 3, 1), CommonFunctions.MonthYearToDate(text));
			Assert.Equal(new DateTime(2023, 12, 1), CommonFunctions.MonthYearToDate("December,2023"));
			Assert.ThrowsAny<Exception>(() => CommonFunctions.MonthYearToDate("Smarch,2024"));
		});
	}

	[Fact]
	public void WorkingDaysAndTimesConvert()
	{
		byte[] days = { 1, 0, 1, 0, 1, 1, 0, 0 };
		Assert.Equal(days, CommonFunctions.ByteToBits(CommonFunctions.BitsToByte(days)));
		Assert.Equal(53, CommonFunctions.BitsToByte(days));
		Assert.Equal("01:05", CommonFunctions.FormatTimeString("65"));
		Assert.Equal("26:40", CommonFunctions.FormatTimeString("1600"));
		Assert.Equal("07:05", CommonFunctions.FormatTimeString("7:5"));
		Assert.Equal("00:00", CommonFunctions.FormatTimeString("", 0));
		Assert.True(Validator.CheckTime("23:59"));
		Assert.False(Validator.CheckTime("24:00"));
		Assert.False(Validator.CheckNumericBool("99999999999"));
		Assert.False(Validator.CheckNumeric("-1"));
	}

	/// <summary>
	/// Builds Resources/TISOffice.txt with resgen into a temporary folder, points the
	/// ResourcePath and LanguageFileName settings at it, runs the check, and puts the
	/// settings back.
	/// </summary>
	private static void WithShippedResources(Action check)
	{
		string dir = Path.GetDirectoryName(typeof(CommonTests).Assembly.Location);
		while (dir != null && !Directory.Exists(Path.Combine(dir, "005_SiemensQUARIREXFleet")))
		{
			dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
		}
		Assert.NotNull(dir);
		string temp = Path.Combine(Path.GetTempPath(), "tisres" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(temp);
		Process resgen = Process.Start(new ProcessStartInfo("resgen",
			"\"" + Path.Combine(dir, "005_SiemensQUARIREXFleet", "Resources", "TISOffice.txt") + "\" \"" + Path.Combine(temp, "TISOffice.resources") + "\"")
			{ UseShellExecute = false, RedirectStandardOutput = true });
		resgen.StandardOutput.ReadToEnd();
		resgen.WaitForExit();
		Assert.Equal(0, resgen.ExitCode);

		string oldPath = RegistryHandler.ReadValueLM("ResourcePath", CommonKey);
		string oldName = RegistryHandler.ReadValueLM("LanguageFileName", CommonKey);
		try
		{
			RegistryHandler.WriteValueLM("ResourcePath", temp, CommonKey);
			RegistryHandler.WriteValueLM("LanguageFileName", "TISOffice", CommonKey);
			check();
		}
		finally
		{
			RegistryHandler.WriteValueLM("ResourcePath", oldPath, CommonKey);
			RegistryHandler.WriteValueLM("LanguageFileName", oldName, CommonKey);
			Directory.Delete(temp, true);
		}
	}
}
