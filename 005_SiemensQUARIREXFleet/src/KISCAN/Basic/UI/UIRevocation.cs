/*
 * Shows one module and its current software key, then takes a revocation key for it. The
 * constructor looks up the module row for the given index and fills the two read-only boxes. On OK
 * the typed key is normalised and must decode to a long enough value. It is then recorded through
 * the shared key utility, which must save without error before the form closes and the
 * confirmation dialog opens modally.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Revocation of a module's software key, opened from the software key page: shows the module
	/// and its key, takes the revocation key, stores it through the key page and hands it to
	/// UIConfimationKey, which generates and saves the confirmation key.
	/// </summary>
	public class UIRevocation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_lblModule;
		private System.Windows.Forms.TextBox m_txtModule;
		private System.Windows.Forms.Label m_lblSoftwareKey;
		private System.Windows.Forms.TextBox m_txtSoftwareKey;
		private System.Windows.Forms.Label m_lblRevocationKey;
		private System.Windows.Forms.TextBox m_txtRevocationKey;
		private System.Windows.Forms.Button m_cmdOk;
		private System.Windows.Forms.Button m_cmdCancel;
		/// <summary>
		/// Index passed in by the caller and reused for the lookup, for storing the key and for the
		/// confirmation dialog.
		/// </summary>
		private string m_strIndex;
		private UISoftwareKeyUtility m_objSoftwareKeyUtil;

		public UIRevocation(string index, UISoftwareKeyUtility inSoftwareKeyUtil)
		{
			Logger.GetInstance().Log("Enter Function", "UIRevocation", "UIRevocation.cs");
			m_strIndex = index;
			m_objSoftwareKeyUtil = inSoftwareKeyUtil;
			InitializeComponent();
			DataSet dsRevoke = new DataSet();
			int iRetVal = new DBUtilities().RevokeKey(m_strIndex, ref dsRevoke);
			// A successful lookup that returns no rows leaves both boxes empty and shows no
			// message.
			if (iRetVal == 0 && dsRevoke.Tables["KT_MODULE"].Rows.Count > 0)
			{
				DataRow row = dsRevoke.Tables["KT_MODULE"].Rows[0];
				// For example, id 12 with name X shows as "12 " followed by the localized text
				// stored under "Module.X".
				m_txtModule.Text = Convert.ToString(row["KF_MODULE_ID"]) + " " + ResourceHandler.GetValue("Module." + row["KF_MODULE_NAME"], Globals.GetInstance().Culture);
				m_txtSoftwareKey.Text = Convert.ToString(row["KF_SOFTWARE_KEY"]);
			}
			else if (iRetVal != 0)
			{
				Logger.GetInstance().Log("Error : " + iRetVal, "UIRevocation", "UIRevocation.cs");
				MessageBox.Show(ErrorHandler.GetErrorMessage(iRetVal, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void InitializeComponent()
		{
			this.m_lblModule = new System.Windows.Forms.Label();
			this.m_txtModule = new System.Windows.Forms.TextBox();
			this.m_lblSoftwareKey = new System.Windows.Forms.Label();
			this.m_txtSoftwareKey = new System.Windows.Forms.TextBox();
			this.m_lblRevocationKey = new System.Windows.Forms.Label();
			this.m_txtRevocationKey = new System.Windows.Forms.TextBox();
			this.m_cmdOk = new System.Windows.Forms.Button();
			this.m_cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.m_lblModule.Location = new System.Drawing.Point(16, 16);
			this.m_lblModule.Size = new System.Drawing.Size(120, 22);
			this.m_lblModule.Text = ResourceHandler.GetValue("UtilitySoftwareKey.ModuleID", Globals.GetInstance().Culture);
			this.m_txtModule.Location = new System.Drawing.Point(144, 16);
			this.m_txtModule.Size = new System.Drawing.Size(192, 22);
			this.m_txtModule.ReadOnly = true;
			this.m_lblSoftwareKey.Location = new System.Drawing.Point(16, 48);
			this.m_lblSoftwareKey.Size = new System.Drawing.Size(120, 22);
			this.m_lblSoftwareKey.Text = ResourceHandler.GetValue("ConfirmKeypopup.SoftwareKey", Globals.GetInstance().Culture);
			this.m_txtSoftwareKey.Location = new System.Drawing.Point(144, 48);
			this.m_txtSoftwareKey.Size = new System.Drawing.Size(192, 22);
			this.m_txtSoftwareKey.ReadOnly = true;
			this.m_lblRevocationKey.Location = new System.Drawing.Point(16, 80);
			this.m_lblRevocationKey.Size = new System.Drawing.Size(120, 22);
			this.m_lblRevocationKey.Text = ResourceHandler.GetValue("ConfirmKeypopup.RevokeKey", Globals.GetInstance().Culture);
			this.m_txtRevocationKey.Location = new System.Drawing.Point(144, 80);
			this.m_txtRevocationKey.Size = new System.Drawing.Size(192, 22);
			this.m_txtRevocationKey.Name = "m_txtRevocationKey";
			this.m_cmdOk.Location = new System.Drawing.Point(180, 120);
			this.m_cmdOk.Size = new System.Drawing.Size(75, 23);
			this.m_cmdOk.Name = "m_cmdOk";
			this.m_cmdOk.Text = ResourceHandler.GetValue("Permission.OK", Globals.GetInstance().Culture);
			this.m_cmdOk.Click += new System.EventHandler(this.m_cmdOk_Click);
			this.m_cmdCancel.Location = new System.Drawing.Point(261, 120);
			this.m_cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.m_cmdCancel.Name = "m_cmdCancel";
			this.m_cmdCancel.DialogResult = DialogResult.Cancel;
			this.m_cmdCancel.Text = ResourceHandler.GetValue("Login.Cancel", Globals.GetInstance().Culture);
			this.AcceptButton = this.m_cmdOk;
			this.CancelButton = this.m_cmdCancel;
			this.ClientSize = new System.Drawing.Size(352, 156);
			this.Controls.AddRange(new Control[] { m_lblModule, m_txtModule, m_lblSoftwareKey, m_txtSoftwareKey, m_lblRevocationKey, m_txtRevocationKey, m_cmdOk, m_cmdCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UIRevocation";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The revocation key is checked as the confirmation dialog reads it (Base32, compressed hex
		/// text of at least 28 characters); a key that does not read so is refused and nothing is
		/// stored. A key that does is stored with the module's row and handed to the dialog.
		/// </summary>
		private void m_cmdOk_Click(object sender, System.EventArgs e)
		{
			// Trimming and invariant upper-casing let " abc " and "ABC" decode the same way.
			string strRevocationKey = m_txtRevocationKey.Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
			// Empty input only moves focus back to the box and shows no message.
			if (strRevocationKey.Length == 0)
			{
				m_txtRevocationKey.Focus();
				return;
			}
			// Stays -1 when any decoding step throws, so the length check below refuses it like a
			// short key.
			int iLength = -1;
			try
			{
				iLength = EncryptionHandler.ConvertFromHex(EncryptionHandler.Decompress(Base32.FromBase32String(strRevocationKey))).Length;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message, "m_cmdOk_Click", "UIRevocation.cs");
			}
			// A decoded length of 27 is refused and 28 is accepted.
			if (iLength < 28)
			{
				MessageBox.Show(ResourceHandler.GetValue("ConfirmKeypopup.validate", Globals.GetInstance().Culture));
				m_txtRevocationKey.Focus();
				return;
			}
			m_objSoftwareKeyUtil.RevocationKey(m_strIndex, strRevocationKey);
			// On a non-zero save result the form stays open, though the key was already passed to
			// RevocationKey.
			if (m_objSoftwareKeyUtil.SaveKeyDetails() != 0)
				return;
			// The confirmation dialog is given this form and shown modally after Close.
			this.Close();
			UIConfimationKey objConfirmation = new UIConfimationKey(m_strIndex, this, strRevocationKey);
			objConfirmation.ShowDialog();
		}
	}
}
