/*
 * Keeps the Delete key from ever reaching the base DataGrid by consuming it in two places: message
 * preprocessing and dialog-key handling.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Xml.Serialization;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Summary description for UIDataGrid.
    /// </summary>
    public class UIDataGrid : DataGrid
    {
        public UIDataGrid()
        {
            this.Name = "UIDataGrid";
        }


        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Returning true marks Delete as handled, so the base grid's Delete handling never
            // runs.
            if (keyData == Keys.Delete) 
            {
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            Keys keyCode = (Keys)(int)msg.WParam & Keys.KeyCode; 
            // Only this one message value combined with Delete is consumed; every other message or
            // key goes on to the base class.
            if (msg.Msg == 0x0100 && keyCode == Keys.Delete)
            {                
                return true;
            }

            return base.PreProcessMessage(ref msg);
        }

    }
}
