/*
 * A small dialog holding one progress bar that callers drive through the public progressBar1
 * field. The constructor builds the layout itself and takes its title from a localized resource
 * for the current culture; Dispose releases the components container when one has been assigned.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public class DBProgressBar : System.Windows.Forms.Form
	{
        public ProgressBar progressBar1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.ComponentModel.Container components = null;

        public DBProgressBar()
        {	
            // Hides the title-bar buttons so the user cannot close the dialog from its frame.
            ControlBox = false;
            this.Location = new System.Drawing.Point(200, 268);
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();

            // CenterScreen takes precedence over the Location set above when the form is first
            // shown.
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            //
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(96, 48);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(240, 23);
            this.progressBar1.TabIndex = 0;
            //
            // UIProgressBar
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(424, 118);
            this.Controls.Add(this.progressBar1);
            this.Name = "UIProgressBar";
            this.Text = ResourceHandler.GetValue("CompanyDetails.ProgressBar", Globals.GetInstance().Culture);
            this.ResumeLayout(false);
        }

	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components starts as null and the constructor never assigns it, so this is
				// skipped unless a caller sets the public field.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.Name = "DBProgressBar";
		}
		#endregion

	}
}
