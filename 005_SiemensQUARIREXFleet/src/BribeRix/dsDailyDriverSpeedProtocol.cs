namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the detailed driver speed protocol. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class dsDailyDriverSpeedProtocol : DataSet {

        public dsDailyDriverSpeedProtocol() {
            this.DataSetName = "dsDailyDriverSpeedProtocol";
            this.Tables.Add("KT_DRIVER_SPEED").Columns.Add("CountFormula", typeof(string));
            this.Tables.Add("KT_SPEED_SUMMARY");
        }
    }
}
