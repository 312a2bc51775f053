namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the daily vehicle speed protocol. The report screens create it; it holds the tables its readers expect, with the columns the code writes beside those the queries add.
    /// </summary>
    public class dsDailyVehicleSpeedProtocol : DataSet {

        public dsDailyVehicleSpeedProtocol() {
            this.DataSetName = "dsDailyVehicleSpeedProtocol";
            this.Tables.Add("KT_VEHICLE_SPEED");
            this.Tables.Add("KT_SPEED_SUMMARY");
        }
    }
}
