/*
 * Handles the equipment part of the vehicle details screen: deleting the selected equipment row,
 * tracking the grid selection, switching the fuel consumption and status inputs while modifying,
 * and two checks against stored vehicle data. The delete handler branches on the row's equipment
 * type (DTCO, analogue tachograph, anything else) and runs that type's pre-checks through
 * m_VehDetailsBO. It then reads the returned code as 0 for success, -202 for a concurrency
 * conflict and anything else as failure. On a conflict, CheckVehicleExist reloads the shared
 * dsVehicleDetails for the selected site and tells whether only the equipment changed or the
 * vehicle itself is gone; in the second case the screen moves to another vehicle. The handlers
 * share state through form fields such as dsVehEquipment, dsVehicleDetails, m_iCurRec and
 * m_VehicleVO, and through the current operation held in the globals.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using CrystalDecisions.CrystalReports.Engine;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Vehicle Details screen
	/// </summary>
	public partial class UIVehicleDetails : System.Windows.Forms.Form
	{
        #region Funtions

        /// <summary>
        /// Event occurs when clicked on delete equipment button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        private void cmdDeleteEquipmentClick(object sender, System.EventArgs e)
        {
            // Every step of the delete runs inside this try, so an exception from a bad grid
            // index, a conversion or a business-layer call is logged and reported by the catch at
            // the end. Fields already changed before the exception, such as m_iCurRec or
            // blnTimeStampError, keep their new values.
            try
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Enter function on press of delete equipment button", "cmdDeleteEquipmentClick", "UIVehicleDetails.cs");
                // With an empty equipment table nothing is deleted and the VehicleDetails.NoDelete
                // message is shown instead; the check also guards the grid indexing on the next
                // line.
                if (dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows.Count > 0)
                {
                    // Column 4 of the current grid row carries the index of that row inside the
                    // KT_EQUIPMENT_MASTER table, so every later lookup finds the table row through
                    // this value and not through the grid's display position. A value that is not
                    // numeric throws and ends in the catch block.
                    int iDeleteEquipRow = Convert.ToInt32(dbgrdEquipment[dbgrdEquipment.CurrentRowIndex, 4]);

                    /* Ask user whether he wants to delete or not */
                    DialogResult DRes = System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DeleteQuestion", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    // Answering No leaves the data untouched and the handler ends without any
                    // further message.
                    if (DRes.Equals(DialogResult.Yes))
                    {
                        /* Delete Equipment*/

                        int iResult = -1;
                        // iSwt holds the archive-file check result; iVehRow is only used to clamp
                        // m_iCurRec after the vehicle list is reloaded.
                        int iVehRow, iSwt;

                        // The type is compared against the localized resource text for the current
                        // culture, so the DTCO branch is taken only when the row's EquipType text
                        // equals that text exactly.
                        if (dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[iDeleteEquipRow]["EquipType"].ToString() == Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Equipment.Digital Tachograph (DTCO)", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture))
                        {                           
                            // Only a status of 0 from CheckFileStatusDTCO lets the remaining DTCO
                            // checks run; any other value refuses the delete with
                            // VehicleDetails.FileInProcessDTCO further down.
                            if (m_VehDetailsBO.CheckFileStatusDTCO(dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[iDeleteEquipRow]["KF_DTCO_ID"].ToString()) == 0)
                            {
                                // The bounds check lets the last row skip the neighbour lookup.
                                // With 3 rows, deleting index 2 gives 2 < 2, which is false, so
                                // Rows[3] is never read; deleting index 0 looks at Rows[1].
                                if (iDeleteEquipRow < dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows.Count - 1)
                                {
                                    // When the row directly after the selected one has a
                                    // KF_EQUIP_TYPE_DESC equal to the DTCO text, the delete is
                                    // refused with VehicleDetails.DTCODelete. The return follows
                                    // before the archive check or any database change.
                                    if (dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[iDeleteEquipRow + 1]["KF_EQUIP_TYPE_DESC"].ToString() == Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Equipment.Digital Tachograph (DTCO)", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture))
                                    {
                                        System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DTCODelete", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        return;
                                    }

                                }

                                // The delete continues only when this archive check returns 0; any
                                // other value refuses it with VehicleDetails.ArchiveFileDTCO.
                                iSwt = m_VehDetailsBO.CheckAssociatedDTCOArchiveFile(dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[iDeleteEquipRow]["KF_DTCO_ID"].ToString());

                                if (iSwt == 0)
                                {
                                    // The DTCO is removed by its KF_DTCO_ID. The returned code
                                    // selects one of three outcomes below: 0 for success, -202 for
                                    // a concurrency conflict, and anything else for failure.
                                    iResult = m_VehDetailsBO.DeleteDTCO(dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[iDeleteEquipRow]["KF_DTCO_ID"].ToString());

                                    if (iResult == 0)
                                    {
                                        System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.EquipDeleteSuccess", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        // After a successful delete the input boxes are cleared
                                        // and the VO's equipment type is reset before the grid is
                                        // reloaded, so the screen no longer shows the removed
                                        // equipment.
                                        ClearTBEquipment();
                                        m_VehicleVO.EquipmentType = null;
                                        // The vehicle code is held as a string in the globals and
                                        // converted here; a non-numeric code throws and is handled
                                        // by the catch block.
                                        LoadEquipmentInfo(Convert.ToInt32(appWindow.Globals.VehicleCode));
                                    }
                                    // database returned concurrency error 
                                    else if (iResult == -202)
                                    {
                                        // CheckVehicleExist reloads dsVehicleDetails for the
                                        // selected site. True means the vehicle is still listed
                                        // and only its equipment changed, so the equipment grid is
                                        // refreshed and the user may try again.
                                        if (CheckVehicleExist() == true)
                                        {
                                            /* implement concurrency*/
                                            System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("EquipmentConcurrency.Delete", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            LoadEquipmentInfo(Convert.ToInt32(appWindow.Globals.VehicleCode));
                                            // blnTimeStampError records that a concurrency
                                            // conflict was met; both conflict paths set it.
                                            blnTimeStampError = true;
                                        }
                                        else
                                        {
                                            // The vehicle itself is no longer listed. The user is
                                            // told, the operation is switched to "DoubleClick" and
                                            // the buttons are reset for that mode before another
                                            // vehicle is shown.
                                            System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.delete", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            blnTimeStampError = true;
                                            Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation = "DoubleClick";
                                            SetButtons();

                                            // GetSelectedSiteCode returns "-1" when no site is
                                            // selected. The refresh is then skipped, and the
                                            // Reference lookup further down reads dsVehicleDetails
                                            // as CheckVehicleExist last loaded it.
                                            if (DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite) != "-1")
                                            {
                                                // A failed reload shows error -152 and is logged,
                                                // but execution continues with whatever
                                                // dsVehicleDetails now holds.
                                                if (m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails) != 0)
                                                {
                                                    System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ErrorHandler.GetErrorMessage(-152, Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Could not get Vehicle List", "CmdDeleteEquipmentClick", "UIVehilceDetails");
                                                }
                                                // The current record index is clamped to the
                                                // reloaded list. With 3 vehicles left and m_iCurRec
                                                // at 5 it becomes 2; with no vehicles left, Count -
                                                // 1 makes it -1.
                                                if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                                {
                                                    iVehRow = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                                    m_iCurRec = iVehRow;
                                                }
                                                // An index below zero means the site's list is
                                                // empty. The screen is cleared and the vehicle list
                                                // screen is built on the shared panels, and the
                                                // return stops the Reference lookup from reading row
                                                // -1.
                                                if (m_iCurRec < 0)
                                                {
                                                    /* Mean all the rows have been deleted */
                                                    ClearAll();
                                                    UIVehicleList VehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                    return;
                                                }
                                                /* Refresh the VehicleDetails screen */
                                                Show(ref dsVehicleDetails, m_iCurRec);
                                            }
                                            /* change the selcted vehicle*/
                                            appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                            // The globals and the VO both take the Reference of
                                            // the row now current, so later loads work on the
                                            // vehicle being displayed; the handler then returns
                                            // without a further message.
                                            m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                            return;
                                        }

                                    }
                                    //failed to delete the record
                                    else
                                    {
                                        // Any code other than 0 or -202 counts as a failed delete;
                                        // the grid is not reloaded and still shows the row.
                                        System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.EquipDeleteFail", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    }
                                }
                                else
                                {
                                    // Nothing has been deleted on this path; only the message is
                                    // shown.
                                    System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.ArchiveFileDTCO", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                }
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.FileInProcessDTCO", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);                                
                            }
                            
                        }
                        else if (dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[iDeleteEquipRow]["EquipType"].ToString() == Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Equipment.Analogue Tachograph", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture))
                        {
                            // An analogue tachograph is deleted only when CheckDTCOExist returns 0
                            // for the vehicle; any other value shows VehicleDetails.TCOExpired and
                            // deletes nothing.
                            if (m_VehDetailsBO.CheckDTCOExist(Convert.ToInt32(appWindow.Globals.VehicleCode)) == 0)
                            {
                                // Type 1 selects the analogue tachograph delete for the whole
                                // vehicle. The third argument is the four-letter literal text
                                // "null", not a null reference.
                                iResult = m_VehDetailsBO.DeleteEquipmentDetails(Convert.ToInt32(appWindow.Globals.VehicleCode), 1,"null");

                                if (iResult == 0)
                                {
                                    System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.EquipDeleteSuccess", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    ClearTBEquipment();

                                    // Besides the VO, the cached analogue settings are reset so
                                    // the form fields no longer hold the deleted tachograph's
                                    // values. m_strUsedTCOChart is set to null while the other
                                    // strings become empty.
                                    m_VehicleVO.EquipmentType = null;
                                    m_strEquipType = "";
                                    m_strTCOType = "";
                                    m_strUsedTCOChart = null;
                                    m_strMeasRange = "";
                                    m_strEquipComments = "";

                                    LoadEquipmentInfo(Convert.ToInt32(appWindow.Globals.VehicleCode));
                                }
                                // database returned concurrency error 
                                else if (iResult == -202)
                                {
                                    // Same conflict handling as in the DTCO branch. A listed
                                    // vehicle only gets its equipment grid refreshed; a missing
                                    // one moves the screen to another vehicle.
                                    if (CheckVehicleExist() == true)
                                    {
                                        /* implement concurrency*/
                                        System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("EquipmentConcurrency.Delete", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        LoadEquipmentInfo(Convert.ToInt32(appWindow.Globals.VehicleCode));
                                        blnTimeStampError = true;
                                    }
                                    else
                                    {
                                        System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.delete", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        blnTimeStampError = true;
                                        Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation = "DoubleClick";
                                        SetButtons();

                                        // The steps are the same as in the DTCO branch: skip the
                                        // refresh when no site is selected, reload the list, clamp
                                        // m_iCurRec and leave for the vehicle list when it is
                                        // empty.
                                        if (DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite) != "-1")
                                        {
                                            if (m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails) != 0)
                                            {
                                                System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ErrorHandler.GetErrorMessage(-152, Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Could not get Vehicle List", "CmdDeleteEquipmentClick", "UIVehilceDetails");
                                            }
                                            if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                            {
                                                iVehRow = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                                m_iCurRec = iVehRow;
                                            }
                                            // Returning here keeps the Reference lookup from using
                                            // an index of -1.
                                            if (m_iCurRec < 0)
                                            {
                                                /* Mean all the rows have been deleted */
                                                ClearAll();
                                                UIVehicleList VehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                                return;
                                            }
                                            /* Refresh the VehicleDetails screen */
                                            Show(ref dsVehicleDetails, m_iCurRec);
                                        }
                                        /* change the selcted vehicle*/
                                        appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                        // The VO follows the globals onto the vehicle now
                                        // displayed.
                                        m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                        return;
                                    }

                                }
                                //failed to delete the record
                                else
                                {
                                    // The grid keeps showing the row because it is not reloaded on
                                    // failure.
                                    System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.EquipDeleteFail", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                }
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.TCOExpired", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            // For every other equipment type, the row's KF_EQUIP_TYPE_DESC text
                            // tells the business layer which equipment to remove, and type 2
                            // selects this kind of delete.
                            string CardString = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[iDeleteEquipRow]["KF_EQUIP_TYPE_DESC"].ToString();

                            // The result is read the same way as in the other branches: 0 for
                            // success, -202 for a conflict, and anything else for failure.
                            iResult = m_VehDetailsBO.DeleteEquipmentDetails(Convert.ToInt32(appWindow.Globals.VehicleCode), 2, CardString);

                            if (iResult == 0)
                            {
                                System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.EquipDeleteSuccess", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // Only the comment and equipment type caches are reset here. The
                                // analogue branch also clears the tachograph type, chart and
                                // measuring range fields.
                                m_VehicleVO.EquipmentType = null;
                                ClearTBEquipment();
                                m_VehicleVO.EquipmentType = null;
                                m_strEquipComments = "";
                                m_strEquipType = "";

                                LoadEquipmentInfo(Convert.ToInt32(appWindow.Globals.VehicleCode));
                            }
                            // database returned concurrency error 
                            else if (iResult == -202)
                            {
                                // Same conflict handling as in the other two branches, with the
                                // same effects on m_iCurRec, the globals and the current
                                // operation.
                                if (CheckVehicleExist() == true)
                                {
                                    /* implement concurrency*/
                                    System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("EquipmentConcurrency.Delete", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    LoadEquipmentInfo(Convert.ToInt32(appWindow.Globals.VehicleCode));
                                    blnTimeStampError = true;
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Conncurrency.delete", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    blnTimeStampError = true;
                                    Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CurrentOperation = "DoubleClick";
                                    SetButtons();

                                    if (DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite) != "-1")
                                    {
                                        if (m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails) != 0)
                                        {
                                            System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ErrorHandler.GetErrorMessage(-152, Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Could not get Vehicle List", "CmdDeleteEquipmentClick", "UIVehilceDetails");
                                        }
                                        if (m_iCurRec > dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1)
                                        {
                                            iVehRow = dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count - 1;
                                            m_iCurRec = iVehRow;
                                        }
                                        // An empty reloaded list again leads to clearing the
                                        // screen and building the vehicle list screen.
                                        if (m_iCurRec < 0)
                                        {
                                            /* Mean all the rows have been deleted */
                                            ClearAll();
                                            UIVehicleList VehList = new UIVehicleList(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                                            return;
                                        }
                                        /* Refresh the VehicleDetails screen */
                                        Show(ref dsVehicleDetails, m_iCurRec);
                                    }
                                    /* change the selcted vehicle*/
                                    appWindow.Globals.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                    // Both stores move to the newly current vehicle before
                                    // returning.
                                    m_VehicleVO.VehicleCode = dsVehicleDetails.Tables["KT_VEHICLE"].Rows[m_iCurRec]["Reference"].ToString();
                                    return;
                                }
                                
                            }
                            //failed to delete the record
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.EquipDeleteFail", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.NoDelete", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            catch (System.Exception er)
            {
                // The exception text goes only to the log; the user sees the generic
                // VehicleDetails.DeleteEquipmentError message.
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + er.Message, "cmdDeleteEquipmentClick", "UIVehicleDetails.cs");
                System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.DeleteEquipmentError", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);						
            }
        }
             
        /// <summary>
        /// Enable the controls in Equipment groupbox
        /// </summary>
        private void EnableEquipment()
        {
            
            // Turns on the general equipment inputs: comments, tachograph type, chart, measuring
            // range, the option buttons and the speed and RPM profile checks.
            txtEquipmentComments.Enabled = true;
            chk2DriverTco.Enabled = true;
            cboTachographType.Enabled = true;
            cboUsedTcoChart.Enabled = true;
            cboMeasuringRange.Enabled = true;
            opt2Litres.Enabled = true;
            optNone.Enabled = true;
            opt5Liters.Enabled = true;
            chkSpdProfile.Enabled = true;
            chkRPMProfile.Enabled = true;
            /* Enable controls in Fuel Consumption section*/
            optStatusOneOff.Enabled = true;
            // The first fuel consumption controls are enabled here and then disabled again below
            // in the same call.
            optStatusOne.Enabled = true;
            optFuelConsOne.Enabled = true;
            cboFuelConsOne.Enabled = true;
            txtStatusOne.Enabled = true;
            /* To avoid the user using "Modify" button ,as per the requirement */
            optStatusOneOff.Enabled = false;
            optStatusOne.Enabled = false;
            optFuelConsOne.Enabled = false;
            cboFuelConsOne.Enabled = false;
            txtStatusOne.Enabled = false;
        }

        /// <summary>
        /// Event occurs when clicking on a row in datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dbgrdEquipment_Click(object sender, System.EventArgs e)
        {
            // Any failure while reading the selection is logged and shown as
            // VehicleDetails.CommonError; the stored selection then keeps its previous values.
            try
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("An item in the Equipment grid clicked", "dbgrdEquipment_Click", "UIVehicleDetails");
                // Without a bound data source, or with an empty table, the click changes nothing.
                if (dbgrdEquipment.DataSource != null)
                {
                    if (dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows.Count != 0)
                    {
                        // As in the delete handler, column 4 gives the table row index. The index
                        // and that row's KF_START_DATE are kept in m_iSelIndex and m_strStartDate
                        // for other code in the form.
                        m_iSelIndex = Convert.ToInt32(dbgrdEquipment[dbgrdEquipment.CurrentRowIndex, 4]);
                        m_strStartDate = dsVehEquipment.Tables["KT_EQUIPMENT_MASTER"].Rows[m_iSelIndex]["KF_START_DATE"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message, "dbgrdEquipment_Click", "UIVehicleDetails");
                System.Windows.Forms.MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("VehicleDetails.CommonError", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Event on changing the checked value of Fuel Consumption 1st radio button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optFuelConsOne_CheckedChanged(object sender, System.EventArgs e)
        {
            // The combo is only toggled while the current operation is "Modify"; in other modes
            // only the exclusion check at the end runs.
            if (optFuelConsOne.Checked == false && appWindow.Globals.CurrentOperation == "Modify")
            {
                cboFuelConsOne.Enabled = false;
            }
            else if (optFuelConsOne.Checked == true && appWindow.Globals.CurrentOperation == "Modify")
            {
                // Choosing fuel consumption disables and empties the first status text, so only
                // one of the two inputs holds a value.
                cboFuelConsOne.Enabled = true;
                txtStatusOne.Enabled = false;
                txtStatusOne.Text = "";
            }
            // The two fuel consumption options are kept exclusive in code: checking the first
            // while the second is checked unchecks the second and selects its Off status. When the
            // matching CheckedChanged handlers are attached, in Modify mode this disables
            // cboFuelConsTwo and disables and clears txtStatusTwo.
            if (optFuelConsOne.Checked == true && optFuelConsTwo.Checked == true)
            {
                optFuelConsTwo.Checked = false;
                optStatusTwoOff.Checked = true;
            }
        }

        /// <summary>
        /// Event on changing the checked value of Fuel Consumption 2nd radio button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optFuelConsTwo_CheckedChanged(object sender, System.EventArgs e)
        {
            if (optFuelConsTwo.Checked == false && appWindow.Globals.CurrentOperation == "Modify")
            {
                // Unchecking only disables the combo; the status text keeps its current state.
                cboFuelConsTwo.Enabled = false;
            }
            else if (optFuelConsTwo.Checked == true && appWindow.Globals.CurrentOperation == "Modify")
            {
                // The mirror of the first option: the combo becomes editable and the second status
                // text is disabled and emptied.
                cboFuelConsTwo.Enabled = true;
                txtStatusTwo.Enabled = false;
                txtStatusTwo.Text = "";
            }
            // Checking the second option while the first is checked unchecks the first and selects
            // optStatusOneOff, which in Modify mode disables cboFuelConsOne and clears
            // txtStatusOne.
            if (optFuelConsTwo.Checked == true && optFuelConsOne.Checked == true)
            {
                optFuelConsOne.Checked = false;
                optStatusOneOff.Checked = true;
            }
        }

        /// <summary>
        /// Event on changing the checked value -> Enable/Disable the status of status box 1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optStatusOneOff_CheckedChanged(object sender, System.EventArgs e)
        {
            // With status Off, both the combo and the status text are disabled and the text is
            // cleared, so no value is left behind.
            if (optStatusOneOff.Checked == true && appWindow.Globals.CurrentOperation == "Modify")
            {
                cboFuelConsOne.Enabled = false;
                txtStatusOne.Enabled = false;
                txtStatusOne.Text = "";
            }
        }
        /// <summary>
        /// Event on changing the checked value -> Enable/Disable the status of status box 1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optStatusOne_CheckedChanged(object sender, System.EventArgs e)
        {
            // With the status chosen, the text box becomes editable and the combo is disabled.
            // Each of these handlers leaves at most one of the pair enabled.
            if (optStatusOne.Checked == true && appWindow.Globals.CurrentOperation == "Modify")
            {
                cboFuelConsOne.Enabled = false;
                txtStatusOne.Enabled = true;
            }
        }
        /// <summary>
        /// Event on changing the checked value -> Enable/Disable the status of status box 2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optStatusTwoOff_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same as the first Off handler, applied to the second combo and status text.
            if (optStatusTwoOff.Checked == true && appWindow.Globals.CurrentOperation == "Modify")
            {
                cboFuelConsTwo.Enabled = false;
                txtStatusTwo.Enabled = false;
                txtStatusTwo.Text = "";
            }
        }
        /// <summary>
        /// Event on changing the checked value -> Enable/Disable the status of status box 2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optStatusTwo_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same as optStatusOne_CheckedChanged, applied to the second combo and status text.
            if (optStatusTwo.Checked == true && appWindow.Globals.CurrentOperation == "Modify")
            {
                cboFuelConsTwo.Enabled = false;
                txtStatusTwo.Enabled = true;
            }
        }

        /// <summary>
        /// Check whether the rec.vehicle is deleted/exists
        /// </summary>
        /// <returns></returns>
        private bool CheckVehicleExist()
        {
            // The flag starts false, so an empty vehicle list yields false.
            bool bVehicleExists = false;
            // This call replaces the form's shared dsVehicleDetails with a fresh list for the
            // selected site; the conflict paths in the delete handler then index that reloaded
            // table.
            int iResult = m_VehDetailsBO.GetVehicleList(DBGlobals.GetSelectedSiteCode(cboAssignedSite, dsSite), ref dsVehicleDetails);
            for (int iCtr = 0; iCtr < dsVehicleDetails.Tables["KT_VEHICLE"].Rows.Count; iCtr++)
            {
                // Both sides are trimmed, so a Reference of "  42 " matches a VehicleCode of "42".
                // The scan stops at the first match and returns true.
                if (dsVehicleDetails.Tables["KT_VEHICLE"].Rows[iCtr]["Reference"].ToString().Trim() != appWindow.Globals.VehicleCode.Trim())
                {
                    bVehicleExists = false;
                    continue;
                }
                else
                {
                    bVehicleExists = true;
                    break;
                }
            }
            return bVehicleExists;
        }

        /// <summary>
        /// Check the purchase and disposal dates
        /// </summary>
        /// <param name="strDate"></param>
        /// <returns></returns>
        private int CheckPurDisposalDate(ref string strDate)
        {
            DateTime dtRegDate;
            DateTime dtDispDate;
            // dsTemp is filled by CheckVehicleChart and read through its KT_CHART_DRIVER_VEHICLE
            // table.
            DataSet dsTemp = new DataSet();


            // In "Add" mode, or with an empty or null vehicle code, the check is skipped and 0 is
            // returned.
            if ((appWindow.Globals.CurrentOperation != "Add") && (appWindow.Globals.VehicleCode != "") && (appWindow.Globals.VehicleCode != null))
            {
                // Only the first row of KT_CHART_DRIVER_VEHICLE is used, so its start and finish
                // dates are the bounds compared against the typed dates.
                m_DBMaster.CheckVehicleChart(appWindow.Globals.VehicleCode, ref dsTemp);
                if (dsTemp.Tables["KT_CHART_DRIVER_VEHICLE"].Rows.Count > 0)
                {
                    // Both chart dates must be present; if either is DBNull the method returns 0.
                    if ((dsTemp.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_DT"] != DBNull.Value) && (dsTemp.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_DT"] != DBNull.Value))
                    {
                        dtRegDate = Convert.ToDateTime(dsTemp.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_DT"]);
                        dtDispDate = Convert.ToDateTime(dsTemp.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_DT"]);

                        // Purchase is checked before disposal, so when both dates are out of range
                        // the result is 1.
                        if ((txtPurchaseDate.Text != null) && (txtPurchaseDate.Text != ""))
                        {
                            // Convert.ToDateTime parses with the current culture and throws
                            // FormatException on unreadable text. There is no catch here, so the
                            // exception reaches the caller.
                            DateTime dtPurcDate = Convert.ToDateTime(txtPurchaseDate.Text.Trim());
                            // A purchase after the chart start returns 1 and hands back the chart
                            // start as a short date string. For example, a chart start on day 10
                            // and a purchase on day 15 give 1 with day 10 in strDate.
                            if (dtPurcDate > dtRegDate)
                            {
                                strDate = dtRegDate.ToShortDateString();
                                return 1;
                            }
                        }
                        if ((txtDisposalDate.Text != null) && (txtDisposalDate.Text != ""))
                        {
                            DateTime dtPurcDate = Convert.ToDateTime(txtDisposalDate.Text.Trim());
                            // A disposal before the chart finish returns 2 with the finish date.
                            // For example, a finish on day 20 and a disposal on day 18 give 2 with
                            // day 20 in strDate.
                            if (dtPurcDate < dtDispDate)
                            {
                                strDate = dtDispDate.ToShortDateString();
                                return 2;
                            }
                        }
                    }
                }
            }
            // 0 means either that no conflict was found or that the check did not apply; strDate
            // is then left as it was passed in.
            return 0;
        }

		#endregion
    }
}
