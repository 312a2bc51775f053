namespace BribeRix {
    using System.Data;

    /// <summary>
    /// Data set of the driver list report (table KT_DRIVER). The query that fills it adds the table and its columns.
    /// </summary>
    public class Dataset1 : DataSet {

        public Dataset1() {
            this.DataSetName = "Dataset1";
        }
    }
}
