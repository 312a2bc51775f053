// Stand-in for the outside evaluation service (the TIS service), a host program of its own that can't
// be had here. It does the part the program's pages read, for real, from the bytes of each transferred
// file: for every company of the admin database (reached through the program's own DBConn and registry
// settings, i.e. through the SQL Server stand-in) it
//  - reports itself running (the row SP_TISServiceStatus reads),
//  - evaluates the files flagged for evaluation (E or B) with the project's parsers: drivers, cards,
//    vehicles, file details, charts and activities (DCEvaluation, VUEvaluation), and sets the parse,
//    validation and evaluation states the wizard shows ("Success", or "Failure" when the parsers refuse
//    the file, with the refusal as the file's import message in KT_IMPORT_AUDITLOG),
//  - leaves a file whose unknown vehicle (card file) or driver (VU file) its settings say to ask
//    about in conflict (validation "Conflict", the conflict in KT_IMPORT_AUDITLOG), and evaluates it
//    again once the user has resolved its conflicts (validation "Resolved"); a chart that overlaps
//    the driver's others and can't be shifted is the offending chart of a conflict (evaluation
//    "Conflict"), which the program's own resolution ends.
// No infringement analysis: that is the hours-of-law service's. Run: EvaluationService.exe [once]
// (once: one pass and exit; else a pass every five seconds until stopped).
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.EvaluationService
{
	public class EvaluationService
	{
		public static int Main(string[] args)
		{
			bool bOnce = args.Length > 0 && args[0] == "once";
			Logger.GetInstance().Log("Started" + (bOnce ? " for one pass" : ""), "Main", "EvaluationService");
			while (true)
			{
				int iRet = new EvaluationService().Run();
				if (bOnce)
					return iRet;
				Thread.Sleep(5000);
			}
		}

		/// <summary>One pass over every company; 0, or -1 when the admin database can't be reached.</summary>
		public int Run()
		{
			try
			{
				SqlConnection adminConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				if (adminConn == null)
				{
					Logger.GetInstance().Log("Error : no admin database", "Run", "EvaluationService");
					return -1;
				}
				ArrayList arrAccounts = new ArrayList();
				using (SqlDataReader reader = new SqlCommand("SELECT KF_ACCOUNT_ID FROM KT_ACCOUNT", adminConn).ExecuteReader())
				{
					while (reader.Read())
						arrAccounts.Add(Convert.ToString(reader[0]));
				}
				foreach (string strAccount in arrAccounts)
				{
					if (DBConn.AccountId != strAccount)
						DBConn.AccountId = strAccount;
					SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
					// A company database that doesn't open leaves the previous one behind: skip it.
					if (conn != null && conn.Database.Equals(Globals.GetInstance().CompanyDB, StringComparison.OrdinalIgnoreCase))
						RunCompany(conn, adminConn, strAccount);
				}
				return 0;
			}
			catch (Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message, "Run", "EvaluationService");
				return -1;
			}
		}

		private void RunCompany(SqlConnection conn, SqlConnection adminConn, string strAccount)
		{
			// Running: the time of this pass, which SP_TISServiceStatus compares with the clock.
			string strBeat = "UPDATE KT_APP_PARAM_SETTINGS SET KF_PARAM_VALUE = CONVERT(nvarchar(30), GETDATE(), 120) WHERE KF_PARAM_NAME = 'TISServiceStatus'";
			if (new SqlCommand(strBeat, conn).ExecuteNonQuery() == 0)
				new SqlCommand("INSERT INTO KT_APP_PARAM_SETTINGS (KF_PARAM_NAME, KF_PARAM_VALUE) VALUES ('TISServiceStatus', CONVERT(nvarchar(30), GETDATE(), 120))", conn).ExecuteNonQuery();

			DataTable files = new DataTable();
			new SqlDataAdapter("SELECT KF_DOWNLOAD_ID, KF_DATA_SOURCE, KF_SITE_CODE, KF_FILE_CREATEDATE, KF_UPDATE_USER, KF_EVAL_SETTINGS FROM KT_DOWNLOAD_FILES " +
				"WHERE KF_PROCESS_FLAG IN ('E', 'B') AND (" + ToEvaluate + ") AND KF_DATA_SOURCE IN ('DC', 'VU') " +
				"AND (KF_ARCHIVE_DELETED IS NULL OR KF_ARCHIVE_DELETED NOT IN ('E', 'B')) ORDER BY KF_DOWNLOAD_ID", conn).Fill(files);
			foreach (DataRow file in files.Rows)
			{
				// The operator who imported the file (the wizard's import sets the file's update user), whose settings apply.
				SqlCommand oper = new SqlCommand("SELECT MIN(KF_OPER_CODE) FROM KT_LOGIN_DETAILS WHERE KF_ACCOUNT_ID = @P0 AND KF_USER_CODE = @P1", adminConn);
				oper.Parameters.AddWithValue("@P0", Convert.ToInt32(strAccount));
				oper.Parameters.AddWithValue("@P1", Convert.ToString(file["KF_UPDATE_USER"]));
				object objOperCode = oper.ExecuteScalar();
				Evaluate(conn, Convert.ToInt32(file["KF_DOWNLOAD_ID"]), Convert.ToString(file["KF_DATA_SOURCE"]),
					file["KF_SITE_CODE"] == DBNull.Value ? null : file["KF_SITE_CODE"],
					file["KF_FILE_CREATEDATE"] == DBNull.Value ? DateTime.Now : Convert.ToDateTime(file["KF_FILE_CREATEDATE"]),
					objOperCode == DBNull.Value ? null : objOperCode, file["KF_EVAL_SETTINGS"] == DBNull.Value ? 0 : Convert.ToInt32(file["KF_EVAL_SETTINGS"]));
			}
		}

		/// <summary>A file not evaluated yet, or one whose conflicts the user has resolved.</summary>
		private const string ToEvaluate = "KF_PARSE_STATUS IS NULL OR UPPER(KF_VALIDATION_STATUS) = 'RESOLVED' AND KF_EVALUATION_STATUS IS NULL";

		/// <summary>Evaluates one file: 0 done, 1 left in conflict, -1 refused by the parsers, -2 taken by another pass, -3 a database error.</summary>
		private int Evaluate(SqlConnection conn, int iDownloadID, string strSource, object objSiteCode, DateTime dtDownload, object objOperCode, int iEvalSetting)
		{
			SqlCommand claim = new SqlCommand("UPDATE KT_DOWNLOAD_FILES SET KF_PARSE_STATUS = 'In Process' WHERE KF_DOWNLOAD_ID = @P0 AND (" + ToEvaluate + ")", conn);
			claim.Parameters.AddWithValue("@P0", iDownloadID);
			if (claim.ExecuteNonQuery() != 1)
				return -2;
			int iRet;
			SqlTransaction trans = conn.BeginTransaction();
			EvaluationDB db = new EvaluationDB(conn, trans, iDownloadID, objSiteCode, objOperCode);
			db.EvalSetting = iEvalSetting;
			try
			{
				// One file at a time in a company, also beside another pass of the service (its row of
				// the time of the pass stays locked until this file is done), so that a card new to both
				// files of a pass gets one driver.
				db.Execute("UPDATE KT_APP_PARAM_SETTINGS SET KF_PARAM_VALUE = KF_PARAM_VALUE WHERE KF_PARAM_NAME = 'TISServiceStatus'");
				// A file evaluated again once its conflicts are resolved gets its detail row anew.
				db.Execute("DELETE FROM KT_DCFILE_DETAIL WHERE KF_DOWNLOAD_ID = @P0; DELETE FROM KT_VUFILE_DETAIL WHERE KF_DOWNLOAD_ID = @P0", iDownloadID);
				byte[] arrFile = db.Scalar("SELECT KF_ARCHIVE_FILE FROM KT_ARCHIVE_DETAIL WHERE KF_DOWNLOAD_ID = @P0", iDownloadID) as byte[];
				if (arrFile == null || arrFile.Length == 0)
				{
					db.Refusal = "The file holds no data.";
					iRet = -1;
				}
				else if (strSource == "DC")
					iRet = new DCEvaluation().Evaluate(arrFile, db, dtDownload);
				else
					iRet = new VUEvaluation().Evaluate(arrFile, db, dtDownload);
				if (iRet == 0)
				{
					db.Execute("UPDATE KT_DOWNLOAD_FILES SET KF_PARSE_STATUS = 'Success', KF_VALIDATION_STATUS = ISNULL(KF_VALIDATION_STATUS, 'Success'), KF_EVALUATION_STATUS = @P2, " +
						"KF_IS_RUSSIAN_FILE = ISNULL(KF_IS_RUSSIAN_FILE, 0), KF_EVALUATION_DATE = GETDATE(), KF_UPDATE_USER = @P1, KF_UPDATE_DATE = GETDATE() WHERE KF_DOWNLOAD_ID = @P0", iDownloadID, EvaluationDB.UPDATE_USER,
						db.InConflict ? "Conflict" : "Success");
					trans.Commit();
				}
				else if (iRet == 1)
				{
					db.Execute("UPDATE KT_DOWNLOAD_FILES SET KF_PARSE_STATUS = 'Success', KF_VALIDATION_STATUS = 'Conflict', KF_IS_RUSSIAN_FILE = ISNULL(KF_IS_RUSSIAN_FILE, 0), " +
						"KF_UPDATE_USER = @P1, KF_UPDATE_DATE = GETDATE() WHERE KF_DOWNLOAD_ID = @P0", iDownloadID, EvaluationDB.UPDATE_USER);
					trans.Commit();
				}
				else
					trans.Rollback();
			}
			catch (Exception exp)
			{
				// A file whose bytes break the parsers counts as refused by them.
				Logger.GetInstance().Log("Error : " + exp.Message, "Evaluate", "EvaluationService");
				try { trans.Rollback(); } catch (Exception) { }
				iRet = exp is SqlException ? -3 : -1;
				db.Refusal = "The file could not be read: " + exp.Message;
			}
			// Refused by the parsers: "Failure" (Parse Failed); a database error: "Error" (Unknown Error).
			if (iRet < 0)
			{
				SqlCommand status = new SqlCommand("UPDATE KT_DOWNLOAD_FILES SET KF_PARSE_STATUS = @P1, KF_IS_RUSSIAN_FILE = ISNULL(KF_IS_RUSSIAN_FILE, 0), " +
					"KF_UPDATE_USER = @P2, KF_UPDATE_DATE = GETDATE() WHERE KF_DOWNLOAD_ID = @P0", conn);
				status.Parameters.AddWithValue("@P0", iDownloadID);
				status.Parameters.AddWithValue("@P1", iRet == -1 ? "Failure" : "Error");
				status.Parameters.AddWithValue("@P2", EvaluationDB.UPDATE_USER);
				status.ExecuteNonQuery();
				// The import message the wizard's conflict list shows for the file: a parse failure
				// has the file source's own code (100 card, 200 VU), which CheckConflictType leaves out.
				if (iRet == -1)
				{
					SqlCommand log = new SqlCommand("INSERT INTO KT_IMPORT_AUDITLOG(KF_DOWNLOAD_ID,KF_DATA_SOURCE,KF_MESSAGE_CODE,KF_MESSAGE_DESC,KF_MESSAGE_TYPE,KF_RESOLUTION_EXIST,KF_UPDATE_DATE,KF_UPDATE_USER) " +
						"VALUES(@P0,@P1,@P2,@P3,'Error','N',GETDATE(),@P4)", conn);
					log.Parameters.AddWithValue("@P0", iDownloadID);
					log.Parameters.AddWithValue("@P1", strSource);
					log.Parameters.AddWithValue("@P2", strSource == "DC" ? 100 : 200);
					log.Parameters.AddWithValue("@P3", db.Refusal ?? "");
					log.Parameters.AddWithValue("@P4", EvaluationDB.UPDATE_USER);
					log.ExecuteNonQuery();
				}
			}
			Logger.GetInstance().Log("File " + iDownloadID + " (" + strSource + "): " + iRet, "Evaluate", "EvaluationService");
			return iRet;
		}
	}
}
