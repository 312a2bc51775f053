/*
 * Shows a modal dialog that asks whether an import or delete should cover archiving only,
 * archiving and evaluation, or evaluation only. The constructor stores the operation code, creates
 * the controls and calls InitializeComponent to build the form. It then styles each control with
 * the shared font and localized texts from Globals and ResourceHandler. On OK, the checked option
 * is written as a one-letter code into the shared Globals.ProcessSelected and the dialog result
 * becomes OK, so the caller reads the choice from that global afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Possible Import / Delete Process Inputs.
	/// </summary>
	public class UIImportDeleteProcessSelection : System.Windows.Forms.Form
	{
		#region [ Controls ]
		private System.Windows.Forms.GroupBox m_grpOptions;

		/// <summary>
		/// All three radio buttons are placed in m_grpOptions, so WinForms lets only one of them be
		/// checked at a time.
		/// </summary>
		private System.Windows.Forms.RadioButton m_rdbEvaluation;
		private System.Windows.Forms.RadioButton m_rdbArchEval;
		private System.Windows.Forms.RadioButton m_rdbArchive;

		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Button cmdCancel;
		#endregion [ Controls ]

		/// <summary>
		/// Used here only to read Globals.IconLocation for the OK and Cancel button images.
		/// </summary>
		private MainWindow			inAppWindow;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// "D" and "I" choose the delete or import captions; any other value leaves the group box
		/// and form captions unset.
		/// </summary>
		private string				m_strOperation ="";

		public UIImportDeleteProcessSelection(string m_inStrOperation)
		{
			// Must be stored before InitializeComponent runs, because that method reads it to pick
			// the form caption.
			m_strOperation = m_inStrOperation;

			//Initialize the Controls...
			this.m_grpOptions = new System.Windows.Forms.GroupBox();
			this.m_rdbArchive = new System.Windows.Forms.RadioButton();
			this.m_rdbArchEval = new System.Windows.Forms.RadioButton();
			this.m_rdbEvaluation = new System.Windows.Forms.RadioButton();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			inAppWindow = new MainWindow();

			// Called after the controls are created, because it adds them to the form's Controls
			// collection.
			InitializeComponent();

			// Every control's font comes from the "CountryIdentifier" entries of the Globals font
			// name and size tables; the size is converted to double and then to float.
			this.m_rdbArchive.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_rdbArchive.Location = new System.Drawing.Point(32, 15);
			this.m_rdbArchive.Name = "m_rdbArchive";
			this.m_rdbArchive.Size = new System.Drawing.Size(208, 24);
			this.m_rdbArchive.TabIndex = 1;
			this.m_rdbArchive.Text = ResourceHandler.GetValue("ImportWizardCommon.OnlyForArchiving",Globals.GetInstance().Culture);

			// This is the default choice, so pressing OK without changing anything stores "B".
			this.m_rdbArchEval.Checked = true;
			this.m_rdbArchEval.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_rdbArchEval.Location = new System.Drawing.Point(32, 50);
			this.m_rdbArchEval.Name = "m_rdbArchEval";
			this.m_rdbArchEval.Size = new System.Drawing.Size(208, 35);
			this.m_rdbArchEval.TabIndex = 2;
			this.m_rdbArchEval.TabStop = true;
			this.m_rdbArchEval.Text = ResourceHandler.GetValue("ImportWizardCommon.ForArchivingandEvaluation",Globals.GetInstance().Culture);

			this.m_rdbEvaluation.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_rdbEvaluation.Location = new System.Drawing.Point(32, 90);
			this.m_rdbEvaluation.Name = "m_rdbEvaluation";
			this.m_rdbEvaluation.Size = new System.Drawing.Size(208, 24);
			this.m_rdbEvaluation.TabIndex = 3;
			this.m_rdbEvaluation.Text = ResourceHandler.GetValue("ImportWizardCommon.OnlyForEvaluation",Globals.GetInstance().Culture);
	
			this.cmdOk.Location = new System.Drawing.Point(18, 155);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(80, 40);
			this.cmdOk.TabIndex = 4;
			this.cmdOk.Text = ResourceHandler.GetValue("ImportWizardCommon.OK",Globals.GetInstance().Culture);
			this.cmdOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// The path is plain concatenation, so IconLocation must end with a path separator;
			// Bitmap throws if the file cannot be loaded, and the dialog is then never built.
			this.cmdOk.Image = new Bitmap(inAppWindow.Globals.IconLocation+"ok.ico");
			this.cmdOk.ImageAlign = System.Drawing.ContentAlignment.TopCenter;

			this.cmdCancel.Location = new System.Drawing.Point(196, 155);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(80, 40);
			this.cmdCancel.TabIndex = 4;
			this.cmdCancel.Text = ResourceHandler.GetValue("Login.Cancel",Globals.GetInstance().Culture);
			this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			this.cmdCancel.Image = new Bitmap(inAppWindow.Globals.IconLocation+"cancel.ico");
			this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;

			this.m_grpOptions.Controls.Add(this.m_rdbArchive);
			this.m_grpOptions.Controls.Add(this.m_rdbArchEval);
			this.m_grpOptions.Controls.Add(this.m_rdbEvaluation);
			this.m_grpOptions.Location = new System.Drawing.Point(16, 16);
			this.m_grpOptions.Name = "m_grpOptions";
			this.m_grpOptions.Size = new System.Drawing.Size(260, 126);
			this.m_grpOptions.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	
			this.m_grpOptions.TabIndex = 0;
			this.m_grpOptions.TabStop = false;
			// The group box caption depends on the operation code, matching the form caption set
			// in InitializeComponent.
			if (m_strOperation == "D")
			{
				this.m_grpOptions.Text = ResourceHandler.GetValue("ImportWizardCommon.DeleteText",Globals.GetInstance().Culture);
			}
			else if (m_strOperation == "I")
			{
				this.m_grpOptions.Text = ResourceHandler.GetValue("ImportWizardCommon.ImportText",Globals.GetInstance().Culture);
			}
		}

		/// <summary>
		/// Disposes the components container when called with disposing true, then lets the base
		/// Form dispose its child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Maps m_rdbEvaluation to "E", m_rdbArchEval to "B" and m_rdbArchive to "A"; the checks
		/// are independent, but because the buttons are exclusive, at most one assignment runs.
		/// </summary>
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			if (this.m_rdbEvaluation.Checked)
			{
				Globals.GetInstance().ProcessSelected = "E";
			}
			if (this.m_rdbArchEval.Checked)
			{
				Globals.GetInstance().ProcessSelected = "B";
			}
			if (this.m_rdbArchive.Checked)
			{
				Globals.GetInstance().ProcessSelected = "A";
			}
			// Set before Close so that ShowDialog returns OK to the caller.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		/// <summary>
		/// Closes without setting DialogResult, so a modal ShowDialog call returns Cancel and
		/// ProcessSelected keeps its previous value.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Sets the client size, adds the buttons and group box, and applies the shared font. It
		/// picks the caption from the operation code, makes the dialog fixed-size with no minimize
		/// or maximize box, centers it, and loads the window icon from Globals.IconLocation.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(290, 200);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.m_grpOptions);
			this.Font = new System.Drawing.Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "UIImportDeleteProcessSelection";
			if (m_strOperation == "D")
			{
				this.Text = ResourceHandler.GetValue("ImportWizardCommon.ConfirmDelete",Globals.GetInstance().Culture);
			}
			else if (m_strOperation == "I")
			{
				this.Text = ResourceHandler.GetValue("ImportWizardCommon.ConfirmImport",Globals.GetInstance().Culture);
			}
			this.Load += new System.EventHandler(this.UIImportDeleteProcessSelection_Load);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.CenterToScreen();

			System.Drawing.Icon appicon = new System.Drawing.Icon(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation+"TISOffice.ico");
			this.Icon = appicon;
		}
		
		private void UIImportDeleteProcessSelection_Load(object sender, System.EventArgs e)
		{
			
		}
	}
}
