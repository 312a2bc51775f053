namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the driver activity summary. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class dsDrvActSummary : DataSet {

        public dsDrvActSummary() {
            this.DataSetName = "dsDrvActSummary";
        }
    }
}
