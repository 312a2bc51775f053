namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the driver activity protocol. The report screens create it; it holds the tables its readers expect, with the columns the code writes beside those the queries add.
    /// </summary>
    public class dsDrvActP : DataSet {

        public dsDrvActP() {
            this.DataSetName = "dsDrvActP";
            this.Tables.Add("KT_DRIVER_OVERVIEW").Columns.Add("KF_DATE", typeof(string));
        }
    }
}
