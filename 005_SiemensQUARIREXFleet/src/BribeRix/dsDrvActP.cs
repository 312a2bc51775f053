namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the driver activity protocol. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class dsDrvActP : DataSet {

        public dsDrvActP() {
            this.DataSetName = "dsDrvActP";
            this.Tables.Add("KT_DRIVER_OVERVIEW").Columns.Add("KF_DATE", typeof(string));
        }
    }
}
