namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the driver group list report. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class dsDrvGpRpt : DataSet {

        public dsDrvGpRpt() {
            this.DataSetName = "dsDrvGpRpt";
        }
    }
}
