/*
 * Runs the database upgrade tool against the seeded admin and company databases and checks what it
 * leaves behind. The first test sets every catalog back to build 3, copies the tool and its script
 * tree into a fresh temporary folder, runs it there under mono and checks the copied scripts,
 * builds and module version. The other two load the tool's assembly in this process and call
 * InitilizeUpgrade directly, so they change the process-wide current directory and restore it in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Xunit;

/// <summary>
/// The database upgrade tool (006): it copies the 2.7.x scripts into the installation and
/// brings the admin and company databases of an older 2.7 build up to build 6.
/// </summary>
public class UpgradeTests
{
	private const string CommonKey = "SOFTWARE\\QUARIREX\\TISOffice\\Common";

	[Fact]
	public void UpgradeCopiesTheScriptsAndRaisesTheSeededDatabasesToBuild6()
	{
		string home = RegistryHandler.ReadValueLM("TISOffice_HOME", CommonKey);
		string phase = Path.Combine(home, "DBScripts", "Phase 2.7");
		Directory.CreateDirectory(phase);
		Directory.CreateDirectory(Path.Combine(home, "DBUpgrades", "Application Upgrade", "2.7"));
		// With the newest admin patch removed, its presence afterwards can only come from the
		// tool's copy step.
		File.Delete(Path.Combine(phase, "PatchAdminDB2.7.6.sql"));
		// The seeded databases are at 2.7 build 6; set them back to build 3 so that the
		// patches 2.7.4 to 2.7.6 are due again.
		List<string> catalogs = new List<string>();
		// The admin catalog stays at index 0, ahead of the company catalogs listed in KT_ACCOUNT;
		// the version check at the end reads index 0.
		catalogs.Add(RegistryHandler.ReadValueLM("AdminDBCatalog", CommonKey));
		foreach (object[] row in Query(catalogs[0], "SELECT KF_DB_NAME FROM KT_ACCOUNT"))
		{
			catalogs.Add(Convert.ToString(row[0]));
		}
		foreach (string catalog in catalogs)
		{
			Query(catalog, "UPDATE KT_APPSERVERSION SET KF_SERVERBUILDVER = 3");
		}

		// The tool runs as the installer starts it: from its own folder, which holds DBScripts.
		string toolDir = Path.Combine(Path.GetTempPath(), "upgrade" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(toolDir);
		string bin = Path.GetDirectoryName(typeof(UpgradeTests).Assembly.Location);
		File.Copy(Path.Combine(bin, "UpgradeDatabase.exe"), Path.Combine(toolDir, "UpgradeDatabase.exe"));
		File.Copy(Path.Combine(bin, "UpgradeDatabase.exe.config"), Path.Combine(toolDir, "UpgradeDatabase.exe.config"));
		// The target folder is new for each run, so File.Copy without overwrite never meets an
		// existing file here.
		CopyTree(Path.Combine(RepositoryRoot(), "006_UpgradeDatabase", "DBScripts"), Path.Combine(toolDir, "DBScripts"));
		ProcessStartInfo start = new ProcessStartInfo("mono", "UpgradeDatabase.exe");
		start.WorkingDirectory = toolDir;
		start.UseShellExecute = false;
		using (Process tool = Process.Start(start))
		{
			// WaitForExit gives false if the tool is still running after 120 seconds, which fails
			// the test.
			Assert.True(tool.WaitForExit(120000));
		}

		Assert.True(File.Exists(Path.Combine(phase, "PatchAdminDB2.7.6.sql")));
		Assert.True(File.Exists(Path.Combine(home, "DBUpgrades", "AppVersion.XML")));
		foreach (string catalog in catalogs)
		{
			Assert.Equal(6, Convert.ToInt32(Query(catalog, "SELECT KF_SERVERBUILDVER FROM KT_APPSERVERSION")[0][0]));
		}
		Assert.Equal("2.7.6", Convert.ToString(Query(catalogs[0], "SELECT MAX(KF_VERSION) FROM KT_MODULE")[0][0]));
	}

	[Fact]
	public void MissingScriptFolderGivesError601()
	{
		string previous = Environment.CurrentDirectory;
		string empty = Path.Combine(Path.GetTempPath(), "upgrade" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(empty);
		try
		{
			Environment.CurrentDirectory = empty;
			Type program = Assembly.Load("UpgradeDatabase").GetType("Upgrade_Database.Program");
			// The true argument lets Activator use a non-public parameterless constructor.
			object upgrade = Activator.CreateInstance(program, true);
			// With an empty current folder there is no DBScripts folder to read, and the call
			// returns 601 instead of upgrading.
			Assert.Equal(601, (int)program.GetMethod("InitilizeUpgrade").Invoke(upgrade, null));
		}
		finally
		{
			Environment.CurrentDirectory = previous;
		}
	}

	[Fact]
	public void ACompanyDatabaseAboveBuild6KeepsItsBuild()
	{
		string previous = Environment.CurrentDirectory;
		// Only the first company listed in KT_ACCOUNT is raised to build 7.
		string company = Convert.ToString(Query(RegistryHandler.ReadValueLM("AdminDBCatalog", CommonKey), "SELECT KF_DB_NAME FROM KT_ACCOUNT")[0][0]);
		Query(company, "UPDATE KT_APPSERVERSION SET KF_SERVERBUILDVER = 7");
		try
		{
			// The tool reads its 2.7.x scripts from the current folder, as ./start.sh upgrade starts it.
			Environment.CurrentDirectory = Path.Combine(RepositoryRoot(), "006_UpgradeDatabase");
			Type program = Assembly.Load("UpgradeDatabase").GetType("Upgrade_Database.Program");
			// Zero marks a completed run; the next assert shows that the run left build 7 in place
			// instead of lowering it to 6.
			Assert.Equal(0, (int)program.GetMethod("InitilizeUpgrade").Invoke(Activator.CreateInstance(program, true), null));
			Assert.Equal(7, Convert.ToInt32(Query(company, "SELECT KF_SERVERBUILDVER FROM KT_APPSERVERSION")[0][0]));
		}
		finally
		{
			Environment.CurrentDirectory = previous;
			// Puts the company back at the seeded build 6 for the tests that follow.
			Query(company, "UPDATE KT_APPSERVERSION SET KF_SERVERBUILDVER = 6");
		}
	}

	/// <summary>
	/// Each call opens and disposes its own connection to the given catalog with the decrypted
	/// admin credentials; rows come back as object arrays in column order, and a statement with no
	/// result rows, such as an UPDATE, gives an empty list.
	/// </summary>
	private static List<object[]> Query(string catalog, string sql)
	{
		string server = RegistryHandler.ReadValueLM("AdminDBServer", CommonKey);
		string user = EncryptionHandler.Decrypt(RegistryHandler.ReadValueLM("AdminDBUser", CommonKey));
		string password = EncryptionHandler.Decrypt(RegistryHandler.ReadValueLM("AdminDBPassword", CommonKey));
		List<object[]> rows = new List<object[]>();
		using (SqlConnection connection = new SqlConnection("server=" + server + ";UID=" + user + ";password=" + password + ";initial catalog=" + catalog + ";"))
		{
			connection.Open();
			using (SqlCommand command = new SqlCommand(sql, connection))
			using (SqlDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					object[] row = new object[reader.FieldCount];
					reader.GetValues(row);
					rows.Add(row);
				}
			}
		}
		return rows;
	}

	/// <summary>
	/// Climbs from the test assembly's folder through its parents until one contains
	/// 006_UpgradeDatabase, whose DBScripts tree the tests use.
	/// </summary>
	private static string RepositoryRoot()
	{
		DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(UpgradeTests).Assembly.Location));
		while (!Directory.Exists(Path.Combine(dir.FullName, "006_UpgradeDatabase")))
		{
			dir = dir.Parent;
		}
		return dir.FullName;
	}

	/// <summary>
	/// Copies the files of each folder before recursing into its subfolders, recreating every
	/// folder under the target.
	/// </summary>
	private static void CopyTree(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string file in Directory.GetFiles(from))
		{
			File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
		}
		foreach (string dir in Directory.GetDirectories(from))
		{
			CopyTree(dir, Path.Combine(to, Path.GetFileName(dir)));
		}
	}
}
