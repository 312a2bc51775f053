/*
 * Business-layer front for group records that passes each call straight to DBGroup. Every method
 * builds a new DBGroup, hands its arguments over unchanged and returns whatever the data layer
 * returns. BOGroup keeps no state, so its methods can be called in any order. Only the three
 * writes (add, edit and delete) do more: after the data-layer call returns, each reports the
 * change to MasterChangeLog with the operator code from Globals.OperCode and the Vehicle subsystem
 * name.
 */
using System;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Collections;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
    /// <summary> 
    /// Description : This is N-Tier based BOGroup class ie., Business Object class for Managing the Group page related operations. 
    /// </summary> 
    /// 
    public class BOGroup
    {


        /// <summary>
        /// The group row and its vehicles from row number p_nFromVehicleNum on, as the data layer
        /// returns them.
        /// </summary>
        public DataSet DSGetGroup(int p_nGroupId, int p_nFromVehicleNum)
        {
            // A fresh DBGroup is made on every call, so BOGroup holds nothing between calls and
            // has no set-up order to follow.
            DBGroup dbCall = new DBGroup();

            return (dbCall.DSGetGroup(p_nGroupId, p_nFromVehicleNum));

        }



        /// <summary>
        /// The group's vehicles from row number p_nFromVehicleNum on, as the data layer returns
        /// them.
        /// </summary>
        public DataSet DSGetMembersOfGroup(int p_nGroupId, int p_nFromVehicleNum)
        {
            DBGroup dbCall = new DBGroup();

            return (dbCall.DSGetMembersOfGroup(p_nGroupId, p_nFromVehicleNum));
        }


        public int IGetFromRegistrationNumber(int p_nGroupId, ref DataSet p_objDataSet)
        {
            DBGroup dbCall = new DBGroup();
            // Because the DataSet is passed by ref, the data layer can replace the caller's
            // instance as well as fill it; the int comes back unchanged.
            return (dbCall.IGetFromRegistrationNumber(p_nGroupId, ref p_objDataSet));
        }


        public int IGetToRegistrationNumber(int p_nGroupId, ref DataSet p_objDataSet)
        {
            DBGroup dbCall = new DBGroup();
            return (dbCall.IGetToRegistrationNumber(p_nGroupId, ref p_objDataSet));
        }



        public int IGetTotalVehiclesCount(int p_nVehicleNum)
        {
            DBGroup dbCall = new DBGroup();
            return (dbCall.IGetTotalVehiclesCount(p_nVehicleNum));

        }


        public int IGetTotalVehiclesId(int p_nVehicleId)
        {
            DBGroup dbCall = new DBGroup();
            return (dbCall.IGetTotalVehiclesId(p_nVehicleId));

        }


        public DataSet DataSetGetGroup(int p_nGroupId, int p_nFromVehicleNumber)
        {
            DBGroup dbCall = new DBGroup();
            return (dbCall.DataSetGetGroup(p_nGroupId, p_nFromVehicleNumber));
        }




        public int IValidateGroupCode(string p_strGroupCode)
        {

            DBGroup dbCall = new DBGroup();
            // The int result of the group code check comes straight from DBGroup, which decides
            // what each value means.
            return (dbCall.IValidateGroupCode(p_strGroupCode));

        }

        public int IAddGroupInfo(BODataGroup p_objGroup, out int out_nGroupIndex)
        {
            DBGroup dbCall = new DBGroup();
            
            // The data layer sets out_nGroupIndex. The notification below does not look at
            // nReturnedResult, so it is skipped only when this call throws.
            int nReturnedResult = dbCall.IAddGroupInfo(p_objGroup, out out_nGroupIndex);
            // The last argument is the page-origin constant, parsed from its string form in
            // Constants on every call.
            MasterChangeLog.Getinstance().ObserverMessage(Globals.OperCode, DBSubsystem.Vehicle.ToString(), DataChangeStatus.USER_GROUP_ADD, int.Parse(Constants.CHANGE_FROMPAGE_VALUE));
            return nReturnedResult;
        }

        public int IEditGroupInfo(BODataGroup p_objGroup, int p_nGroupId)
        {
            DBGroup dbCall = new DBGroup();
            
            int nReturnedResult = dbCall.IEditGroupInfo(p_objGroup, p_nGroupId);
            // This is the same notification as for add, with the edit status, and it is sent
            // whatever the edit call returned.
            MasterChangeLog.Getinstance().ObserverMessage(Globals.OperCode, DBSubsystem.Vehicle.ToString(), DataChangeStatus.USER_GROUP_EDIT, int.Parse(Constants.CHANGE_FROMPAGE_VALUE));
            return nReturnedResult;
        }

        public int IDeleteGroupInfo(int p_nGroupId)
        {
            DBGroup dbCall = new DBGroup();
            
            int nReturnedResult = dbCall.IDeleteGroupInfo(p_nGroupId);
            // The delete notification is also sent without checking nReturnedResult.
            MasterChangeLog.Getinstance().ObserverMessage(Globals.OperCode, DBSubsystem.Vehicle.ToString(), DataChangeStatus.USER_GROUP_DELETE, int.Parse(Constants.CHANGE_FROMPAGE_VALUE));
            return nReturnedResult;
        }



        public DataSet DSGetGroupAttributes(int p_nGroupId)
        {
            DBGroup dbCall = new DBGroup();
            return (dbCall.DSGetGroupAttributes(p_nGroupId));
        }


        
        public DataSet DSGetGroupInfoFromHistory(int p_nGroupId, int p_nFromVehicleNum)
        {
            DBGroup dbCall = new DBGroup();
            // Takes the same arguments as DSGetGroup but is answered by DBGroup's history query.
            return (dbCall.DSGetGroupInfoFromHistory(p_nGroupId, p_nFromVehicleNum));
        }

        


        public int IGetTotalVehicleCount(int p_nGroupId)
        {
            DBGroup dbCall = new DBGroup();
            return (dbCall.IGetTotalVehicleCount(p_nGroupId));
        }

        public int IGetRegistrationNumber(int p_nGroupId, int p_nBeginIndex, int p_nEndIndex, ref DataSet p_objDataSet, int p_nFromVehicleNum)

        {
            DBGroup dbCall = new DBGroup();
            // The begin and end indices and the starting vehicle number pass through unchanged;
            // the DataSet is by ref, so the data layer may replace it.
            return (dbCall.IGetRegistrationNumber(p_nGroupId, p_nBeginIndex, p_nEndIndex, ref p_objDataSet, p_nFromVehicleNum));
        }


        public DataSet DataSetGetVehiclesUnderGroupIndex(int p_nGroupId, int p_nFromId, int p_nToId, int p_nVehicleNumer)
        {
            DBGroup dbCall = new DBGroup();
            // Range form of the vehicle query; DBGroup alone decides how the from and to ids and
            // the vehicle number are applied.
            return (dbCall.DataSetGetVehiclesUnderGroupIndex(p_nGroupId, p_nFromId, p_nToId, p_nVehicleNumer));
        }
        
        public DataSet DataSetGetVehiclesUnderGroupIndex(int p_nGroupId, ArrayList p_ArrayValues)
        {
            DBGroup dbCall = new DBGroup();
            // List form of the same query: the ArrayList is handed to DBGroup as it is.
            return (dbCall.DataSetGetVehiclesUnderGroupIndex(p_nGroupId, p_ArrayValues));
        }

        


        public int IGetTotalGroups()
        {
            DBGroup dbCall = new DBGroup();
            return (dbCall.IGetTotalGroups());
        }

        public int IGetTotalGroupsIndex(int p_nFromId)
        {
            DBGroup dbCall = new DBGroup();
            return (dbCall.IGetTotalGroupsIndex(p_nFromId));
        }

    }
}
