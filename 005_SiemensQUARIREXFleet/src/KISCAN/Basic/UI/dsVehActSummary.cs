namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the vehicle activity summary. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class dsVehActSummary : DataSet {

        public dsVehActSummary() {
            this.DataSetName = "dsVehActSummary";
        }
    }
}
