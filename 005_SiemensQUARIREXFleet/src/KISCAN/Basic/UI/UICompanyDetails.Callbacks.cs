/*
 * Handles what happens when the company details form is left or closed. ReceiveCallback works out
 * whether there are unsaved edits for the current Add or Modify operation, stores that in m_bDirty
 * and asks the user whether to save. ResultedCallback reports m_bResult. SetToolTip fills the
 * button tooltips from culture-specific resources.
 */
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using System.Resources;
using System.Windows.Forms;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// COmpany detiais add/modify/delete page
	/// </summary>
	public partial class UICompanyDetails : Form
	{
		private string m_strTimeZone = "";
		private string m_strTimeZone_text = "";
		private bool m_bDaylightChanges = false;
		
		private string m_strCurrentTimeZone = "";
		private string m_strCurrentTimeZone_GMT = "";
		
		private string m_strSiteCode = "";
		private string m_strSiteName = "";
		
		/// <summary>
		/// The check depends on the current operation: Add uses CheckForChanges and Modify uses
		/// CheckIfModifyDone. Only a result of 1 marks the form dirty. If the user answers Yes, the
		/// save button cmdSave is returned to the caller; in every other case the method returns
		/// null.
		/// </summary>
		public object ReceiveCallback(object objRetVal)
		{
			int result;
			if (m_appWindow.Globals.CurrentOperation == "Add")
			{
				result = CheckForChanges();
				if (result == 1)
				{
					m_bDirty = true;
				}
				else
				{
					m_bDirty = false;
				}
			}
			else
			{
				if (m_appWindow.Globals.CurrentOperation == "Modify")
				{
					result = CheckIfModifyDone();
					if (result == 1)
					{
						m_bDirty = true;
					}
					else
					{
						m_bDirty = false;
					}
				}
			}
			// For any operation other than Add or Modify, neither check runs, so m_bDirty keeps
			// whatever value it already had.
			if (m_bDirty)
			{
				if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					return cmdSave;
				}
				else
				{
					return null;
				}
			}
			else
				return null;
		}
		
		/// <summary>
		/// The argument is ignored, and m_bResult is returned boxed as an object.
		/// </summary>
		public object ResultedCallback(object objRetVal)
		{
			return m_bResult;
		}
		
		protected override void Dispose(bool disposing)
		{
			// The components container is released only on an explicit dispose (disposing is
			// true). The base form is disposed either way.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Private Methods
		/// <summary>
		/// Set the tool tips of the buttons with proper resources
		/// </summary>
		private void SetToolTip()
		{
			try
			{
				// Each tooltip text is looked up by resource key for the current culture. If one
				// lookup throws, the buttons after it in this sequence keep their previous
				// tooltips.
				Logger.GetInstance().Log("Setting the ToolTip", "SetToolTip", "UICompanyDetails");
				
				m_toolTipDrvGrpDetials.SetToolTip(cmdBack, ResourceHandler.GetValue("SiteDetails.cmdBackToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdFirstRecord, ResourceHandler.GetValue("SiteDetails.cmdFirstToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdPreviousRecord, ResourceHandler.GetValue("SiteDetails.cmdPreviousToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdNextRecord, ResourceHandler.GetValue("SiteDetails.cmdNextToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdLastRecord, ResourceHandler.GetValue("SiteDetails.cmdLastToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdAdd, ResourceHandler.GetValue("SiteDetails.cmdAddToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdDelete, ResourceHandler.GetValue("SiteDetails.cmdDeleteToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdModify, ResourceHandler.GetValue("SiteDetails.cmdModifyToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdSave, ResourceHandler.GetValue("SiteDetails.cmdSaveToolTip", Globals.GetInstance().Culture));
				m_toolTipDrvGrpDetials.SetToolTip(cmdClear, ResourceHandler.GetValue("SiteDetails.cmdClearToolTip", Globals.GetInstance().Culture));
				
			}
			catch (Exception ex)
			{
				// Any failure shows a generic error to the user, and the exception message is only
				// written to the log.
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : " + ex.Message, "SetToolTip", "UICompanyDetails");
			}
		}
		#endregion
	}
}
