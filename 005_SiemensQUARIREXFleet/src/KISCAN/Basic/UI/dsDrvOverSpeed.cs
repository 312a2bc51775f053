namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the driver overspeed protocol. The report screens create it; it holds the tables its readers expect, with the columns the code writes beside those the queries add.
    /// </summary>
    public class dsDrvOverSpeed : DataSet {

        public dsDrvOverSpeed() {
            this.DataSetName = "dsDrvOverSpeed";
            DataTable table = this.Tables.Add("Drv_Over_speed");
            table.Columns.Add("Duration", typeof(int));
            foreach (string column in new string[] { "Record_Purp_Desc", "Sp_Begin_Date", "Sp_End_Date" })
                table.Columns.Add(column);
        }
    }
}
