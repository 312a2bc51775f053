namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the vehicle activity history protocol. The report screens create it; it holds the tables its readers expect, with the columns the code writes beside those the queries add.
    /// </summary>
    public class dsVehActHstP : DataSet {

        public dsVehActHstP() {
            this.DataSetName = "dsVehActHstP";
            this.Tables.Add("KT_CHART_HISTORY").Columns.Add("KF_DATE", typeof(string));
        }
    }
}
