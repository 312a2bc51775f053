using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Data access for the vehicle groups (kt_configuration_group rows of kf_group_type 1) and
	/// their members (KT_VEHICLE_CONFIG_GROUP), called by BOGroup. The members of a group are
	/// numbered from 1 in order of registration number (KF_ROW_NO); the "from", "begin" and "end"
	/// numbers of the callers are such row numbers. Int methods return 0 or a count on success
	/// and -1 on error; DataSet methods return an empty DataSet on error. Errors are logged.
	/// </summary>
	public class DBGroup
	{
		private const string GROUP_VEHICLES =
			"select v.kf_veh_code, v.kf_veh_reg_no, row_number() over (order by v.kf_veh_reg_no, v.kf_veh_code) as KF_ROW_NO " +
			"from KT_VEHICLE_CONFIG_GROUP g inner join kt_vehicle v on v.kf_veh_code = g.kf_veh_code " +
			"where g.kf_group_id = @GroupID";

		private const string ALL_VEHICLES =
			"select v.kf_veh_code, row_number() over (order by v.kf_veh_reg_no, v.kf_veh_code) as KF_ROW_NO from kt_vehicle v";

		public DataSet DSGetGroup(int p_nGroupId, int p_nFromVehicleNum)
		{
			return DataSetGetGroup(p_nGroupId, p_nFromVehicleNum);
		}

		public DataSet DSGetMembersOfGroup(int p_nGroupId, int p_nFromVehicleNum)
		{
			DataSet dsMembers = new DataSet();
			Fill("DSGetMembersOfGroup", "select * from (" + GROUP_VEHICLES + ") m where m.KF_ROW_NO >= @FromNum order by m.KF_ROW_NO",
				dsMembers, "KT_VEHICLE_CONFIG_GROUP", new SqlParameter("@GroupID", p_nGroupId), new SqlParameter("@FromNum", p_nFromVehicleNum));
			return dsMembers;
		}

		/// <summary>
		/// Fills the first (lowest) registration number of the group.
		/// </summary>
		public int IGetFromRegistrationNumber(int p_nGroupId, ref DataSet p_objDataSet)
		{
			return Fill("IGetFromRegistrationNumber", "select kf_veh_reg_no from (" + GROUP_VEHICLES + ") m where m.KF_ROW_NO = 1",
				p_objDataSet, "KT_VEHICLE", new SqlParameter("@GroupID", p_nGroupId));
		}

		/// <summary>
		/// Fills the last (highest) registration number of the group.
		/// </summary>
		public int IGetToRegistrationNumber(int p_nGroupId, ref DataSet p_objDataSet)
		{
			return Fill("IGetToRegistrationNumber", "select top 1 kf_veh_reg_no from (" + GROUP_VEHICLES + ") m order by m.KF_ROW_NO desc",
				p_objDataSet, "KT_VEHICLE", new SqlParameter("@GroupID", p_nGroupId));
		}

		/// <summary>
		/// Number of vehicles from row number p_nVehicleNum on, all vehicles counted.
		/// </summary>
		public int IGetTotalVehiclesCount(int p_nVehicleNum)
		{
			return Count("IGetTotalVehiclesCount", "select count(*) from (" + ALL_VEHICLES + ") m where m.KF_ROW_NO >= @FromNum",
				new SqlParameter("@FromNum", p_nVehicleNum));
		}

		/// <summary>
		/// Number of vehicle memberships in the vehicle groups from group id p_nVehicleId on.
		/// </summary>
		public int IGetTotalVehiclesId(int p_nVehicleId)
		{
			return Count("IGetTotalVehiclesId", "select count(*) from KT_VEHICLE_CONFIG_GROUP g inner join kt_configuration_group c on c.kf_group_id = g.kf_group_id " +
				"where c.kf_group_type = 1 and g.kf_group_id >= @FromId", new SqlParameter("@FromId", p_nVehicleId));
		}

		/// <summary>
		/// The group row (table KT_CONFIGURATION_GROUP) and its vehicles from row number
		/// p_nFromVehicleNumber on (table KT_VEHICLE_CONFIG_GROUP).
		/// </summary>
		public DataSet DataSetGetGroup(int p_nGroupId, int p_nFromVehicleNumber)
		{
			DataSet dsGroup = DSGetGroupAttributes(p_nGroupId);
			Fill("DataSetGetGroup", "select * from (" + GROUP_VEHICLES + ") m where m.KF_ROW_NO >= @FromNum order by m.KF_ROW_NO",
				dsGroup, "KT_VEHICLE_CONFIG_GROUP", new SqlParameter("@GroupID", p_nGroupId), new SqlParameter("@FromNum", p_nFromVehicleNumber));
			return dsGroup;
		}

		/// <summary>
		/// Returns 1 if a vehicle group already has the code, else 0; -458 on error.
		/// </summary>
		public int IValidateGroupCode(string p_strGroupCode)
		{
			return new DBMaster().CheckDuplicateVehicleGrpCode(p_strGroupCode);
		}

		/// <summary>
		/// Inserts a vehicle group; out_nGroupIndex gets its id (0 on failure).
		/// </summary>
		public int IAddGroupInfo(BODataGroup p_objGroup, out int out_nGroupIndex)
		{
			out_nGroupIndex = 0;
			SqlTransaction objTrans = null;
			try
			{
				Logger.GetInstance().Log("Adding group " + p_objGroup.GroupCode, "IAddGroupInfo", "DBGroup");
				SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				objTrans = objConn.BeginTransaction();
				SqlCommand objCmd = new SqlCommand("insert into kt_configuration_group (kf_group_code, kf_group_type, kf_group_desc, kf_update_user, kf_update_date) " +
					"values (@GrpCode, 1, @Desc, @Usercode, @UpdateDate)", objConn, objTrans);
				objCmd.Parameters.AddWithValue("@GrpCode", p_objGroup.GroupCode);
				objCmd.Parameters.AddWithValue("@Desc", (object)p_objGroup.Description ?? DBNull.Value);
				objCmd.Parameters.AddWithValue("@Usercode", Globals.UserCode);
				objCmd.Parameters.AddWithValue("@UpdateDate", DateTime.Now);
				if (objCmd.ExecuteNonQuery() != 1)
				{
					objTrans.Rollback();
					return -1;
				}
				objCmd = new SqlCommand("Select max(kf_group_id) from kt_configuration_group where kf_Group_type=1", objConn, objTrans);
				out_nGroupIndex = Convert.ToInt32(objCmd.ExecuteScalar());
				objTrans.Commit();
				return 0;
			}
			catch (Exception ex)
			{
				if (objTrans != null) objTrans.Rollback();
				Logger.GetInstance().Log("Error : " + ex.Message, "IAddGroupInfo", "DBGroup");
				return -1;
			}
		}

		/// <summary>
		/// Updates code and description of the vehicle group; -1 if no such group.
		/// </summary>
		public int IEditGroupInfo(BODataGroup p_objGroup, int p_nGroupId)
		{
			try
			{
				Logger.GetInstance().Log("Editing group " + p_nGroupId, "IEditGroupInfo", "DBGroup");
				SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				SqlCommand objCmd = new SqlCommand("update kt_configuration_group set kf_group_code = @GrpCode, kf_group_desc = @Desc, kf_update_user = @Usercode, " +
					"kf_update_date = @UpdateDate where kf_group_id = @GroupID and kf_group_type = 1", objConn);
				objCmd.Parameters.AddWithValue("@GrpCode", p_objGroup.GroupCode);
				objCmd.Parameters.AddWithValue("@Desc", (object)p_objGroup.Description ?? DBNull.Value);
				objCmd.Parameters.AddWithValue("@Usercode", Globals.UserCode);
				objCmd.Parameters.AddWithValue("@UpdateDate", DateTime.Now);
				objCmd.Parameters.AddWithValue("@GroupID", p_nGroupId);
				return objCmd.ExecuteNonQuery() == 1 ? 0 : -1;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "IEditGroupInfo", "DBGroup");
				return -1;
			}
		}

		/// <summary>
		/// Deletes the vehicle group and its memberships in one transaction; -1 if no such group.
		/// </summary>
		public int IDeleteGroupInfo(int p_nGroupId)
		{
			SqlTransaction objTrans = null;
			try
			{
				Logger.GetInstance().Log("Deleting group " + p_nGroupId, "IDeleteGroupInfo", "DBGroup");
				SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				objTrans = objConn.BeginTransaction();
				SqlCommand objCmd = new SqlCommand("delete from KT_VEHICLE_CONFIG_GROUP where kf_group_id = @GroupID", objConn, objTrans);
				objCmd.Parameters.AddWithValue("@GroupID", p_nGroupId);
				objCmd.ExecuteNonQuery();
				objCmd = new SqlCommand("delete from kt_configuration_group where kf_group_id = @GroupID and kf_group_type = 1", objConn, objTrans);
				objCmd.Parameters.AddWithValue("@GroupID", p_nGroupId);
				if (objCmd.ExecuteNonQuery() != 1)
				{
					objTrans.Rollback();
					return -1;
				}
				objTrans.Commit();
				return 0;
			}
			catch (Exception ex)
			{
				if (objTrans != null) objTrans.Rollback();
				Logger.GetInstance().Log("Error : " + ex.Message, "IDeleteGroupInfo", "DBGroup");
				return -1;
			}
		}

		public DataSet DSGetGroupAttributes(int p_nGroupId)
		{
			DataSet dsGroup = new DataSet();
			Fill("DSGetGroupAttributes", "select kf_group_id, kf_group_code, kf_group_type, kf_group_desc, kf_update_user, kf_update_date " +
				"from kt_configuration_group where kf_group_id = @GroupID and kf_group_type = 1", dsGroup, "KT_CONFIGURATION_GROUP", new SqlParameter("@GroupID", p_nGroupId));
			return dsGroup;
		}

		/// <summary>
		/// The site history (kt_vehicle_history) of the group's vehicles from row number
		/// p_nFromVehicleNum on.
		/// </summary>
		public DataSet DSGetGroupInfoFromHistory(int p_nGroupId, int p_nFromVehicleNum)
		{
			DataSet dsHistory = new DataSet();
			Fill("DSGetGroupInfoFromHistory", "select m.KF_ROW_NO, m.kf_veh_reg_no, h.kf_veh_code, h.kf_site_code, h.kf_site_valid_from, h.kf_site_valid_to " +
				"from (" + GROUP_VEHICLES + ") m inner join kt_vehicle_history h on h.kf_veh_code = m.kf_veh_code " +
				"where m.KF_ROW_NO >= @FromNum order by m.KF_ROW_NO, h.kf_site_valid_from", dsHistory, "KT_VEHICLE_HISTORY",
				new SqlParameter("@GroupID", p_nGroupId), new SqlParameter("@FromNum", p_nFromVehicleNum));
			return dsHistory;
		}

		public int IGetTotalVehicleCount(int p_nGroupId)
		{
			return Count("IGetTotalVehicleCount", "select count(*) from KT_VEHICLE_CONFIG_GROUP where kf_group_id = @GroupID",
				new SqlParameter("@GroupID", p_nGroupId));
		}

		/// <summary>
		/// Registration numbers of the group's vehicles with row numbers from p_nBeginIndex to
		/// p_nEndIndex, and not below p_nFromVehicleNum.
		/// </summary>
		public int IGetRegistrationNumber(int p_nGroupId, int p_nBeginIndex, int p_nEndIndex, ref DataSet p_objDataSet, int p_nFromVehicleNum)
		{
			return Fill("IGetRegistrationNumber", "select m.KF_ROW_NO, m.kf_veh_reg_no from (" + GROUP_VEHICLES + ") m " +
				"where m.KF_ROW_NO between @BeginNum and @EndNum and m.KF_ROW_NO >= @FromNum order by m.KF_ROW_NO", p_objDataSet, "KT_VEHICLE",
				new SqlParameter("@GroupID", p_nGroupId), new SqlParameter("@BeginNum", p_nBeginIndex), new SqlParameter("@EndNum", p_nEndIndex), new SqlParameter("@FromNum", p_nFromVehicleNum));
		}

		/// <summary>
		/// The group's vehicles with row numbers from p_nFromId to p_nToId, at most p_nVehicleNumer
		/// of them.
		/// </summary>
		public DataSet DataSetGetVehiclesUnderGroupIndex(int p_nGroupId, int p_nFromId, int p_nToId, int p_nVehicleNumer)
		{
			DataSet dsVehicles = new DataSet();
			Fill("DataSetGetVehiclesUnderGroupIndex", "select * from (" + GROUP_VEHICLES + ") m where m.KF_ROW_NO between @FromNum and @ToNum " +
				"and m.KF_ROW_NO < @FromNum + @MaxCount order by m.KF_ROW_NO", dsVehicles, "KT_VEHICLE_CONFIG_GROUP",
				new SqlParameter("@GroupID", p_nGroupId), new SqlParameter("@FromNum", p_nFromId), new SqlParameter("@ToNum", p_nToId), new SqlParameter("@MaxCount", p_nVehicleNumer));
			return dsVehicles;
		}

		/// <summary>
		/// The group's vehicles whose row numbers are in p_ArrayValues.
		/// </summary>
		public DataSet DataSetGetVehiclesUnderGroupIndex(int p_nGroupId, ArrayList p_ArrayValues)
		{
			DataSet dsVehicles = new DataSet();
			if (p_ArrayValues.Count == 0) return dsVehicles;
			SqlParameter[] arrParams = new SqlParameter[p_ArrayValues.Count + 1];
			string strRows = "";
			arrParams[0] = new SqlParameter("@GroupID", p_nGroupId);
			for (int i = 0; i < p_ArrayValues.Count; i++)
			{
				strRows += (i > 0 ? "," : "") + "@RowNo" + i;
				arrParams[i + 1] = new SqlParameter("@RowNo" + i, Convert.ToInt32(p_ArrayValues[i]));
			}
			Fill("DataSetGetVehiclesUnderGroupIndex", "select * from (" + GROUP_VEHICLES + ") m where m.KF_ROW_NO in (" + strRows + ") order by m.KF_ROW_NO",
				dsVehicles, "KT_VEHICLE_CONFIG_GROUP", arrParams);
			return dsVehicles;
		}

		public int IGetTotalGroups()
		{
			return Count("IGetTotalGroups", "select count(*) from kt_configuration_group where kf_group_type = 1");
		}

		/// <summary>
		/// Number of vehicle groups from group id p_nFromId on.
		/// </summary>
		public int IGetTotalGroupsIndex(int p_nFromId)
		{
			return Count("IGetTotalGroupsIndex", "select count(*) from kt_configuration_group where kf_group_type = 1 and kf_group_id >= @FromId",
				new SqlParameter("@FromId", p_nFromId));
		}

		private int Fill(string strMethod, string strQuery, DataSet dsTarget, string strTable, params SqlParameter[] arrParams)
		{
			try
			{
				Logger.GetInstance().Log("Query = " + strQuery, strMethod, "DBGroup");
				SqlDataAdapter objAdapter = new SqlDataAdapter(strQuery, DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag"));
				objAdapter.SelectCommand.Parameters.AddRange(arrParams);
				objAdapter.Fill(dsTarget, strTable);
				return 0;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, strMethod, "DBGroup");
				return -1;
			}
		}

		private int Count(string strMethod, string strQuery, params SqlParameter[] arrParams)
		{
			try
			{
				Logger.GetInstance().Log("Query = " + strQuery, strMethod, "DBGroup");
				SqlCommand objCmd = new SqlCommand(strQuery, DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag"));
				objCmd.Parameters.AddRange(arrParams);
				return Convert.ToInt32(objCmd.ExecuteScalar());
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, strMethod, "DBGroup");
				return -1;
			}
		}
	}
}
