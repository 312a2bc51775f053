/*
================================================================================
Functional Description: This class file defines all the methods required for 
                        DataBase utilities treatment and its activities.
Global variables/Constants: NIL
================================================================================
 */

using System;
using System.Data.SqlClient;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBUtilities
	{

		/// <summary>
		/// Archives every chart whose finish date is on or before packTill into KT_CHART_HISTORY
		/// and then removes that chart's rows from the five working chart tables, all inside one
		/// transaction on the company database. One large grouped select gives one row per chart
		/// per activity start date, with split distance, split fuel, first and last activity times
		/// and the per-type duration totals already worked out in SQL. For each row, CompressDB
		/// reads the chart's fault list and an activity sequence to derive a time loss, builds the
		/// history insert, and then runs the deletes. It returns 0 on commit, -327 when nothing
		/// qualifies, a SQL error number, or -312. The other methods log a COMPRESSDB activity,
		/// read the oldest and newest chart finish dates, and load the time zone list.
		/// </summary>
		public int CompressDB(DateTime packTill)
		{
            Logger.GetInstance().Log("Enter Function", "CompressDB", "DBUtilities.cs");

			SqlTransaction myTrans = null;
			SqlDataReader objReader = null;
			try
			{
				// The connection comes from the shared DBConn instance and is not closed here, so
				// it stays open for the caller and for later calls.
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL",  "SQLFlag");

				SqlCommand cmd = conn.CreateCommand();
			
				// Every command below must carry this transaction. A SqlCommand run on a
				// connection with a pending local transaction throws if its Transaction property
				// is not set.
				myTrans = conn.BeginTransaction();

				cmd.Transaction = myTrans;
			
				// The split columns pick a value per chart and day. If the chart's highest split
				// flag is 0, NSPLIT is used. Otherwise FSPLIT is used when this row's activity
				// date is earlier than the chart's last activity date, and SSPLIT is used on that
				// last date. The fuel split treats a missing value as 0, but the distance split
				// can stay NULL.
				string strSelect = "SELECT "+
				"	c.KF_CHART_CODE, "+
				"	a.KF_DRV_CODE, "+
				"	a.KF_VEH_CODE, "+
				"	a.KF_EQUIP_TYPE_CODE, "+
				"	a.KF_CHART_ST_DT, "+
                "   KF_CHART_READ_DATE, "+
				"   ( (CASE  "+
				"	WHEN " +
				"	(SELECT " +
				"	MAX(b.kf_split_flag) " +
				" FROM kt_chart_activity b  WHERE c.KF_CHART_CODE = b.KF_CHART_CODE)= 0 THEN (SELECT DISTINCT a.KF_DST_NSPLIT FROM KT_CHART_CENTER a "+
				" WHERE a.KF_CHART_CODE = c.KF_CHART_CODE)  ELSE (CASE  WHEN  c.kf_act_st_dt < (SELECT MAX(b.kf_act_st_dt)  FROM kt_chart_activity b "+
				" WHERE c.KF_CHART_CODE = b.KF_CHART_CODE) THEN (SELECT DISTINCT a.KF_DST_FSPLIT FROM KT_CHART_CENTER a  WHERE a.KF_CHART_CODE ="+
				" c.KF_CHART_CODE) ELSE (SELECT DISTINCT a.KF_DST_SSPLIT FROM KT_CHART_CENTER a WHERE a.KF_CHART_CODE = c.KF_CHART_CODE) END) END))"+
                " AS KF_DST_SPLIT, "+    
				"((CASE  WHEN "+ 
				" (SELECT MAX(b.kf_split_flag) FROM kt_chart_activity b WHERE c.KF_CHART_CODE = b.KF_CHART_CODE) = 0 " +
				" THEN (SELECT DISTINCT isnull(a.KF_FUEL_NSPLIT,0) FROM KT_CHART_CENTER a "+
				" WHERE a.KF_CHART_CODE = c.KF_CHART_CODE) ELSE (CASE WHEN c.kf_act_st_dt < "+
				" (SELECT MAX(b.kf_act_st_dt)  FROM  kt_chart_activity b  "+
				" WHERE c.KF_CHART_CODE = b.KF_CHART_CODE) THEN (SELECT DISTINCT isnull(a.KF_FUEL_FSPLIT,0) FROM KT_CHART_CENTER a "+
				" WHERE a.KF_CHART_CODE = c.KF_CHART_CODE) ELSE (SELECT DISTINCT isnull(a.KF_FUEL_SSPLIT,0)  FROM KT_CHART_CENTER a "+
				" WHERE a.KF_CHART_CODE = c.KF_CHART_CODE) END) END))"+
                " AS KF_FUEL_SPLIT," +
				"(SELECT "+
				" MAX(a1.kf_act_st_tm + a1.kf_act_dur)"+
				" FROM "+
				" kt_chart_activity a1 "+
				" WHERE "+
				" a1.kf_chart_code = c.kf_chart_code "+
				" AND c.KF_ACT_ST_DT = a1.KF_ACT_ST_DT "+
				" AND a1.KF_SPLIT_FLAG IN (0, 2)) "+
                " AS KF_Chart_FN_TM, " +
				"(SELECT MIN(a1.kf_act_st_tm) "+
				" FROM kt_chart_activity a1 "+
				" WHERE a1.kf_chart_code = c.kf_chart_code "+
				" AND c.KF_ACT_ST_DT = a1.KF_ACT_ST_DT) AS KF_Chart_St_tm, "+
                "	a.KF_CHART_FN_DT, "+
                "	a.KF_CHART_FN_TM As Expr1, "+
				"	a.KF_CHART_DAT_SC, "+
				"	a.KF_CHART_MDF, "+
				"	a.KF_CHART_MDF_DT, "+
				"	a.KF_CHART_MDF_TM, "+
				"	a.KF_CHART_OFS, "+
				"	a.KF_CHART_OFS_PD, "+
				"	b.KF_ST_LOC, "+
				"	b.KF_FN_LOC, "+
				"	b.KF_ST_ODO, "+
				"	b.KF_FN_ODO, "+
				"	b.KF_DRV_DST, "+
				"	b.KF_FL_USD, "+
                "	b.KF_DBL_USR," +
                "	b.KF_JNY_TYPE, "+
                "	b.KF_SVC_TYPE, "+ 
                "	c.KF_ACT_ST_DT, "+
				"	(SELECT isnull(SUM(c1.KF_ACT_DUR),0) FROM "+
				"	KT_CHART_ACTIVITY c1 "+
				"	WHERE "+
				" 	c.KF_CHART_CODE = c1.KF_CHART_CODE "+
				"	AND KF_ACT_TYPE = 1 "+
				"	AND c.KF_ACT_ST_DT = c1.KF_ACT_ST_DT "+
				" 	AND c1.KF_SPLIT_FLAG IN (0,2)) AS TOTDRIVING, "+
				" (SELECT isnull(SUM(c1.KF_ACT_DUR),0) "+
				" FROM KT_CHART_ACTIVITY c1  "+
				" WHERE  "+
				" c.KF_CHART_CODE = c1.KF_CHART_CODE "+
				" AND KF_ACT_TYPE = 4 "+
				" AND c.KF_ACT_ST_DT = c1.KF_ACT_ST_DT "+
				" AND c1.KF_SPLIT_FLAG IN (0,2)) AS TOTRESTING,"+
				" (SELECT isnull(SUM(c1.KF_ACT_DUR),0)"+
				" FROM  KT_CHART_ACTIVITY c1 "+ 
				" WHERE c.KF_CHART_CODE = c1.KF_CHART_CODE "+
				" AND KF_ACT_TYPE = 2"+
				" AND c.KF_ACT_ST_DT = c1.KF_ACT_ST_DT"+
				" AND c1.KF_SPLIT_FLAG IN (0,2)) AS TOTACTIVE,"+
				
				" (SELECT isnull(SUM(c1.KF_ACT_DUR),0)"+
				" FROM KT_CHART_ACTIVITY c1"+
				
				" WHERE "+
				" 	c.KF_CHART_CODE = c1.KF_CHART_CODE "+ 
				"	AND KF_ACT_TYPE = 3"+
				"	AND c.KF_ACT_ST_DT = c1.KF_ACT_ST_DT"+
				"	AND c1.KF_SPLIT_FLAG IN (0,2)) AS TOTPASSIVE "+
				"	FROM KT_CHART_DRIVER_VEHICLE a"+
				"	INNER JOIN KT_CHART_CENTER b ON a.KF_CHART_CODE = b.KF_CHART_CODE"+
				" INNER JOIN KT_CHART_ACTIVITY c ON b.KF_CHART_CODE = c.KF_CHART_CODE "+
                " WHERE (a.KF_CHART_FN_DT <= CONVERT(datetime, '" + packTill.ToString("dd/MM/yyyy") + "', 103)) AND (c.KF_SPLIT_FLAG IN (0, 2)) " +
                " GROUP BY c.KF_CHART_CODE, a.KF_DRV_CODE, a.KF_VEH_CODE, a.KF_EQUIP_TYPE_CODE, a.KF_CHART_ST_DT, a.KF_CHART_ST_TM, " +
                " a.KF_CHART_FN_DT, a.KF_CHART_FN_TM, a.KF_CHART_DAT_SC, a.KF_CHART_MDF, a.KF_CHART_MDF_DT, a.KF_CHART_MDF_TM, " +
                " a.KF_CHART_OFS, a.KF_CHART_OFS_PD, b.KF_ST_LOC, b.KF_FN_LOC, b.KF_ST_ODO, b.KF_FN_ODO, b.KF_DRV_DST, b.KF_FL_USD, " +
                " b.KF_DBL_USR, b.KF_JNY_TYPE, b.KF_SVC_TYPE, c.KF_ACT_ST_DT,b.KF_CHART_READ_DATE ";
				// Style 103 in the WHERE clause reads packTill as dd/MM/yyyy, matching the
				// ToString format, so the comparison does not depend on the server's date
				// settings.
				SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter(strSelect, conn);
				// The adapter's command has to join the open transaction just like cmd does, or
				// Fill throws.
				mySqlDataAdapter.SelectCommand.Transaction = myTrans; 
				DataSet dsMain = new DataSet();
                // A timeout of 0 lets the select run without a time limit, since the correlated
                // subqueries repeat for each grouped row.
                mySqlDataAdapter.SelectCommand.CommandTimeout = 0;
				mySqlDataAdapter.Fill(dsMain,"KT_CHART_DRIVER_VEHICLE" );
                Logger.GetInstance().Log("Select Query Complete - Dataset Filled", "CompressDB", "DBUtilities.cs");
				// These locals keep their values from one row to the next. Only the four odometer
				// and split strings are reset for each row, and the rest are overwritten on every
				// row that has columns.
				int KF_CHART_CODE = 0;	
				int KF_EQUIP_CODE = 0;
				int KF_VEH_CODE = 0;
				int KF_DRV_CODE = 0;
				int KF_DEV_TYPE_CODE = 0;
				DateTime KF_CHART_ST_DT=new DateTime();	
                DateTime KF_CHART_READ_DATE = new DateTime();	
                DateTime KF_ACT_ST_DT = new DateTime();	
				int KF_CHART_ST_TM=0;
				DateTime KF_CHART_FN_DT=new DateTime();
				int KF_CHART_FN_TM=0;
				bool KF_CHART_MDF=false;
				DateTime KF_CHART_MDF_DT=new DateTime();
				int KF_CHART_MDF_TM=0;
				bool KF_CHART_OFS=false;
				int KF_CHART_OFS_PD=0;
				string KF_ST_LOC=null;
				string KF_FN_LOC=null;
				// The text "null" is placed into the insert unquoted, so a database NULL in these
				// columns becomes SQL NULL in the history row.
				string KF_ST_ODO = "null";
                string KF_FN_ODO = "null";
				string KF_DRV_DST = "null";
				string KF_DST_SPLIT = "null";
				int KF_FL_USD = 0;
				 bool KF_DBL_USR = false;
				 int KF_JNY_TYPE = 0;
				 int KF_SVC_TYPE = 0;
				 
				int KF_TOT_RESTING = 0;
				int KF_TOT_ACTIVE = 0;
				int KF_TOT_DRIVING = 0;
				int KF_TOT_PASSIVE = 0;
				// Holds the fuel split as a number. It is set to 0 when the column is NULL, so the
				// insert always has a numeric value here.
				double FloatESplit = 0;
				// j counts the rows processed across all tables and drives the hard key check, and
				// kk walks the tables that Fill created.
				for (int j=0, kk = 0; kk < dsMain.Tables.Count; kk++)
				{
					if(dsMain.Tables[kk].Rows.Count>0)
					{
						for (int i = 0; i < dsMain.Tables[kk].Rows.Count; i++)
						{
							// Resetting these strings here stops a value from the previous row
							// from being written for a chart whose column is NULL.
							KF_ST_ODO = "null";
							KF_FN_ODO = "null";
							KF_DRV_DST = "null";
							KF_DST_SPLIT = "null";
							// j starts at 0, so the check runs on the 1st, 11th, 21st row and so
							// on.
							if (j % 10 == 0)
							{
								//check hard key to ensure no freezing happend
								UInt16 returnCode;
								UInt16 speed_address;
								UInt16 no_of_users = 0;
								string securityCode = "0";
								speed_address = Convert.ToUInt16(securityCode, 16);
								returnCode = Superpro.RNBOsproRead(Superpro.packet, speed_address, ref no_of_users);
								string noOfUsers = no_of_users.ToString();
							}
							j++;

							// A row with no columns is skipped entirely, so no history row is
							// written and nothing is deleted for it.
							if(dsMain.Tables[kk].Rows[i].ItemArray.Length>0)
							{
								KF_CHART_CODE=Convert.ToInt32(dsMain.Tables[kk].Rows[i]["KF_CHART_CODE"].ToString());
								KF_DRV_CODE=Convert.ToInt32(dsMain.Tables[kk].Rows[i]["KF_DRV_CODE"].ToString());
								// An empty or "0" vehicle code is stored as 0.
								if(dsMain.Tables[kk].Rows[i]["KF_VEH_CODE"].ToString() != "" && dsMain.Tables[kk].Rows[i]["KF_VEH_CODE"].ToString() != "0")
								KF_VEH_CODE=Convert.ToInt32(dsMain.Tables[kk].Rows[i]["KF_VEH_CODE"].ToString());
								else
								KF_VEH_CODE = 0;
								KF_EQUIP_CODE =Convert.ToInt32(dsMain.Tables[kk].Rows[i]["KF_EQUIP_TYPE_CODE"].ToString());								
								KF_CHART_ST_DT=Convert.ToDateTime(dsMain.Tables[kk].Rows[i]["KF_CHART_ST_DT"].ToString());
								// DataTable column lookup falls back to a case-insensitive match.
								// "KF_CHART_ST_TM" therefore reads the KF_Chart_St_tm alias, which
								// is the earliest activity start on this row's day. Likewise
								// "KF_CHART_FN_TM" reads KF_Chart_FN_TM, which is the latest start
								// plus duration, and not the chart's own finish time, which is
								// aliased Expr1.
								KF_CHART_ST_TM=Convert.ToInt32(dsMain.Tables[kk].Rows[i]["KF_CHART_ST_TM"].ToString());
								KF_CHART_FN_DT=Convert.ToDateTime(dsMain.Tables[kk].Rows[i]["KF_CHART_FN_DT"].ToString());
								KF_CHART_FN_TM=Convert.ToInt32(dsMain.Tables[kk].Rows[i]["KF_CHART_FN_TM"].ToString());

								// The source column KF_CHART_DAT_SC is stored into
								// KF_DEV_TYPE_CODE, and the equipment type code read above fills
								// the history column KF_DEV_TYPE_CODE in the insert.
								KF_DEV_TYPE_CODE=Convert.ToInt32(dsMain.Tables[kk].Rows[i]["KF_CHART_DAT_SC"].ToString());
								KF_CHART_MDF=Convert.ToBoolean(dsMain.Tables[kk].Rows[i]["KF_CHART_MDF"].ToString());
								KF_CHART_MDF_DT=Convert.ToDateTime(dsMain.Tables[kk].Rows[i]["KF_CHART_MDF_DT"].ToString());
								KF_CHART_MDF_TM =Convert.ToInt32(dsMain.Tables[kk].Rows[i]["KF_CHART_MDF_TM"].ToString());								
								KF_CHART_OFS=Convert.ToBoolean(dsMain.Tables[kk].Rows[i]["KF_CHART_OFS"].ToString());
								KF_CHART_OFS_PD=Convert.ToInt32(dsMain.Tables[kk].Rows[i]["KF_CHART_OFS_PD"].ToString());
								KF_ST_LOC=dsMain.Tables[kk].Rows[i]["KF_ST_LOC"].ToString();
								KF_FN_LOC=dsMain.Tables[kk].Rows[i]["KF_FN_LOC"].ToString();

								if(!(dsMain.Tables[kk].Rows[i]["KF_ST_ODO"] == DBNull.Value))
								{
									KF_ST_ODO = dsMain.Tables[kk].Rows[i]["KF_ST_ODO"].ToString();;
								}
								if(!(dsMain.Tables[kk].Rows[i]["KF_FN_ODO"] == DBNull.Value))
								{
									KF_FN_ODO = dsMain.Tables[kk].Rows[i]["KF_FN_ODO"].ToString();
								}
								if(!(dsMain.Tables[kk].Rows[i]["KF_DRV_DST"] == DBNull.Value))
								{
									KF_DRV_DST = dsMain.Tables[kk].Rows[i]["KF_DRV_DST"].ToString();
								}

								KF_FL_USD = Convert.ToInt32(dsMain.Tables[kk].Rows[i]["KF_FL_USD"].ToString());
								KF_DBL_USR = Convert.ToBoolean(dsMain.Tables[kk].Rows[i]["KF_DBL_USR"].ToString());
								KF_JNY_TYPE = Convert.ToInt32(dsMain.Tables[kk].Rows[i]["KF_JNY_TYPE"].ToString());
								KF_SVC_TYPE = Convert.ToInt32(dsMain.Tables[kk].Rows[i]["KF_SVC_TYPE"].ToString());
								
								// The SQL wraps each total in isnull(...,0), so these columns
								// arrive as numbers. The DBNull branches only matter if the query
								// changes.
								if(!(dsMain.Tables[kk].Rows[i]["TOTRESTING"] == DBNull.Value))
									KF_TOT_RESTING=Convert.ToInt32(dsMain.Tables[kk].Rows[i]["TOTRESTING"].ToString());
								else
									KF_TOT_RESTING = 0;

								if(!(dsMain.Tables[kk].Rows[i]["TOTPASSIVE"] == DBNull.Value))
									KF_TOT_PASSIVE=Convert.ToInt32(dsMain.Tables[kk].Rows[i]["TOTPASSIVE"].ToString());
								else
									KF_TOT_PASSIVE = 0;

								if(!(dsMain.Tables[kk].Rows[i]["TOTACTIVE"] == DBNull.Value))
									KF_TOT_ACTIVE=Convert.ToInt32(dsMain.Tables[kk].Rows[i]["TOTACTIVE"].ToString());
								else
									KF_TOT_ACTIVE = 0;

								if(!(dsMain.Tables[kk].Rows[i]["TOTDRIVING"] == DBNull.Value))
									KF_TOT_DRIVING=Convert.ToInt32(dsMain.Tables[kk].Rows[i]["TOTDRIVING"].ToString());
								else
									KF_TOT_DRIVING = 0;

								KF_ACT_ST_DT = Convert.ToDateTime(dsMain.Tables[kk].Rows[i]["KF_ACT_ST_DT"].ToString());
                                KF_CHART_READ_DATE = Convert.ToDateTime(dsMain.Tables[kk].Rows[i]["KF_CHART_READ_DATE"].ToString());

                                // KF_DST_SPLIT stays "null" when the chosen split is missing, and
                                // that choice decides which insert form is built below.
                                if (!(dsMain.Tables[kk].Rows[i]["KF_DST_SPLIT"] == DBNull.Value)) 
                                    KF_DST_SPLIT = dsMain.Tables[kk].Rows[i]["KF_DST_SPLIT"].ToString();
                                if (!(dsMain.Tables[kk].Rows[i]["KF_FUEL_SPLIT"] == DBNull.Value)) 
                                    FloatESplit = Convert.ToDouble(dsMain.Tables[kk].Rows[i]["KF_FUEL_SPLIT"].ToString());
                                else
                                    FloatESplit = 0;

								//select faults in a chart
								string strSelFault = "Select KF_FAULT_ID from KT_CHART_FAULTS "+
								"where KF_CHART_CODE = "+KF_CHART_CODE+";";
                                // This read joins the same transaction, so it sees the chart's
                                // faults as they stand before this row's deletes.
                                SqlDataAdapter mySqlDataAdapter1 = new SqlDataAdapter(strSelFault, conn);
								mySqlDataAdapter1.SelectCommand.Transaction = myTrans;
								DataSet dsFault = new DataSet(); 
								mySqlDataAdapter1.Fill(dsFault,"KT_CHART_FAULTS" );
								string strFaults = null;
								// The fault ids are joined with commas and no trailing comma, so
								// ids 5 and 9 give "5,9". With no faults strFaults stays null, and
								// string concatenation then writes '' into the history row.
								for (int l=0; l < dsFault.Tables[0].Rows.Count; l++)
								{
									if(dsFault.Tables[0].Rows[l].ItemArray.Length>0)
									{
										strFaults = strFaults+Convert.ToString(dsFault.Tables[0].Rows[l].ItemArray[0].ToString());
										if (!(l == dsFault.Tables[0].Rows.Count-1))
											strFaults = strFaults + ",";
									}
								}

								//to find out the time loss for overlapping between days
                                int timeloss = 0;
								// The sequence is ordered by date and then start time, so each row
								// is compared with the activity just before it.
								string strQuery = "select kf_chart_code, st_dt, st_tm, act_type from V_ACTIVITY_SEQUENCE  where kf_chart_code = "+KF_CHART_CODE+"order by st_dt, st_tm;";
								SqlCommand cmd1= conn.CreateCommand();

								cmd1.Transaction = myTrans; 
								cmd1.CommandText = strQuery; 
								// The reader is closed on both branches below before cmd runs the
								// insert on the same connection. It is also kept in objReader so
								// the catch blocks can close it after a failure.
								objReader = cmd1.ExecuteReader(); 
					            int fieldcount = objReader.FieldCount;
					            string[] column_data=new string[fieldcount];
					            // ptype starts at -1, so the first activity can never trigger the
					            // time loss calculation.
					            int ptype = -1; 
					            int pTime = -1; 
					            DateTime pDate= new DateTime();


					            if(!objReader.HasRows)
					            {
					                objReader.Close();
					            }
					            else
					            {
					                while(objReader.Read())
					                {

					                    // Columns are copied into column_data one at a time. The
					                    // calculation waits for the last column, the activity
					                    // type, so the start date and time of the current row are
					                    // already filled in.
					                    for(int i1 = 0; i1 < fieldcount; i1++)
					                    {

					                        column_data[i1] = objReader[i1].ToString();

					                        if(i1 == fieldcount -1)
					                        {

					                            // This only runs when the previous activity's type
					                            // was 0. timeloss is the previous start minus the
					                            // current start in whole seconds. For example,
					                            // starts of 3725 s and 3600 s differ by 2 min 5 s,
					                            // which gives 125. The last matching pair in
					                            // the sequence wins.
					                            if(ptype == 0)
					                            {
					                    
					                                TimeSpan pre_time =  new TimeSpan(0,0,pTime);
					                                TimeSpan time = new TimeSpan(0,0,Convert.ToInt32(column_data[2]));

					                                TimeSpan first_time = new TimeSpan(pre_time.Days,pre_time.Hours,pre_time.Minutes,pre_time.Seconds);
					                                TimeSpan recent_time = new TimeSpan(time.Days,time.Hours,time.Minutes,time.Seconds);

									                timeloss = (int)first_time.Subtract(recent_time).TotalSeconds;

					                            }

					                            // The current type, date and time become the
					                            // previous values for the next row read.
					                            ptype = Convert.ToInt32(objReader[i1].ToString());
					                            pDate = Convert.ToDateTime(column_data[1]);
					                            pTime = Convert.ToInt32(column_data[2]);
					                        }

					                    }
					                }
					                objReader.Close();
					            }
 
								string strUpdate = "";
                                // The two inserts differ only in the distance split. Here it is
                                // written as a bare NULL, while the other branch quotes the value
                                // and uses SQL Replace to turn a decimal comma into a dot, so
                                // "12,5" is stored as 12.5.
                                if (KF_DST_SPLIT == "null")
                                {
                                    // Dates go in as dd/MM/yyyy strings with style 103, and
                                    // booleans become 1 or 0 through Convert.ToInt32. Quotes
                                    // inside the start and finish locations are doubled so the
                                    // text literals stay intact.
                                    strUpdate = "Insert into KT_CHART_HISTORY " + 
                                    "(KF_CHART_CODE ,KF_DRV_CODE,KF_VEH_CODE,KF_ACT_ST_DT,KF_CHART_READ_DATE,KF_DST_SPLIT,KF_FUEL_SPLIT,KF_DEV_TYPE_CODE," +
                                    "KF_CHART_ST_DT,KF_CHART_ST_TM,KF_CHART_FN_DT,KF_CHART_FN_TM,KF_CHART_DAT_SC," +
                                    "KF_CHART_MDF,KF_CHART_MDF_DT,KF_CHART_MDF_TM," +
                                    "KF_CHART_OFS,KF_CHART_OFS_PD,KF_ST_LOC,KF_FN_LOC,KF_ST_ODO,KF_FN_ODO,KF_DRV_DST,KF_FL_USD," +
                                    "KF_DBL_USR,KF_JNY_TYPE,KF_SVC_TYPE,KF_TOT_RESTING,KF_TOT_PASSIVE,KF_TOT_ACTIVE,KF_TOT_DRIVING,KF_BACKUP_DT," +
                                    "KF_CHART_FAULTS,KF_TOT_BREAKS,KF_UPDATE_USER,KF_UPDATE_DATE)" +
                                    " values (" + KF_CHART_CODE + "," + KF_DRV_CODE + "," + KF_VEH_CODE + ", convert(datetime,'" +
                                    KF_ACT_ST_DT.ToString("dd/MM/yyyy") + "',103) , convert(datetime,'" + KF_CHART_READ_DATE.ToString("dd/MM/yyyy") + "',103) ," + 
                                    KF_DST_SPLIT + ",Replace('" + FloatESplit.ToString() + "', ',', '.')," + 
                                    KF_EQUIP_CODE + ",  convert(datetime,'" + KF_CHART_ST_DT.ToString("dd/MM/yyyy") + "',103)  ," + KF_CHART_ST_TM + 
                                    ",  convert(datetime,'" + KF_CHART_FN_DT.ToString("dd/MM/yyyy") + "',103)  ," + KF_CHART_FN_TM + "," + KF_DEV_TYPE_CODE + "," +
                                    Convert.ToInt32(KF_CHART_MDF)
                                    + ",  convert(datetime,'" + KF_CHART_MDF_DT.ToString("dd/MM/yyyy") + "',103)  ," + KF_CHART_MDF_TM + "," +
                                    Convert.ToInt32(KF_CHART_OFS) + "," + KF_CHART_OFS_PD + ",'" + KF_ST_LOC.Replace("'", "''") + "','" +
                                    KF_FN_LOC.Replace("'", "''") + "'," + KF_ST_ODO + "," + KF_FN_ODO + "," + KF_DRV_DST + "," + KF_FL_USD + "," +
                                    Convert.ToInt32(KF_DBL_USR) + "," + KF_JNY_TYPE + "," + KF_SVC_TYPE + ",";
                                }
                                else
                                {
                                    strUpdate = "Insert into KT_CHART_HISTORY " +
                                    "(KF_CHART_CODE ,KF_DRV_CODE,KF_VEH_CODE,KF_ACT_ST_DT,KF_CHART_READ_DATE,KF_DST_SPLIT,KF_FUEL_SPLIT,KF_DEV_TYPE_CODE," +
                                    "KF_CHART_ST_DT,KF_CHART_ST_TM,KF_CHART_FN_DT,KF_CHART_FN_TM,KF_CHART_DAT_SC," +
                                    "KF_CHART_MDF,KF_CHART_MDF_DT,KF_CHART_MDF_TM," +
                                    "KF_CHART_OFS,KF_CHART_OFS_PD,KF_ST_LOC,KF_FN_LOC,KF_ST_ODO,KF_FN_ODO,KF_DRV_DST,KF_FL_USD," +
                                    "KF_DBL_USR,KF_JNY_TYPE,KF_SVC_TYPE,KF_TOT_RESTING,KF_TOT_PASSIVE,KF_TOT_ACTIVE,KF_TOT_DRIVING,KF_BACKUP_DT," +
                                    "KF_CHART_FAULTS,KF_TOT_BREAKS,KF_UPDATE_USER,KF_UPDATE_DATE)" +
                                    " values (" + KF_CHART_CODE + "," + KF_DRV_CODE + "," + KF_VEH_CODE + ", convert(datetime,'" + 
                                    KF_ACT_ST_DT.ToString("dd/MM/yyyy") + "',103) , convert(datetime,'" + KF_CHART_READ_DATE.ToString("dd/MM/yyyy") + "',103) ," +
                                    "Replace('" + KF_DST_SPLIT + "', ',', '.') ,Replace('" + FloatESplit.ToString() + "', ',', '.')," + 
                                    KF_EQUIP_CODE + ",  convert(datetime,'" + KF_CHART_ST_DT.ToString("dd/MM/yyyy") + "',103)  ," + KF_CHART_ST_TM +
                                    ",  convert(datetime,'" + KF_CHART_FN_DT.ToString("dd/MM/yyyy") + "',103)  ," + KF_CHART_FN_TM + "," + KF_DEV_TYPE_CODE + "," +
                                    Convert.ToInt32(KF_CHART_MDF) + ",  convert(datetime,'" + KF_CHART_MDF_DT.ToString("dd/MM/yyyy") + "',103)  ," + KF_CHART_MDF_TM + "," +
                                    Convert.ToInt32(KF_CHART_OFS) + "," + KF_CHART_OFS_PD + ",'" + KF_ST_LOC.Replace("'", "''") + "','" +
                                    KF_FN_LOC.Replace("'", "''") + "'," + KF_ST_ODO + "," + KF_FN_ODO + "," + KF_DRV_DST + "," + KF_FL_USD + "," +
                                    Convert.ToInt32(KF_DBL_USR) + "," + KF_JNY_TYPE + "," + KF_SVC_TYPE + ",";
                                }

								// A total of 0 or an empty value is stored as NULL rather than 0.
								// For example, a day with no resting activity writes NULL to
								// KF_TOT_RESTING.
								if(dsMain.Tables[kk].Rows[i]["TOTRESTING"].ToString() != "" && dsMain.Tables[kk].Rows[i]["TOTRESTING"].ToString() != "0")
								{
									strUpdate = strUpdate + "'"+KF_TOT_RESTING+"',";
								}
								else
									strUpdate = strUpdate + "null,";

								if(dsMain.Tables[kk].Rows[i]["TOTPASSIVE"].ToString() != "" && dsMain.Tables[kk].Rows[i]["TOTPASSIVE"].ToString() != "0")
								{
									strUpdate = strUpdate + "'"+KF_TOT_PASSIVE+"',";
								}
								else
									strUpdate = strUpdate + "null,";

								if(dsMain.Tables[kk].Rows[i]["TOTACTIVE"].ToString() != "" && dsMain.Tables[kk].Rows[i]["TOTACTIVE"].ToString() != "0")
								{
									strUpdate = strUpdate + "'"+KF_TOT_ACTIVE+"',";
								}
								else
									strUpdate = strUpdate + "null,";

								if(dsMain.Tables[kk].Rows[i]["TOTDRIVING"].ToString() != "" && dsMain.Tables[kk].Rows[i]["TOTDRIVING"].ToString() != "0")
								{
									strUpdate = strUpdate + "'"+KF_TOT_DRIVING+"',";
								}
								else
									strUpdate = strUpdate + "null,";

								// The backup date and update date are both today's date without a
								// time. The time loss worked out above goes into KF_TOT_BREAKS,
								// and the user code has its quotes doubled.
								strUpdate = strUpdate + "convert(datetime,'" + DateTime.Now.ToString("dd/MM/yyyy") + "',103)  ,'"+
								strFaults+"',"+timeloss+",'"+Globals.UserCode.Replace("'","''")+"',  convert(datetime,'" + 
								DateTime.Now.ToString("dd/MM/yyyy") + "',103));";
								cmd.CommandText = strUpdate;

                                int exe = cmd.ExecuteNonQuery();

								//delete chart_breaks
								string strDelete = "Delete from KT_CHART_BREAKS where KF_CHART_CODE = '"+
								KF_CHART_CODE+"';";
								cmd.CommandText = strDelete;
								cmd.ExecuteNonQuery();


								strDelete = "";
								strDelete = "Delete from KT_CHART_ACTIVITY where KF_CHART_CODE = '"+
								KF_CHART_CODE+"';";
								cmd.CommandText = strDelete;
								cmd.ExecuteNonQuery();

								strDelete = "";
								strDelete = "Delete from KT_CHART_CENTER where KF_CHART_CODE = '"+
								KF_CHART_CODE+"';";
								cmd.CommandText = strDelete;
								cmd.ExecuteNonQuery();

								strDelete = "";
								strDelete = "Delete from KT_CHART_FAULTS where KF_CHART_CODE = '"+
								KF_CHART_CODE+"';";
								cmd.CommandText = strDelete;
								cmd.ExecuteNonQuery();

								strDelete = "";
								strDelete = "Delete from KT_CHART_DRIVER_VEHICLE where KF_CHART_CODE = '"+
								KF_CHART_CODE+"';";
								cmd.CommandText = strDelete;
								cmd.ExecuteNonQuery();
							}
							
						}
					}
					else
					{
						// An empty result rolls back the transaction, which has changed nothing
						// yet, and returns -327 without committing.
						if(myTrans!=null) 
							myTrans.Rollback();
						return -327;
					}
				}
				
				// The commit happens only after every row of every table has been inserted and
				// deleted, so the whole compression either lands or is undone.
				myTrans.Commit();

				return 0;
				
			}

			catch(SqlException oExp)
			{
                // On a SQL failure, everything inserted and deleted so far is rolled back and the
                // SQL Server error number is returned as the result code.
                Logger.GetInstance().Log("Error : " + oExp.Message, "CompressDB", "DBUtilities.cs");
				if(myTrans!=null)
					myTrans.Rollback ();
				if(objReader!=null)
					objReader.Close();
				return oExp.Number;
			}
			catch(Exception oExp)
			{
                // Any other failure, for example a conversion error on a row value, also rolls
                // back all work and returns -312.
                Logger.GetInstance().Log("Error : " + oExp.Message, "CompressDB", "DBUtilities.cs");
				if(myTrans!=null)
					myTrans.Rollback ();
				if(objReader!=null)
					objReader.Close();
				return -312;
			}
			finally
			{
			}
		}

        public int UpdateActivityLog()
		{
			try
			{
				// dbg is created, but nothing in this method reads it.
				DBGlobals dbg = new DBGlobals();

				int retVal = 0;
				// The entry goes to the admin database and not the company database that
				// CompressDB changes, so it is outside that transaction.
				SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				// The activity code COMPRESSDB and status 'S' are fixed, and the date is today
				// written as dd/MM/yyyy with style 103. Only the operator code is passed as a
				// parameter.
				string query = "Insert into KT_ACTIVITY_LOG (KF_ACTIVITY_CODE,KF_ACTIVITY_DATE,KF_ACTIVITY_STATUS,KF_OPER_CODE) "	
					+ "values ('COMPRESSDB',convert(datetime,'" + DateTime.Now.ToString("dd/MM/yyyy")  
					+ "',103),'S',@OperCode);";

				SqlCommand cmd = conn.CreateCommand();
				cmd.CommandText = query;
				cmd.Parameters.AddWithValue("@OperCode", Globals.OperCode);

				int exe = cmd.ExecuteNonQuery();
				// retVal is never changed, so success always returns 0, a SQL error returns its
				// number, and any other failure returns -312.
				return retVal;
			}
			catch(SqlException oExp)
			{
               Logger.GetInstance().Log("Error : " + oExp.Message,"UpdateActivityLog","DBUtilities.cs");
				return oExp.Number;
			}
			catch(Exception oExp)
			{
                 Logger.GetInstance().Log("Error : " + oExp.Message,"UpdateActivityLog","DBUtilities.cs");
				return -312;
			}
		}

        /// <summary>
        /// The reader is handed back through the ref argument and is left open. The caller has to
        /// read and close it, and the shared connection cannot run another command while it stays
        /// open.
        /// </summary>
        public int GetCompressionDetails(ref SqlDataReader dataReaderCompressionDetails)
		{
            Logger.GetInstance().Log("Enter Function", "GetCompressionDetails", "DBUtilities.cs");
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // ISNULL maps a missing finish date to the zero datetime, so one chart with no
                // finish date pulls the minimum down to that value. With no rows at all, both
                // aggregates come back NULL in a single row.
                string query = "Select max(ISNULL(KF_CHART_FN_DT,0)), min(ISNULL(KF_CHART_FN_DT,0))from KT_CHART_DRIVER_VEHICLE";

                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = query;

                // 0 means the reader was opened. It says nothing about whether any chart rows
                // exist.
                dataReaderCompressionDetails = cmd.ExecuteReader();
                return 0;
            }
            catch (SqlException oExp)
            {
                Logger.GetInstance().Log("Error : " + oExp.Message, "GetCompressionDetails", "DBUtilities.cs");
                return oExp.Number;
            }
            catch (Exception oExp)
            {
                Logger.GetInstance().Log("Error : " + oExp.Message, "getCompressionDetails", "DBUtilities.cs");
                // General failures return -313 here, while CompressDB and UpdateActivityLog use
                // -312 for the same case.
                return -313;
            }
        }

        /// <summary>
        /// The caller must pass an existing DataSet. Fill adds to it or merges into its
        /// KT_TIMEZONES table, and a null argument ends in the general catch with -310.
        /// </summary>
        public int GetTimeZone(ref DataSet m_dsTimeZone)
        {
            Logger.GetInstance().Log("Enter Function", "GetCompanyDetails", "DBUtilities.cs");

            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                // KF_TIMEZONE is selected twice, so the table has both KF_TIMEZONE and
                // TimeZone_Name columns with the same value, along with the offset.
                string query = "SELECT KF_TIMEZONE,KF_TIMEZONE as TimeZone_Name , KF_TIMEZONE_OFFSET FROM KT_TIMEZONES";

                SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter(query, conn);
                // The adapter opens and closes the connection itself only if it was closed, so the
                // shared connection keeps whatever state it had before.
                mySqlDataAdapter.Fill(m_dsTimeZone, "KT_TIMEZONES");

                return 0;
            }
            catch (SqlException oExp)
            {
                Logger.GetInstance().Log("Error : " + oExp.Message, "GetTimeZones", "DBUtilities.cs");

                // A SQL failure returns the SQL Server error number, and any other failure returns
                // -310.
                return oExp.Number;
            }
            catch (Exception oExp)
            {
                Logger.GetInstance().Log("Error : " + oExp.Message, "GetTimeZones", "DBUtilities.cs");

                return -310;
            }
        }
	}
}
