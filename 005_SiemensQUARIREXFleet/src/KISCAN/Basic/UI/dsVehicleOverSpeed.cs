namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the vehicle overspeed protocol. The report screens create it; it holds the tables its readers expect, with the columns the code writes beside those the queries add.
    /// </summary>
    public class dsVehicleOverSpeed : DataSet {

        public dsVehicleOverSpeed() {
            this.DataSetName = "dsVehicleOverSpeed";
            DataTable table = this.Tables.Add("Vehicle_Over_speed");
            table.Columns.Add("Duration", typeof(int));
            foreach (string column in new string[] { "Record_Purp_Desc", "Begin_Date", "End_Date" })
                table.Columns.Add(column);
        }
    }
}
