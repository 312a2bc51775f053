namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the detailed driver speed protocol. The report screens create it; it holds the tables its readers expect, with the columns the code writes beside those the queries add.
    /// </summary>
    public class dsDailyDriverSpeedProtocol : DataSet {

        public dsDailyDriverSpeedProtocol() {
            this.DataSetName = "dsDailyDriverSpeedProtocol";
            this.Tables.Add("KT_DRIVER_SPEED").Columns.Add("CountFormula", typeof(string));
            this.Tables.Add("KT_SPEED_SUMMARY");
        }
    }
}
