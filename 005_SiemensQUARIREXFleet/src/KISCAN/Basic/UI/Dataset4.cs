namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the vehicle list report. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class Dataset4 : DataSet {

        public Dataset4() {
            this.DataSetName = "Dataset4";
        }
    }
}
