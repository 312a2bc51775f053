namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
    using System.Data;

    /// <summary>
    /// Data set of the equipment list report. The report screens create it and the query that fills it adds the tables and their columns.
    /// </summary>
    public class Dataset5 : DataSet {

        public Dataset5() {
            this.DataSetName = "Dataset5";
        }
    }
}
