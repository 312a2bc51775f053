namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the daily vehicle activity protocol. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class Dataset2 : DataSet {

        public Dataset2() {
            this.DataSetName = "Dataset2";
        }
    }
}
